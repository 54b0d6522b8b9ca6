/// <summary>
/// The link mini game; while it plays, queued main-window actions wait.
/// </summary>
public class LinkGameManager
{
    public static LinkGameManager Ins = new LinkGameManager();

    public bool IsPlaying;
}
