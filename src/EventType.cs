/// <summary>
/// Three event kinds; PickPassenger is 0, the default when unset.
/// </summary>
public enum EventType {
    PickPassenger,
    PassengerReached,
    TukTukParked
}
