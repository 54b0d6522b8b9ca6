/*
 * Shows one element's level and sprite and turns pointer input into actions. A click calls
 * onClick, a drag start or end dispatches the element, and a drag end also hands the object to the
 * IDropable under the pointer.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Shows one element; it can be clicked, and dragged onto an IDropable.
/// </summary>
public class ElementItemView : GameBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler
{
    public Image icon;
    public Text level_lab;

    public Element element { get; private set; }
    public Action onClick;

    public void SetData(Element element, TableSlot slot)
    {
        this.element = element;
        level_lab.text = element.Level.ToString();
        // The level picks the sprite; a level with no sprite hides the icon.
        SpriteConfig.Instance.SetElementSprite(element.Level, icon, null);
    }

    public void Reset()
    {
        element = null;
    }

    /// <summary>
    /// Moves back from the given world position to its place.
    /// </summary>
    public void ShowExchangeAnim(Vector3 from)
    {
        transform.position = from;
        transform.DOLocalMove(Vector3.zero, 0.2f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        onClick?.Invoke();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Dispatch(InputEvent.OnBeginDrag, element);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        var target = eventData.pointerEnter ? eventData.pointerEnter.GetComponentInParent<IDropable>() : null;
        // The end of the drag is dispatched before OnDrop, so listeners see it before the drop
        // target acts.
        Dispatch(InputEvent.OnEndDrag, element);
        target?.OnDrop(gameObject, eventData);
        // Snaps back to its slot, whatever the drop did.
        transform.localPosition = Vector3.zero;
    }
}
