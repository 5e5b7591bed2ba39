/*
 * Weather modes; None is 0, followed by Rain, Snow, Wind and Fireflies.
 */
namespace KitchenData
{
    public enum WeatherMode
    {
        None,
        Rain,
        Snow,
        Wind,
        Fireflies
    }
}
