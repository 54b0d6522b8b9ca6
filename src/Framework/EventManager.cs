/*
 * Listeners are kept in the order they were added, duplicates included, and RemoveListener drops
 * every entry of a target. Dispatch matches keys with Equals and passes each listener the
 * arguments it has room for. Dispatch(key, 5) to a method taking an int and a string passes 5 and
 * null, and extra arguments are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// Calls every method registered for a key with as many of the dispatched arguments as it takes.
/// </summary>
public class EventManager : Singleton<EventManager>
{
    List<(object key, object target, MethodInfo method)> listeners = new List<(object, object, MethodInfo)>();

    public void AddListener(object key, object target, MethodInfo method)
    {
        listeners.Add((key, target, method));
    }

    public void RemoveListener(object target)
    {
        listeners.RemoveAll(l => l.target == target);
    }

    public void Dispatch(object key, params object[] args)
    {
        // The snapshot lets listeners register or unregister while being called.
        foreach (var listener in listeners.Where(l => l.key.Equals(key)).ToList())
        {
            var parameters = listener.method.GetParameters();
            var values = new object[parameters.Length];
            for (int i = 0; i < values.Length && i < args.Length; i++)
                values[i] = args[i];
            listener.method.Invoke(listener.target, BindingFlags.DoNotWrapExceptions, null, values, null);
        }
    }
}
