using UnityEngine;

namespace GameConfig
{
    /// <summary>
    /// A config asset loaded from Resources/Configs; Init runs once when it is first loaded.
    /// </summary>
    public class Config : ScriptableObject
    {
        public virtual void Init() { }
    }
}
