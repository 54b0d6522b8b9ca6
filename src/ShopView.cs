/*
 * Holds the shop item tile and the shop window. On each enable, ShopView lists goods price entries
 * of kind 1 as ShopItemView tiles, and clicking a tile buys it through the IAP component. While
 * the gift is open, the window hides the title and shows the gift panel with a once-a-second
 * countdown. It also moves the scroll area to y -152 instead of -30.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopItemView : View, IPointerClickHandler
{
    public GameObject hotObj;
    public Text priceText;
    public Text countText;
    public Image icon;
    public Image tagImage;


    /// <summary>
    /// Set by the owning window; clicks are ignored while this is null.
    /// </summary>
    public System.Action<GameConfig.GoodsPrice> onClick;

    GameConfig.GoodsPrice goods;

    public void SetData(GameConfig.GoodsPrice goods)
    {
        this.goods = goods;
        priceText.text = "$" + goods.Price;
        countText.text = goods.Goods.ToString();
        hotObj.SetActive(goods.HotLabel != 0);
        SpriteConfig.Instance.SetGemTagSprite(tagImage, goods);
        SpriteConfig.Instance.SetGemIconSprite(icon, goods);
    }

    /// <summary>
    /// Public entry point with the same effect as OnPointerClick.
    /// </summary>
    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(goods);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick == null)
            return;
        onClick(goods);
    }
}

public class ShopView : UIWindow
{
    public Transform grid;

    public GameObject prefab;

    public GameObject titleObj;

    public GameObject giftObj;

    public ScrollRect scrollRect;

    public Text timer_text;

    [Inject]
    IAPComponent IAPComponent { get; set; }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        CancelInvoke();
    }

    private void UpdateView()
    {
        if (IAPComponent.IsGiftOpen())
        {
            scrollRect.transform.localPosition = new Vector3(0f, -152f, 0f);
            titleObj.SetActive(false);
            giftObj.SetActive(true);
            // Stopped by CancelInvoke in OnDisable.
            InvokeRepeating("UpdateTimer", 0, 1f);
        }
        else
        {
            titleObj.SetActive(true);
            giftObj.SetActive(false);
            scrollRect.transform.localPosition = new Vector3(0f, -30f, 0f);
        }


        // Only kind 1 entries are listed, and the grid gets one tile per matching entry.
        List<GameConfig.GoodsPrice> configs = GetConfig<GameConfig.GoodsPriceCfg>().Where(a => a.GoodsKind == 1).ToList();

        UpdateGrid(grid, prefab, configs.Count, (i, obj) =>
        {
            var item = obj.GetComponent<ShopItemView>();
            item.SetData(configs[i]);
            // Assigned on every refresh, so a reused tile replaces its old handler instead of
            // adding a second one.
            item.onClick = OnClickItem;
        });
    }

    void OnClickItem(GameConfig.GoodsPrice goods)
    {
        if (goods != null)
        {
            IAPComponent.BuyGoods(goods);
        }
    }

    void UpdateTimer()
    {
        timer_text.text = TimeUtil.ToTimeString(IAPComponent.GetLeftGiftTime());
    }

    public void BuyGiftBtn()
    {
        var data = IAPComponent.GetGiftData();
        if (data != null)
        {
            IAPComponent.BuyGoods(data);
        }
    }
}
