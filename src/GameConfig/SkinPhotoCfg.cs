/*
 * Skin photo rows by id, each holding the path of its sprite.
 */
namespace GameConfig
{
    public class SkinPhoto : ConfigRow
    {
        public string spritePath;
    }

    public class SkinPhotoCfg : ConfigTable<SkinPhoto>
    {
    }
}
