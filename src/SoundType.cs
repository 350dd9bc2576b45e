/// <summary>
/// Sound kinds; None is 0, so an unset value means no sound.
/// </summary>
public enum SoundType {
    None,
    Ignition,
    Crash
}
