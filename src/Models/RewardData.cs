/// <summary>
/// A reward's type, source and value; the value is an amount, an avatar id or an element level,
/// depending on the type.
/// </summary>
public class RewardData
{
    public RewardType type;
    public int value;
    public RewardSource source;
    public bool CanDouble = true;

    public RewardData(RewardSource source)
    {
        this.source = source;
    }
}
