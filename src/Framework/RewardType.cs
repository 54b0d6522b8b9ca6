/// <summary>
/// Kinds of reward, and the source a reward came from, as enum keys.
/// </summary>
public enum RewardType
{
    Dimond,
    Glod,
    Avatar,
    Element,
    TableSlot,
    ShelfSlot,
}

public enum RewardSource
{
    Share,
}
