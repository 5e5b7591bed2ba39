/*
 * Enum with a single value, MechanicalChime, which is also its default.
 */
namespace Kitchen;

public enum SoundCategory
{
    MechanicalChime
}
