/// <summary>
/// None comes first, so it is 0, the default for unset fields.
/// </summary>
public enum GameItems {
    None,
    Car
}
