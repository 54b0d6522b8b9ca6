/*
 * Grants the auto-merge buff and closes the window. The shared ad button reports its state: a
 * Guide state grants it at once, and a Ready state plays a rewarded video whose callback grants
 * it. The diamond button first charges the configured buff price. Each successful path calls
 * AddBuff and then OnClick.
 */
using Dorrimex.Analysis;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers the auto merge buff for a guide step, a rewarded video or diamonds; all paths add it and
/// close.
/// </summary>
public class AutoMergeView : UIWindow
{
    [Inject]
    BuffComponent buffComponent { get; set; }

    [Inject]
    StateModel stateModel { get; set; }

    public ADBtnStateComponent aDBtnState;
    protected override void Awake()
    {
        base.Awake();
        aDBtnState.eventName = "AutoMerge";
        // NoAD and any other state do nothing, so such a tap neither grants the buff nor closes
        // the window.
        aDBtnState.onClickBtn = (state) =>
        {
            switch (state)
            {
                case ADBtnStateComponent.BtnState.Guide:
                    OnClickGuideBtn();
                    break;
                case ADBtnStateComponent.BtnState.Ready:
                    OnClickFreeBtn();
                    break;
                case ADBtnStateComponent.BtnState.NoAD:
                    break;
                default:
                    break;
            }
        };
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // RefreshStatus both updates the button and returns its state, so the analytics event
        // fires only when an ad is ready as the window opens.
        if (aDBtnState.RefreshStatus() == ADBtnStateComponent.BtnState.Ready)
        {
            AnalysisManager.Instance.Event("RewardVideo",
            "Type", "AutoMerge", "State", "Ready");
        }
    }

    public void OnClickGuideBtn()
    {
        buffComponent.AddBuff((int)BuffType.AutoMerge);
        OnClick();
    }

    public void OnClickFreeBtn()
    {
        // The buff is granted only inside the completion callback, so the window stays open until
        // the ad reports back.
        ADManager.Instance.ShowRewardedVideo("AutoMerge", () =>
        {
            buffComponent.AddBuff((int)BuffType.AutoMerge);
            OnClick();
        });
    }

    public void OnClickDiamondBtn()
    {
        int price = this.GetConfig<GameConfig.BuffVauleCfg>()[(int)BuffType.AutoMerge].BuffPrice;
        // MinusDiamond reports success; on false nothing is granted and the window stays open.
        if (stateModel.MinusDiamond(price))
        {
            buffComponent.AddBuff((int)BuffType.AutoMerge);
            OnClick();
            AnalysisManager.Instance.Event("DiamondUsed",
   "Type", "AutoMerge", "Count", 3);
        }
    }

    public override void Close()
    {
        // The event is dispatched before base.Close removes the window from UIManager's stack.
        Dispatch(ViewEvent.OnAutoClose);
        base.Close();
    }

    /// <summary>
    /// This closes through UIManager directly, so unlike Close it does not dispatch OnAutoClose.
    /// </summary>
    public void OnClick()
    {
        UIManager.Instance.CloseView(this);
    }
}
