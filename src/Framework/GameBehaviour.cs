/*
 * Awake walks the type chain from the concrete class up to GameBehaviour and sets each [Inject]
 * property to the module ModuleManager returns for that property's type. OnEnable registers each
 * [ListenEventType] method with EventManager, and OnDisable removes all of this object's
 * registrations, so a disabled object receives no events. Subclasses that override these methods
 * must call the base method. The remaining members forward to the shared managers or fill grids.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base behaviour of the project: fills [Inject] properties with modules on Awake and keeps its
/// [ListenEventType] methods registered with EventManager while it is enabled.
/// </summary>
public class GameBehaviour : MonoBehaviour
{
    /// <summary>
    /// DeclaredOnly, together with the walk up the chain, reaches the private members of every
    /// class level exactly once. Plain reflection misses the private members of base classes.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    protected virtual void Awake()
    {
        for (var type = GetType(); type != typeof(GameBehaviour); type = type.BaseType)
        {
            foreach (var property in type.GetProperties(Members))
            {
                if (property.IsDefined(typeof(InjectAttribute)))
                    property.SetValue(this, ModuleManager.Instance.GetModule(property.PropertyType));
            }
        }
    }

    protected virtual void Start() { }

    protected virtual void OnEnable()
    {
        // A method with two attributes is registered twice and is called for either key.
        foreach (var (key, method) in Listeners())
            Singleton<EventManager>.Instance.AddListener(key, this, method);
    }

    protected virtual void OnDisable()
    {
        Singleton<EventManager>.Instance.RemoveListener(this);
    }

    protected virtual void OnDestroy() { }

    IEnumerable<(object, MethodInfo)> Listeners()
    {
        for (var type = GetType(); type != typeof(GameBehaviour); type = type.BaseType)
        {
            foreach (var method in type.GetMethods(Members))
            {
                foreach (var attribute in method.GetCustomAttributes<ListenEventTypeAttribute>())
                    yield return (attribute.key, method);
            }
        }
    }

    public void Dispatch<T>(T key, params object[] args)
    {
        Singleton<EventManager>.Instance.Dispatch(key, args);
    }

    public T LoadAsset<T>(string path) where T : UnityEngine.Object
    {
        return Singleton<ResourcesManager>.Instance.LoadAsset<T>(path);
    }

    public T GetConfig<T>() where T : GameConfig.Config
    {
        return Singleton<ConfigManager>.Instance.GetConfig<T>();
    }

    public GameObject Spawn(GameObject prefab, Transform parent)
    {
        return Instantiate(prefab, parent);
    }

    /// <summary>
    /// Spawns the children the grid lacks, shows the first count and hides the rest.
    /// </summary>
    public void UpdateGrid(Transform grid, GameObject prefab, int count, Action<int, GameObject> action)
    {
        // Unlike Extend.UpdateChild, this clones prefab, so an empty grid works. Count 3 on a grid
        // of 5 spawns nothing, shows children 0 to 2 and hides 3 and 4.
        while (grid.childCount < count)
            Spawn(prefab, grid);
        for (int i = 0; i < grid.childCount; i++)
        {
            var child = grid.GetChild(i).gameObject;
            child.SetActive(i < count);
            if (i < count)
                action(i, child);
        }
    }

    public void Log(string message)
    {
        Debug.Log(message);
    }
}
