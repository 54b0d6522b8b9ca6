namespace GameConfig
{
    /// <summary>
    /// A store goods: GoodsKind 1 is a gem pack, 2 the gift.
    /// </summary>
    public class GoodsPrice : ConfigRow
    {
        public string ProductId;
        public float Price;
        public int Goods;
        public int GoodsKind;
        public int HotLabel;
        public string Icon;
        public string TagName;
    }

    public class GoodsPriceCfg : ConfigTable<GoodsPrice>
    {
    }
}
