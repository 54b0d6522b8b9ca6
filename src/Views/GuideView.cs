/// <summary>
/// The guide's view; while it guides, queued main-window actions wait.
/// </summary>
public class GuideView : View
{
    public static bool IsGuiding => ModuleManager.Instance.GetModule<GuideModel>().IsGuiding;
}
