/// <summary>
/// What an ad client reports.
/// </summary>
public enum ADEvent
{
    OnRewardVideoLoadFinish,
    OnRewardVideoLoadFail,
    OnRewardVideoOpen,
    OnRewardVideoShowFail,
    OnUserEarnedReward,
    OnRewardVideoClose,
    OnInterstitialAdClose,
}
