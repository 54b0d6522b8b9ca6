using UnityEngine;

/// <summary>
/// A config asset of the project, loaded once from Resources/ScriptConfigs/{type}.
/// </summary>
public class BaseScriptConfig<T> : ScriptableObject where T : BaseScriptConfig<T>
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (!instance)
                instance = Resources.Load<T>("ScriptConfigs/" + typeof(T).Name);
            return instance;
        }
    }
}
