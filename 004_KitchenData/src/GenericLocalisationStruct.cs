/*
 * Pairs a name with a description; both strings are null in a default instance.
 */
namespace KitchenData
{
    public struct GenericLocalisationStruct
    {
        public string Name;

        public string Description;
    }
}
