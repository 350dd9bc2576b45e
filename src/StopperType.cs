/// <summary>
/// Eight stopper kinds; Container is 0, so an unset field reads as Container.
/// </summary>
public enum StopperType {
    Container,
    Stopper1,
    Stopper2,
    Jack,
    Vlc,
    Wall,
    Gate,
    LaserGate
}
