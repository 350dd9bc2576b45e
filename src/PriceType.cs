/// <summary>
/// Price currencies; None is 0, so unset prices read as None.
/// </summary>
public enum PriceType {
    None,
    Coins,
    Cash,
    Gems
}
