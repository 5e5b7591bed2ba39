/*
 * Exports to and imports from a LocalisationContext, covering both directions of localisation
 * data.
 */
namespace KitchenData
{
    public interface ILocalised
    {
        void Export(LocalisationContext context);

        void Import(LocalisationContext context);
    }
}
