/// <summary>
/// An owned avatar's id and its type, copied from AvatarInfoCfg.
/// </summary>
public class AvatarData
{
    public int id;
    public int Type;
}
