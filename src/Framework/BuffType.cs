/// <summary>
/// Buff ids, as BuffVauleCfg numbers them.
/// </summary>
public enum BuffType
{
    SpeedMultiplied = 2,
    AutoMerge = 3,
}
