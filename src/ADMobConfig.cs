/*
 * A ScriptableObject asset, created from the Config/ADMobConfig menu, that holds separate AdMob
 * app, rewarded and interstitial unit IDs for Android and iOS.
 */
using UnityEngine;

//AdMobConfig配置
[CreateAssetMenu(fileName = "ADMobConfig", menuName = "Config/ADMobConfig")]
public class ADMobConfig : ScriptableObject
{
    [Header("Android")]
    public string appID_android = "YOUR_ADMOB_ANDROID_APP_ID";
    public string rewardID_android = "YOUR_ADMOB_ANDROID_REWARD_UNIT_ID";
    public string InterstitialID_android = "YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";

    [Header("IOS")]
    public string appID_ios = string.Empty;
    public string rewardID_ios = string.Empty;
    public string InterstitialID_ios = string.Empty;
}
