/*
 * Technology rows by id, each with a buff number and an icon name.
 */
namespace GameConfig
{
    public class TechnologyValue : ConfigRow
    {
        public int BuffName1;
        public string Icon;
    }

    public class TechnologyValueCfg : ConfigTable<TechnologyValue>
    {
    }
}
