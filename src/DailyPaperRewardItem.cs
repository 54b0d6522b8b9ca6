/*
 * Renders one earnings-milestone reward row and forwards taps to a callback that the owner
 * supplies through SetData. SetData fills the labels and then shows exactly one of three state
 * objects: claimed, claimable according to CompetitorComponent, or locked. The box sprite is the
 * default icon, and it is replaced by the reward's snack sprite only once claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class DailyPaperRewardItem : View, IPointerClickHandler
{
    public Image snack_img;
    public Text totleEarning_lab;
    public Text needLv_lab;
    public GameObject[] stateObjs;
    System.Action onClick;
    public Sprite box_sprite;
    [Inject]
    ShopComponent ShopComponent { get; set; }

    [Inject]
    CompetitorComponent competitorComponent { get; set; }
    public void OnPointerClick(PointerEventData eventData)
    {
        // The null-conditional makes taps before SetData do nothing.
        onClick?.Invoke();
    }

    public void SetData(GameConfig.EarningReward reward, bool isGet, System.Action onClick)
    {
        this.onClick = onClick;
        totleEarning_lab.text = reward.TotleEarning.NumberToString();
        needLv_lab.SetTermParam("level", reward.NeedMaxSnackLv.ToString());

        // All state objects are cleared first so that repeated SetData calls leave only one
        // active; stateObjs needs at least three entries.
        foreach (var item in stateObjs)
        {
            item.SetActive(false);
        }

        snack_img.sprite = box_sprite;
        if (isGet)
        {
            stateObjs[0].SetActive(true);

            SpriteConfig.Instance.SetElementSprite(reward.SnackID, snack_img, null);
        }
        else if (competitorComponent.CanTakeReward(reward.id))
        {
            stateObjs[1].SetActive(true);
        }
        else
        {
            stateObjs[2].SetActive(true);
        }
        // The icon is greyed exactly when the reward has been claimed.
        GreySpriteToggle.SetValue(snack_img.gameObject, isGet);
    }
}
