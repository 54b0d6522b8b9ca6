/*
 * Config table of avatar rows, each holding a type number, a name and a name key.
 */
namespace GameConfig
{
    public class AvatarInfo : ConfigRow
    {
        public int Type;
        public string Name;
        public string name_Keys;
    }

    public class AvatarInfoCfg : ConfigTable<AvatarInfo>
    {
    }
}
