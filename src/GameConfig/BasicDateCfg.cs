/*
 * Config table of rows with game-wide numbers: ad interval, charm price, slot counts, start
 * elements and gift time.
 */
namespace GameConfig
{
    public class BasicDate : ConfigRow
    {
        public float InterstitialAdInterval;
        public int CharmPrice;
        public int TableSlots;
        public int ShelfSlots;
        public int[] StartElements;
        public float GiftTime;
    }

    public class BasicDateCfg : ConfigTable<BasicDate>
    {
    }
}
