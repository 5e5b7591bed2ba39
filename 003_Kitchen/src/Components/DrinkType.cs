/*
 * Enum with two values; a default-initialized DrinkType is Tea, value zero.
 */
namespace Kitchen;

public enum DrinkType
{
    Tea,
    Beer
}
