/// <summary>
/// Queues a new avatar as task "AvatarCtr", which makes it current once the main window shows.
/// </summary>
public class AvatarCtr : UIController
{
    [Inject]
    AvatarComponent AvatarComponent { get; set; }

    [ListenEventType(AvatarEvent.OnAddAvatar)]
    void OnAddAvatar(AvatarData data)
    {
        TaskQueueManager.Instance.Add("AvatarCtr", () => AvatarComponent.SetCurrentAvatar(data));
    }
}
