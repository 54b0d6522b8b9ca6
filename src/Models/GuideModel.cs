/// <summary>
/// Saved flag telling whether the guide is running; GuideView reads it.
/// </summary>
public class GuideModel : Module
{
    public bool IsGuiding;
}
