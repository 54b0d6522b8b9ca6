using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A button's listener as a prefab keeps it: a click calls the named method of target.
/// </summary>
public class Call : MonoBehaviour, IPointerClickHandler
{
    public Component target;
    public string method;

    public void OnPointerClick(PointerEventData eventData)
    {
        target.GetType().GetMethod(method, new System.Type[0]).Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
