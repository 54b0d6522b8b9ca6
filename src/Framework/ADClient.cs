using System;

/// <summary>
/// An ad service: it loads and shows rewarded videos and interstitials and reports through callBack.
/// </summary>
public abstract class ADClient
{
    public event Action<ADEvent> callBack;

    protected void Report(ADEvent adEvent)
    {
        callBack?.Invoke(adEvent);
    }

    public abstract void Init();

    public abstract bool IsRewardVideoReady();

    public abstract void ShowRewardedVideo();

    public abstract bool IsInterstitialReady();

    public abstract void ShowInterstitialAd();
}
