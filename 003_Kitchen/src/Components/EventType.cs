namespace Kitchen;

/// <summary>
/// What an event indicator shows; each value is also the name of its animator state.
/// </summary>
public enum EventType
{
    None,
    Alert
}
