using System;
using System.Linq;
using Billing;
using GameConfig;

/// <summary>
/// Buys goods through the store; the gift opens from the first run for BasicDate's gift time.
/// </summary>
public class IAPComponent : Module
{
    public DateTime giftStartTime;
    public bool giftBought;

    StateModel State => ModuleManager.Instance.GetModule<StateModel>();

    public override void Init()
    {
        if (giftStartTime == default)
            giftStartTime = TimeManager.Now;
    }

    public float GetLeftGiftTime()
    {
        var end = giftStartTime.AddSeconds(ConfigManager.Instance.BasicConfic.GiftTime);
        return Math.Max(0, (float)(end - TimeManager.Now).TotalSeconds);
    }

    public bool IsGiftOpen()
    {
        return !giftBought && GetLeftGiftTime() > 0;
    }

    public GoodsPrice GetGiftData()
    {
        return ConfigManager.Instance.GetConfig<GoodsPriceCfg>().FirstOrDefault(g => g.GoodsKind == 2);
    }

    /// <summary>
    /// Grants the goods' diamonds only when the store answers paid; the gift also makes the player VIP.
    /// </summary>
    public void BuyGoods(GoodsPrice goods)
    {
        if (goods == null)
            return;
        BillingClient.Purchase(goods.ProductId, paid =>
        {
            if (!paid)
                return;
            State.Diamond.Value += goods.Goods;
            if (goods.GoodsKind == 2)
                GiveVip();
        });
    }

    void GiveVip()
    {
        State.Vip = true;
        giftBought = true;
    }

    public void RestoreVipGift()
    {
        var gift = GetGiftData();
        if (gift != null && BillingClient.OwnedProducts().Contains(gift.ProductId))
            GiveVip();
    }
}
