namespace KitchenData
{
    /// <summary>
    /// A request for cards to offer.
    /// </summary>
    public struct UnlockRequest
    {
    }
}
