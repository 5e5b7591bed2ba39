/*
 * Shop requirement filters: None (0) or RefreshableProvider (1).
 */
namespace KitchenData
{
    public enum ShopRequirementFilter
    {
        None,
        RefreshableProvider
    }
}
