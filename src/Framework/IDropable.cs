using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A view that a dragged object can be dropped on.
/// </summary>
public interface IDropable
{
    bool OnDrop(GameObject obj, PointerEventData eventData);
}
