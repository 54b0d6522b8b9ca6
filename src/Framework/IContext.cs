/// <summary>
/// Marks the holder of the game's modules.
/// </summary>
public interface IContext
{
}
