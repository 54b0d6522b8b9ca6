/*
 * Tracks the owned avatars and, for each avatar type, the id of the current one. AddAvatar takes
 * the type from AvatarInfoCfg and announces the new avatar; making it current is left to
 * listeners.
 */
using System.Collections.Generic;

/// <summary>
/// The avatars the player has and the current one of each type.
/// </summary>
public class AvatarComponent : Module
{
    public List<AvatarData> avatars = new List<AvatarData>();
    public Dictionary<int, int> current = new Dictionary<int, int>();

    public AvatarData GetCurrentAvatar(int type)
    {
        // Null when no current id is set for the type, or when no owned avatar has that id.
        return current.TryGetValue(type, out var id) ? avatars.Find(a => a.id == id) : null;
    }

    public void AddAvatar(int id)
    {
        var info = ConfigManager.Instance.GetConfig<GameConfig.AvatarInfoCfg>()[id];
        var data = new AvatarData { id = id, Type = info.Type };
        avatars.Add(data);
        Singleton<EventManager>.Instance.Dispatch(AvatarEvent.OnAddAvatar, data);
    }

    public void SetCurrentAvatar(AvatarData data)
    {
        current[data.Type] = data.id;
    }
}
