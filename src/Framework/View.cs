/// <summary>
/// Base of the views shown inside windows.
/// </summary>
public class View : GameBehaviour
{
}
