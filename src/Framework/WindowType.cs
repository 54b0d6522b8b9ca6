/// <summary>
/// Each window's prefab sits at Prefabs/UI/{type}/{type}View.
/// </summary>
public enum WindowType
{
    Main,
    Signin,
    OffLineReward,
    UnLockElement,
    Setting,
    Store,
    AutoMerge,
    Charm,
    GemShop,
    Shop,
    Rank,
    SkinPhoto,
    RewardConfirm,
    Share,
}
