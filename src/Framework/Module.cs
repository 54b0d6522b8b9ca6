/// <summary>
/// Saved game state made by ModuleManager; its public fields are what a save keeps.
/// </summary>
public class Module
{
    public virtual void Init() { }

    public virtual void Update(float time) { }
}
