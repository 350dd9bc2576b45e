/// <summary>
/// Names 21 screens, numbered from Splash at 0 in declared order, so inserting or reordering
/// members changes stored numeric values.
/// </summary>
public enum ScreenType {
    Splash,
    MenuSelection,
    VehicleSelection,
    LevelSelection,
    Settings,
    GamePlay,
    LevelComplete,
    LevelFail,
    Loading,
    Pause,
    Exit,
    InputUI,
    WelcomeScreen,
    NotEnoughCoins,
    PurchaseVechicle,
    PurchasePremiumMembership,
    UnlockLevel,
    UnlockSubLevel,
    FreeCoinsVideoCompleted,
    UnlockSubLevelVideoCompleted,
    PurchaseSuccess
}
