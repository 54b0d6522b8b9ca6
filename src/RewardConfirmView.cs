/*
 * Reward popup that shows queued rewards one at a time. OnShow appends the window's view data, and
 * SetData appends more while the window is open. Each confirm or close moves on to the next
 * reward, and the window closes once the queue is empty. Doubleable coin and gem rewards can be
 * doubled by a rewarded video, which then shows a second icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Dorrimex.Analysis;

public class RewardConfirmView : UIWindow
{
    public Text desText;

    public Image icon1;

    public Image icon2;

    public Button normalBtn;

    public Button freeBtn;

    public Button noAdBtn;

    public GameObject addText;

    [Inject]
    RewardComponent RewardComponent { get; set; }

    RewardData cur_reward;

    bool isShowing;

    /// <summary>
    /// Pending rewards in arrival order; the front item becomes cur_reward.
    /// </summary>
    List<RewardData> rewards = new List<RewardData>();

    public void SetData(RewardData reward)
    {
        rewards.Add(reward);
    }


    public override void OnShow()
    {
        base.OnShow();
        AudioManager.PlayClip(AudioManager.Clip.获得物品);
        // The view data goes to the end of the queue, so any rewards already queued through
        // SetData are shown first.
        rewards.Add(ViewData as RewardData);

        ShowNextReward();
    }

    void ShowNextReward()
    {
        if (rewards.Count > 0)
        {
            cur_reward = rewards[0];
            rewards.RemoveAt(0);

            TextConfig.Instance.SetRewardDes(desText, cur_reward);
            RewardTypeConfig.Instance.SetRewardSprite(icon1, cur_reward);

            icon1.SetNativeSize();
            // Resets the position, because a doubled reward moves icon1 to -160.
            icon1.transform.localPosition = Vector3.zero;

            // DOTween punch scale: a 0.3 second pop with one vibration.
            icon1.transform.DOPunchScale(Vector3.one, .3f, 1, 1);

            icon2.gameObject.SetActive(false);
            addText.SetActive(false);
            // Only doubleable coin and gem rewards offer the ad button, or the no-ad button while no
            // video is loaded. The readiness event is logged only when an ad is actually available.
            if (cur_reward.CanDouble && (cur_reward.type == RewardType.Dimond || cur_reward.type == RewardType.Glod))
            {
                bool ready = ADManager.Instance.IsRewardedVideoReady();
                if (ready)
                {
                    string flag = string.Format("DoubleReward,{0},{1}", cur_reward.source, cur_reward.type);
                    AnalysisManager.Instance.Event("RewardVideo", "Type", flag, "State", "Ready");
                }
                freeBtn.gameObject.SetActive(ready);
                noAdBtn.gameObject.SetActive(!ready);

                // Shifts the normal button aside to make room for the ad or no-ad button; for
                // other rewards it is centered.
                normalBtn.transform.localPosition = new Vector3(160, 0, 0);
            }
            else
            {
                freeBtn.gameObject.SetActive(false);
                noAdBtn.gameObject.SetActive(false);

                normalBtn.transform.localPosition = Vector3.zero;

            }
        }
        else
        {
            isShowing = false;
            cur_reward = null;
            // Calls the base Close directly, because this class's Close override confirms and
            // advances the queue instead of closing.
            base.Close();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        isShowing = false;
    }

    public void OnConfirm()
    {
        if (cur_reward != null)
        {
            // Only gem, coin and avatar rewards go to ConfirmReward; other types are skipped
            // before the view advances.
            switch (cur_reward.type)
            {
                case RewardType.Dimond:
                case RewardType.Glod:
                case RewardType.Avatar:
                    RewardComponent.ConfirmReward(cur_reward);
                    break;

            }
        }


        ShowNextReward();
    }

    public void DoubleReward()
    {
        // Uses the same flag format as the readiness event logged in ShowNextReward.
        string flag = string.Format("DoubleReward,{0},{1}", cur_reward.source, cur_reward.type);
        if (cur_reward.type == RewardType.Dimond || cur_reward.type == RewardType.Glod)
        {
            ADManager.Instance.ShowRewardedVideo(flag, () =>
            {
                // cur_reward becomes null once the queue has ended, so the callback checks it
                // before doubling.
                if (cur_reward != null)
                {
                    // Doubles the value in place, so a 50 gem reward becomes 100, and
                    // ConfirmReward later receives the doubled value.
                    cur_reward.value *= 2;
                    TextConfig.Instance.SetRewardDes(desText, cur_reward);
                    RewardTypeConfig.Instance.SetRewardSprite(icon2, cur_reward);

                    icon2.SetNativeSize();

                    icon1.transform.localPosition = new Vector3(-160, 0, 0);
                    icon2.transform.localPosition = new Vector3(160, 0, 0);

                    icon2.gameObject.SetActive(true);
                    freeBtn.gameObject.SetActive(false);
                    noAdBtn.gameObject.SetActive(false);
                    addText.SetActive(true);

                    normalBtn.transform.localPosition=Vector3.zero;
                }
            });
        }
    }

    public override void Close()
    {
        OnConfirm();
    }

}
