/// <summary>
/// What the level-up reward adds to stock.
/// </summary>
public enum RewardTypes
{
    food,
    potion
}
