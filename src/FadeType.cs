/// <summary>
/// None is 0, so an unset FadeType leaves the screen's alpha as it is.
/// </summary>
public enum FadeType {
    None,
    FadeIn,
    FadeOut
}
