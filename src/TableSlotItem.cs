/*
 * One table slot view that mirrors a TableSlot's element and accepts drops. Awake spawns a single
 * ElementItemView, which is kept for the item's lifetime and shown or hidden rather than
 * respawned. SetData subscribes to the slot element's OnValueChange and OnDestroy unsubscribes, so
 * UpdateView runs on each change. Taps and drops go to the TableSlotItemController passed in. Drag
 * events light flag_Image over slots that hold a different element of the same level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class TableSlotItem : GameBehaviour, IDropable
{
    public Transform pos;
    public GameObject prefab;
    public ElementItemView curElement { get; private set; }
    public TableSlot tableSlot { get; private set; }

    public Image flag_Image;
    TableSlotItemController _tableSlotItemController;

    protected override void Awake()
    {
        base.Awake();

        // The view is spawned under pos with its local transform reset and stays hidden until a
        // slot has an element.
        curElement = Spawn(prefab, pos).GetComponent<ElementItemView>();
        curElement.transform.localScale = Vector3.one;
        curElement.transform.localPosition = Vector3.zero;
        // The controller is read when the tap happens, so SetData must have run before any tap.
        curElement.onClick = () =>
        {
            _tableSlotItemController.shop.ClickTableElement(curElement.element);
        };

        curElement.gameObject.SetActive(false);
    }

    public void SetData(TableSlot slot, TableSlotItemController tableSlotItemController)
    {
        _tableSlotItemController = tableSlotItemController;
        // Rebinding to the same slot skips resubscribing and redrawing; switching slots unhooks
        // the old handler first so the item stops following a slot it no longer shows.
        if (tableSlot != slot)
        {
            if (tableSlot != null)
                tableSlot.element.OnValueChange -= OnSlotElementChange;
            tableSlot = slot;
            tableSlot.element.OnValueChange += OnSlotElementChange;
            UpdateView();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (tableSlot != null)
            tableSlot.element.OnValueChange -= OnSlotElementChange;
    }

    void OnSlotElementChange(Element oldValue, Element newValue)
    {
        UpdateView();
    }

    public bool OnDrop(GameObject obj, PointerEventData eventData)
    {
        var select = obj.GetComponent<ElementItemView>();
        // Dropping this item's own view back onto it is ignored.
        if (select && select != curElement)
        {
            _tableSlotItemController.MoveElemToSlot(select, this);
        }
        // The result is false whether or not a move was requested.
        return false;
    }

    public void UpdateView()
    {
        // This requires tableSlot to be set; the view is re-parented and reset each time so it
        // always sits at pos.
        if (tableSlot.element.Value != null)
        {
            curElement.gameObject.SetActive(true);
            curElement.transform.SetParent(pos);
            curElement.transform.localScale = Vector3.one;
            curElement.transform.localPosition = Vector3.zero;
            curElement.SetData(tableSlot.element.Value, tableSlot);
        }
        else
        {
            curElement.Reset();
            curElement.gameObject.SetActive(false);
        }
    }

    public void OnExchangeElement(TableSlotItem origin)
    {
        // The other slot's world position is the start point of the swap animation.
        Vector3 originPos = origin.pos.transform.position;
        curElement.ShowExchangeAnim(originPos);
    }

    [ListenEventType(InputEvent.OnBeginDrag)]
    void OnBeginDrag(Element element)
    {
        // The flag lights only for an element of equal level that is not the dragged element
        // itself.
        if (tableSlot != null && tableSlot.element.Value != null)
            if (element.Level == tableSlot.element.Value.Level
                && element != tableSlot.element.Value)
                flag_Image.enabled = true;
    }

    [ListenEventType(InputEvent.OnEndDrag)]
    void OnEndDrag(Element element)
    {
        // Every drag end clears the flag, whichever element was dragged.
        flag_Image.enabled = false;
    }
}
