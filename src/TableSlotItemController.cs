/*
 * Binds the child TableSlotItem views to ShopComponent's table slots by index, so child i shows
 * shop.GetTableSlot(i). Awake collects the children, tags each with a ViewIdentity, and subscribes
 * to tableSlots.OnAddItem so that new slots appear; Start performs the first full UpdateView. An
 * add button is placed over the first unused child. An exchange event plays swap animations on
 * both affected slot views.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
public class TableSlotItemController : GameBehaviour
{
    public GameObject addButton;
    public Identity identity;

    [Inject]
    public ShopComponent shop { get; set; }

    [Inject]
    StateModel StateModel { get; set; }

    private TableSlotItem[] slotItems;

    protected override void Awake()
    {
        base.Awake();
        slotItems = GetComponentsInChildren<TableSlotItem>();
        for (int i = 0; i < slotItems.Length; i++)
        {
            // Each child gets a ViewIdentity built from the shared identity field, with localID
            // set from the child index.
            ViewIdentity view = slotItems[i].gameObject.AddComponent<ViewIdentity>();
            view.Identity = identity;
            view.Identity.localID = i.ToString();
        }
        // This is subscribed in Awake and unsubscribed in OnDestroy.
        shop.tableSlots.OnAddItem += UpdateItem;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        shop.tableSlots.OnAddItem -= UpdateItem;
    }

    protected override void Start()
    {
        base.Start();
        UpdateView();
    }

    public TableSlotItem FindTableSlotByElement(Element element)
    {
        foreach (var item in slotItems)
        {
            // Matching is by element reference; the result is null when no child shows the
            // element.
            if (item.curElement.element == element)
                return item;
        }
        return null;
    }

    public void UpdateView()
    {
        for (int i = 0; i < slotItems.Length; i++)
        {
            var slotItem = slotItems[i];
            var slot = shop.GetTableSlot(i);
            // A child with no matching slot is hidden, so children beyond the slot count stay
            // inactive.
            if (slot != null)
            {
                slotItem.SetData(slot, this);
                slotItem.gameObject.SetActive(true);
            }
            else
            {
                slotItem.gameObject.SetActive(false);
            }
        }
        UpdateAddButtonPos();
    }

    public void MoveElemToSlot(ElementItemView ele, TableSlotItem slot)
    {
        shop.DropElementToTableSlot(ele.element, slot.tableSlot);
    }

    void UpdateAddButtonPos()
    {
        var slots = shop.tableSlots;
        // The button hides when every child is used or the player is VIP; otherwise it moves to
        // the first free child, so 6 children and 4 slots put it at slotItems[4].
        if (slots.Count >= slotItems.Length
                    || this.StateModel.Vip)
        {
            addButton.gameObject.SetActive(false);
        }
        else if (slotItems.Length > slots.Count)
        {
            addButton.gameObject.SetActive(true);
            addButton.transform.position = slotItems[slots.Count].transform.position;
        }
    }

    void UpdateItem(TableSlot slot)
    {
        // Slots whose position is past the last child are ignored.
        if (slotItems.Length <= slot.pos)
            return;
        TableSlotItem item = slotItems[slot.pos];
        item.SetData(slot, this);
        item.gameObject.SetActive(true);
        UpdateAddButtonPos();
    }

    [ListenEventType(GameEvent.OnExchangeElement)]
    void OnElementMoved(TableSlot slot1, TableSlot slot2)
    {
        TableSlotItem goback1 = slotItems[slot1.pos];
        TableSlotItem goback2 = slotItems[slot2.pos];
        // Each view animates from the other's position, so both appear to travel to their new
        // places.
        goback1.OnExchangeElement(goback2);
        goback2.OnExchangeElement(goback1);
    }
}
