/*
 * Shows how much time is left on the speed-multiplier buff and lets the player extend it. Guide
 * and rewarded-video purchases call RewardComponent.BuyCharm(true), and the diamond button calls
 * BuyCharm(false); the view never changes the buff time itself. Update polls BuffComponent every
 * frame and turns the remaining time, measured against the configured maximum, into a slider value
 * and a coloured countdown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Dorrimex.UI;
public class CharmView : UIWindow
{
    [Inject]
    RewardComponent rewardComponent { get; set; }

    [Inject]
    BuffComponent buffComponent { get; set; }

    public ADBtnStateComponent aDBtnState;
    public SliderGroup slider;
    public Text timeText;
    public Text dimondText;
    public Text dimondText2;
    public Image tagImg;

    float maxTime;

    protected override void Awake()
    {
        base.Awake();
        aDBtnState.eventName = "CharmView";
        aDBtnState.onClickBtn = (state) =>
        {
            switch (state)
            {
                case ADBtnStateComponent.BtnState.Guide:
                    rewardComponent.BuyCharm(true);
                    break;
                case ADBtnStateComponent.BtnState.Ready:
                    OnClickFreeBuy();
                    break;
                case ADBtnStateComponent.BtnState.NoAD:
                    break;
                default:
                    break;
            }
            // This runs after every click whatever the state; for Ready it runs right after the
            // video is requested, before its callback.
            aDBtnState.RefreshStatus();
        };
        // Read once and used as the slider divisor: 30 seconds left of a 120 maximum gives a value
        // of 0.25.
        maxTime = this.GetConfig<GameConfig.BuffVauleCfg>()[(int)BuffType.SpeedMultiplied].BuffMaxTime;
        // Both price labels show the same charm price from the basic config.
        dimondText.text = ConfigManager.Instance.BasicConfic.CharmPrice.ToString();
        dimondText2.text = dimondText.text;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (aDBtnState.RefreshStatus() == ADBtnStateComponent.BtnState.Ready)
        {
            Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo",
        "Type", "Charm", "State", "Ready");
        }
    }

    void Update()
    {
        float value = buffComponent.GetBuffTimeByType(BuffType.SpeedMultiplied);
        // The slider and timeText are optional, but tagImg is used unchecked and must be assigned
        // whenever timeText is.
        if (slider)
        {
            slider.value = value / maxTime;
        }
        if (timeText)
        {
            // Zero or negative time shows 00:00 in red with the tag visible; otherwise the
            // formatted time shows in green with the tag hidden.
            if (value <= 0)
            {
                timeText.text = "00:00";
                tagImg.enabled = true;
                timeText.color = Color.red;
            }
            else
            {
                timeText.text = TimeUtil.ToTimeString(value);
                tagImg.enabled = false;
                timeText.color = Color.green;
            }
        }
    }

    public void OnClickDimondBuy()
    {
        // The false argument is the only thing that separates this path from the free ones, which
        // pass true.
        rewardComponent.BuyCharm(false);
    }

    public void OnClickFreeBuy()
    {
        ADManager.Instance.ShowRewardedVideo("Charm", () =>
        {
            // The charm is bought only when the video's completion callback runs.
            rewardComponent.BuyCharm(true);
        });
    }
}
