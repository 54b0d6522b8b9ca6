/*
 * Drives the merge table through a running game. Each test restarts with Game.Start, acts through
 * clicks, drags or module calls, and checks slot views by their paths in the hierarchy. E builds
 * the path to a slot's element view, and Level reads that view's level label. The tests rely on
 * the starting layout, where slots 0 and 1 hold level 1 and slot 2 holds level 2.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TableTests
{
    static string E(int i) => "slot" + i + "/pos/ElementItemView";

    /// <summary>
    /// Returns the label text, so levels are compared as strings such as "1".
    /// </summary>
    static string Level(int i) => Game.Text(E(i) + "/level_lab");

    static void AddSlot()
    {
        var rewards = Game.Module<RewardComponent>();
        // The test expects each call to add one table slot once the reward is both added and
        // confirmed.
        var reward = new RewardData(RewardSource.Share) { type = RewardType.TableSlot };
        rewards.AddReward(reward);
        rewards.ConfirmReward(reward);
    }

    [Fact]
    public void SlotViewsFollowShopSlotsAndTheAddButton()
    {
        Game.Start();
        var add = Game.Find<Transform>("Table").Find("addButton");
        // At the start, slots 0 to 5 exist, slot5 is empty, and the add button sits at one*6;
        // after one more slot it moves to one*7.
        Assert.Equal(new[] { "1", "1", "2" }, new[] { Level(0), Level(1), Level(2) });
        Assert.NotNull(Host.Find("slot5"));
        Assert.Null(Host.Find("slot5/pos/ElementItemView"));
        Assert.Null(Host.Find("slot6"));
        Assert.Equal(Vector3.one * 6, add.localPosition);
        AddSlot();
        Assert.NotNull(Host.Find("slot6"));
        Assert.Equal(Vector3.one * 7, add.localPosition);
        AddSlot();
        AddSlot();
        Assert.NotNull(Host.Find("slot7"));
        // After three added slots, slot7 exists and the add button is hidden.
        Assert.False(add.gameObject.activeSelf);

        Game.Start();
        // With Vip set on a fresh start, one added slot gives slot6, and the button is no longer
        // found at Table/addButton.
        Game.Module<StateModel>().Vip = true;
        AddSlot();
        Assert.NotNull(Host.Find("slot6"));
        Assert.Null(Host.Find("Table/addButton"));

        var slot = Game.Find<TableSlotItem>("slot0");
        var view = slot.curElement;
        // After its slot is destroyed, clearing the slot's element must leave the view's element
        // reference as it was.
        Object.Destroy(slot.gameObject);
        slot.tableSlot.element.Value = null;
        Assert.NotNull(view.element);
    }

    [Fact]
    public void DragHighlightsThenMovesSwapsAndMerges()
    {
        Game.Start();
        var flags = Enumerable.Range(0, 6).Select(i => Game.Find<Image>("slot" + i + "/flag_Image")).ToArray();
        var view = Game.Find<ElementItemView>(E(0));
        view.OnBeginDrag(new PointerEventData());
        // Dragging the level-1 element in slot 0 lights only the flag of slot 1, which holds the
        // other level-1 element.
        Assert.Equal(new[] { false, true, false, false, false, false }, flags.Select(f => f.enabled));
        view.OnEndDrag(new PointerEventData());
        Assert.All(flags, f => Assert.False(f.enabled));

        // Dropping onto its own slot keeps the element in place, and an empty slot3 takes a moved
        // element.
        Host.Drag(E(0), "slot0");
        Assert.Equal("1", Level(0));
        Host.Drag(E(0), "slot3");
        Assert.Null(Host.Find(E(0)));
        Assert.Equal("1", Level(3));
        // Level 1 dropped on level 2 swaps them, and both views are re-centred at zero.
        Host.Drag(E(3), "slot2");
        Assert.Equal(new[] { "2", "1" }, new[] { Level(3), Level(2) });
        Assert.Equal(Vector3.zero, Host.Find(E(3)).transform.localPosition);
        Assert.Equal(Vector3.zero, Host.Find(E(2)).transform.localPosition);
        // Slot 2 now holds level 1, so dropping it on slot 1's level 1 merges them into level 2.
        Host.Drag(E(2), "slot1");
        Assert.Null(Host.Find(E(2)));
        Assert.Equal("2", Level(1));
    }

    [Fact]
    public void ClickingShelvesAnElementAndRaisesTheEarning()
    {
        Game.Start();
        var shop = Game.Module<ShopComponent>();
        Assert.Equal(0, (int)shop.GetCurrentEarningPreSecond());
        // Clicking shelves the level-2 element, which leaves the table and raises earning from 0
        // to 2.
        Game.Click(E(2));
        Assert.Null(Host.Find(E(2)));
        Assert.Equal(2, (int)shop.GetCurrentEarningPreSecond());
        Game.Click("OpenCharm");
        Game.Click("CharmView/adBtn");
        Assert.Equal(4, (int)shop.GetCurrentEarningPreSecond());
        Game.Click(E(0));
        Game.Click(E(1));
        Assert.Equal(8, (int)shop.GetCurrentEarningPreSecond());
        // The level-3 element lands in slot 0; clicking it keeps it on the table and leaves
        // earning at 8.
        shop.AddElement(3);
        Game.Click(E(0));
        Assert.Equal("3", Level(0));
        Assert.Equal(8, (int)shop.GetCurrentEarningPreSecond());
    }

    [Fact]
    public void EachSlotViewHasItsOwnLocalId()
    {
        Game.Start();
        // Passing true includes inactive views, and the eight ids must read "0" to "7" in order.
        var ids = Game.Find<Transform>("Table").GetComponentsInChildren<ViewIdentity>(true).Select(v => v.Identity.localID);
        Assert.Equal(Enumerable.Range(0, 8).Select(i => i.ToString()), ids);
    }

    [Fact]
    public void AutoMergeMergesSameLevelPairs()
    {
        Game.Start();
        Assert.Equal("1", Level(1));
        Game.Click("OpenAutoMerge");
        Game.Click("AutoMergeView/adBtn");
        Host.Wait(0.3f);
        Assert.Null(Host.Find(E(0)));
        Assert.Null(Host.Find(E(1)));
        // The level-1 pair merges to level 2, which then merges with slot 2's level 2 into level
        // 3.
        Assert.Equal("3", Level(2));
    }
}
