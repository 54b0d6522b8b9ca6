using System.Linq;
using System.Numerics;

/// <summary>
/// The merge table and the shelf: elements move, merge and swap on the table, and earn on the shelf.
/// </summary>
public class ShopComponent : Module
{
    public CollectionProperty<TableSlot> tableSlots = new CollectionProperty<TableSlot>();
    public CollectionProperty<TableSlot> shelfSlots = new CollectionProperty<TableSlot>();

    BuffComponent Buff => ModuleManager.Instance.GetModule<BuffComponent>();

    /// <summary>
    /// A new game takes its slots and starting elements from BasicDate.
    /// </summary>
    public override void Init()
    {
        if (tableSlots.Count > 0)
            return;
        var basic = ConfigManager.Instance.BasicConfic;
        for (int i = 0; i < basic.TableSlots; i++)
            AddTableSlot();
        for (int i = 0; i < basic.ShelfSlots; i++)
            AddShelfSlot();
        foreach (var level in basic.StartElements)
            AddElement(level);
    }

    public void AddTableSlot()
    {
        tableSlots.Add(new TableSlot { pos = tableSlots.Count });
    }

    public void AddShelfSlot()
    {
        shelfSlots.Add(new TableSlot { pos = shelfSlots.Count });
    }

    /// <summary>
    /// Puts a new element of that level on the first empty table slot, if there is one.
    /// </summary>
    public void AddElement(int level)
    {
        var slot = FirstEmpty(tableSlots);
        if (slot != null)
            slot.element.Value = new Element { Level = level };
    }

    TableSlot FirstEmpty(CollectionProperty<TableSlot> slots)
    {
        return slots.items.Find(s => s.element.Value == null);
    }

    public TableSlot GetTableSlot(int index)
    {
        return index < tableSlots.Count ? tableSlots[index] : null;
    }

    public void DropElementToTableSlot(Element element, TableSlot slot)
    {
        var from = tableSlots.items.Find(s => s.element.Value == element);
        if (from == null || from == slot)
            return;
        var target = slot.element.Value;
        if (target == null)
        {
            from.element.Value = null;
            slot.element.Value = element;
        }
        else if (target.Level == element.Level)
        {
            Merge(from, slot);
        }
        else
        {
            from.element.Value = target;
            slot.element.Value = element;
            Singleton<EventManager>.Instance.Dispatch(GameEvent.OnExchangeElement, from, slot);
        }
    }

    void Merge(TableSlot from, TableSlot to)
    {
        var level = to.element.Value.Level + 1;
        from.element.Value = null;
        to.element.Value = new Element { Level = level };
        AudioManager.PlayClip(AudioManager.Clip.合成);
    }

    /// <summary>
    /// Moves a table element onto the first free shelf slot; with none free nothing changes.
    /// </summary>
    public void ClickTableElement(Element element)
    {
        var from = tableSlots.items.Find(s => s.element.Value == element);
        var shelf = FirstEmpty(shelfSlots);
        if (from == null || shelf == null)
            return;
        from.element.Value = null;
        shelf.element.Value = element;
        AudioManager.PlayClip(AudioManager.Clip.上架);
    }

    /// <summary>
    /// The shelf elements' earnings, times the charm's value while it runs.
    /// </summary>
    public BigInteger GetCurrentEarningPreSecond()
    {
        var earning = shelfSlots.items.Where(s => s.element.Value != null)
            .Aggregate(BigInteger.Zero, (sum, s) => sum + s.element.Value.GetEarning());
        if (Buff.HasBuff(BuffType.SpeedMultiplied))
            earning *= ConfigManager.Instance.GetConfig<GameConfig.BuffVauleCfg>()[(int)BuffType.SpeedMultiplied].BuffValue;
        return earning;
    }

    /// <summary>
    /// While the auto merge buff runs, one same-level pair on the table merges each update.
    /// </summary>
    public override void Update(float time)
    {
        if (!Buff.HasBuff(BuffType.AutoMerge))
            return;
        var full = tableSlots.items.Where(s => s.element.Value != null).ToList();
        foreach (var from in full)
        {
            var to = full.Find(s => s != from && s.element.Value.Level == from.element.Value.Level);
            if (to != null)
            {
                Merge(from, to);
                return;
            }
        }
    }
}
