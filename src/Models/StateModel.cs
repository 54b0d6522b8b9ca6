using System.Numerics;

/// <summary>
/// The player's level, money, diamonds, VIP and sound settings.
/// </summary>
public class StateModel : Module
{
    public Property<int> Level = new Property<int>(1);
    public Property<BigInteger> TotleMoney = new Property<BigInteger>(0);
    public Property<int> Diamond = new Property<int>(0);
    public bool Vip;
    public Property<bool> clipState = new Property<bool>(true);
    public Property<bool> bgmState = new Property<bool>(true);

    /// <summary>
    /// Pays count diamonds; when they are short, nothing changes and false is returned.
    /// </summary>
    public bool MinusDiamond(int count)
    {
        if (Diamond.Value < count)
            return false;
        Diamond.Value -= count;
        return true;
    }
}
