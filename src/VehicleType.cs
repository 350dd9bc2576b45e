/// <summary>
/// Three vehicle types; Land is 0, the default when unset.
/// </summary>
public enum VehicleType {
    Land,
    Water,
    Air
}
