/*
 * LoadAsset passes path straight to Resources.Load, which gives null for a missing asset.
 */
using UnityEngine;

public class ResourcesManager : Singleton<ResourcesManager>
{
    public T LoadAsset<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
