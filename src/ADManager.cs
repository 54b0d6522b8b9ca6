/*
 * Wraps an ad client and turns its rewarded-video and interstitial events into EventManager
 * dispatches, analytics events and one-shot callbacks. Awake creates an ADMobClient, initialises
 * it and subscribes AdCallBack, which hands each event to UnityThread.ExecuteUpdate before
 * ADClient_callBack handles it. ShowRewardedVideo and ShowInterstitialAd store the caller's
 * callback and set isShowing before asking the client to show an ad. Later events invoke and clear
 * that callback and reset isShowing. A rewarded callback runs only on the earned-reward event.
 */
using System;
using Dorrimex.Async;
using UnityEngine;

public class ADManager : MonoBehaviour {
    private ADClient ADClient;
    public static ADManager Instance;

    //标记是否正在进行广告观看
    public bool isShowing;

    public enum Event //读取奖励事件
    {
        OnRewardOpen, //打开广告
        OnRewardClose, //关闭广告
        OnRewardVideoLoad, //读取广告
    }

    /// <summary>
    /// Set by ShowRewardedVideo and cleared by the earned-reward or show-fail event, so it runs at
    /// most once per show.
    /// </summary>
    private Action rewardVideoCallback;
    /// <summary>
    /// Set by ShowRewardedVideo and never reset, so later events report the most recent type. It
    /// stays null before the first show, and then SendEvent logs nothing.
    /// </summary>
    private string _eventType;

    private void Awake() {
        Instance = this;

        ADClient = new ADMobClient();
        ADClient.Init();
        ADClient.callBack += AdCallBack;
    }

    /// <summary>
    /// Defers handling to UnityThread.ExecuteUpdate, so ADClient_callBack runs in that scheduler's
    /// update and not in the client's calling context.
    /// </summary>
    private void AdCallBack(ADEvent obj) { UnityThread.ExecuteUpdate(() => ADClient_callBack(obj)); }

    private Action InterstitialAdCallBack;

    private void ADClient_callBack(ADEvent obj) //ADMob广告
    {
        switch (obj) {
            // Closing resets isShowing but leaves rewardVideoCallback in place, because only the
            // earned-reward or show-fail event clears it.
            case ADEvent.OnRewardVideoClose: {
                isShowing = false;
                Debug.Log("OnRewardVideoClose");
                Singleton<EventManager>.Instance.Dispatch(Event.OnRewardClose);

                break;
            }
            case ADEvent.OnRewardVideoLoadFinish: {
                // The load result travels as a bool payload: true for load finish, false for load
                // fail.
                Singleton<EventManager>.Instance.Dispatch(Event.OnRewardVideoLoad, true);

                break;
            }
            case ADEvent.OnRewardVideoLoadFail: {
                Singleton<EventManager>.Instance.Dispatch(Event.OnRewardVideoLoad, false);

                break;
            }
            case ADEvent.OnRewardVideoOpen: {
                SendEvent("Open");
                Singleton<EventManager>.Instance.Dispatch(Event.OnRewardOpen);

                break;
            }
            // A failed show drops the stored callback so it can never fire, and dispatches no
            // EventManager event.
            case ADEvent.OnRewardVideoShowFail: {
                SendEvent("Fail");
                isShowing = false;
                rewardVideoCallback = null;

                break;
            }
            // The callback runs before it is cleared. isShowing stays true until the close event
            // arrives.
            case ADEvent.OnUserEarnedReward: {
                SendEvent("Success");
                rewardVideoCallback?.Invoke();
                rewardVideoCallback = null;

                break;
            }
            case ADEvent.OnInterstitialAdClose: {
                isShowing = false;
                InterstitialAdCallBack?.Invoke();
                InterstitialAdCallBack = null;

                break;
            }
        }
    }

    /// <summary>
    /// Logs RewardVideo with Type set to the last event type and the given State. Nothing is logged
    /// while _eventType is null or empty.
    /// </summary>
    private void SendEvent(string state) {
        if (!string.IsNullOrEmpty(_eventType)) {
            Dorrimex.Analysis.AnalysisManager.Instance.Event("RewardVideo", "Type", _eventType, "State", state);
        }
    }

    public bool IsRewardedVideoReady() {
        return ADClient.IsRewardVideoReady();
    }

    /// <summary>
    /// The type is stored before SendEvent("Show"), so that event already carries the new type.
    /// When no ad is ready, nothing is stored and a NoAd game message is dispatched.
    /// </summary>
    public void ShowRewardedVideo(string eventType, Action callBack) {
        if (IsRewardedVideoReady()) {
            rewardVideoCallback = callBack;
            _eventType = eventType;


            SendEvent("Show");
            ADClient.ShowRewardedVideo();

            isShowing = true;
        }
        else {
            Singleton<EventManager>.Instance.Dispatch(GameEvent.GameMessage, MessageType.NoAd);
        }
    }

    public bool IsInterstitialReady() {
        return ADClient.IsInterstitialReady();
    }

    /// <summary>
    /// When no interstitial is ready this does nothing: no message is sent and the callback is not
    /// stored. name is used only for the analytics event.
    /// </summary>
    public void ShowInterstitialAd(string name, Action callBack) {
        if (IsInterstitialReady()) {
            this.InterstitialAdCallBack = callBack;
            ADClient.ShowInterstitialAd();

            isShowing = true;

            Dorrimex.Analysis.AnalysisManager.Instance.Event("InterstitialVideo", "Type", name, "State", "Show");
        }
    }
}
