using GameConfig;

/// <summary>
/// The earning and discount equipment in use, as TechnologyValue ids (0 for none).
/// </summary>
public class StoreComponent : Module
{
    public class StoreInfo
    {
        public TechnologyValue EarningVo;
        public TechnologyValue DiscountVo;
    }

    public int earningId;
    public int discountId;

    public StoreInfo CurrentInfo
    {
        get
        {
            var config = ConfigManager.Instance.GetConfig<TechnologyValueCfg>();
            return new StoreInfo { EarningVo = config[earningId], DiscountVo = config[discountId] };
        }
    }
}
