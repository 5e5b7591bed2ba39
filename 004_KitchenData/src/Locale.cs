/*
 * Language choices numbered 0 to 13 in declaration order; Default is 0, ahead of English and
 * BlankText, so unset fields read Default.
 */
namespace KitchenData
{
    public enum Locale
    {
        Default,
        English,
        BlankText,
        French,
        German,
        Spanish,
        Polish,
        Russian,
        PortugueseBrazil,
        Japanese,
        ChineseSimplified,
        ChineseTraditional,
        Korean,
        Turkish
    }
}
