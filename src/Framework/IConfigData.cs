/// <summary>
/// Marks the holder of the game's config tables.
/// </summary>
public interface IConfigData
{
}
