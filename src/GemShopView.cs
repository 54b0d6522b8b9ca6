/*
 * Gem shop window that refreshes on each enable. While the gift is open it shows the gift panel
 * with a once-a-second countdown, and it shows the sign-in panel from level 3 upward. Each sign-in
 * item gets a 1-based day number. The countdown stops on disable, and the gift button buys the
 * current gift data through the IAP component.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemShopView : UIWindow
{
    [Inject]
    StateModel StateModel { get; set; }

    [Inject]
    IAPComponent IAPComponent { get; set; }

    [Inject]
    SigninComponent SigninComponent { get; set; }

    public GameObject giftObj;
    public GameObject sign_obj;

    public Text timer_text;

    public Transform items_root;

    SigninItemView[] items;

    protected override void Awake()
    {
        base.Awake();
        items = items_root.GetComponentsInChildren<SigninItemView>();
    }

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

    void UpdateView()
    {
        if (IAPComponent.IsGiftOpen())
        {
            giftObj.SetActive(true);
            // Cancels any earlier repeat so that enabling the window again does not stack several
            // countdown timers.
            CancelInvoke();
            InvokeRepeating("UpdateTimer", 0, 1f);

        }
        else
        {            
            giftObj.SetActive(false);
        }

        sign_obj.SetActive(StateModel.Level.Value >= 3);

        // 设置签到items
        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            item.SetData(i + 1, SigninComponent);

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
