/// <summary>
/// Video ad kinds; None is 0, so an unset value means None.
/// </summary>
public enum VideoAdType {
    None,
    FreeCoins,
    UnlockedSubLevel
}
