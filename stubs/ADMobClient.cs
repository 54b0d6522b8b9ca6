// Stand-in for the AdMob service: after Init a rewarded video and an interstitial count as loaded;
// showing one reports its events at once and loads the next.
using System.Threading.Tasks;

public class ADMobClient : ADClient
{
    bool rewardVideoReady;
    bool interstitialReady;

    public override void Init()
    {
        rewardVideoReady = true;
        interstitialReady = true;
        Task.Delay(100).ContinueWith(t => Report(ADEvent.OnRewardVideoLoadFinish));
    }

    public override bool IsRewardVideoReady()
    {
        return rewardVideoReady;
    }

    public override void ShowRewardedVideo()
    {
        Report(ADEvent.OnRewardVideoOpen);
        Report(ADEvent.OnUserEarnedReward);
        Report(ADEvent.OnRewardVideoClose);
        Report(ADEvent.OnRewardVideoLoadFinish);
    }

    public override bool IsInterstitialReady()
    {
        return interstitialReady;
    }

    public override void ShowInterstitialAd()
    {
        Report(ADEvent.OnInterstitialAdClose);
    }
}
