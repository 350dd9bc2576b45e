/// <summary>
/// Two subtypes; Road is 0, so unset fields default to Road.
/// </summary>
public enum VehicleSubType {
    Road,
    Train
}
