/*
 * Binds a gem shop tile to the goods price entry chosen by the tile's position among its siblings.
 * It fills in the price, count, hot label and atlas sprites from that entry, and a click passes
 * the entry to the IAP component to buy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.U2D;


public class GemItemView : GameBehaviour, IPointerClickHandler
{
    public GameObject hotObj;
    public Text priceText;
    public Text countText;

    public Image icon;
    public Image tagImage;

    public SpriteAtlas spriteAtlas;

    [Inject]
    IAPComponent IAPComponent { get; set; }

    GameConfig.GoodsPrice goods;

    protected override void Start()
    {
        base.Start();
        // The config is indexed from 1, so the first sibling (index 0) reads entry 1.
        goods = Singleton<ConfigManager>.Instance.GetConfig<GameConfig.GoodsPriceCfg>()[transform.GetSiblingIndex() + 1];

        if (goods == null)
            return;

        priceText.text = "$" + goods.Price;
        countText.text = goods.Goods.ToString();
        hotObj.SetActive(goods.HotLabel != 0);


        icon.sprite = spriteAtlas.GetSprite(goods.Icon);
        // If the atlas has no sprite with that name, the image is hidden rather than drawn empty.
        icon.enabled = icon.sprite != null;

        tagImage.sprite = spriteAtlas.GetSprite(goods.TagName);
        tagImage.enabled = tagImage.sprite != null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        IAPComponent.BuyGoods(goods);
    }
}
