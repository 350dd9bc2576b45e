/// <summary>
/// A struct holding one item id; a default instance has a null itemId.
/// </summary>
public struct InAppProduct {
    public string itemId;
}
