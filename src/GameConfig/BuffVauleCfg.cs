/*
 * Config table of buff rows: duration, maximum duration, price and value.
 */
namespace GameConfig
{
    public class BuffVaule : ConfigRow
    {
        public float BuffTime;
        public float BuffMaxTime;
        public int BuffPrice;
        public int BuffValue;
    }

    public class BuffVauleCfg : ConfigTable<BuffVaule>
    {
    }
}
