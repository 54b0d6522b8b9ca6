/// <summary>
/// Keys dispatched through EventManager.
/// </summary>
public enum UIEvent
{
    /// <summary>
    /// Keys are compared as boxed values, so values of different enum types never match, even when
    /// their numbers are equal, such as OnOpenUI and ViewEvent.OnAutoClose.
    /// </summary>
    OnOpenUI,
    OnCloseUI,
    OnCurrentUIChange,
}

public enum ViewEvent
{
    OnAutoClose,
}

public enum ShareEvent
{
    OnShare,
}

public enum GameEvent
{
    GameMessage,
    OnExchangeElement,
}

public enum InputEvent
{
    OnBeginDrag,
    OnEndDrag,
}

public enum RewardEvent
{
    OnAddReward,
}

public enum ShopEvent
{
    OnShopLevelUp,
}

public enum AvatarEvent
{
    OnAddAvatar,
}

public enum MessageType
{
    NoAd,
}
