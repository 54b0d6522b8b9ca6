/*
 * Keeps rewards in a pending list until ConfirmReward applies them to the state, the avatars or
 * the shop, and queues the levels whose diamonds are still owed. The time is stamped on every
 * update, so on the next Init the seconds spent away, times the shop's current earning per second,
 * become the offline reward. The offline reward itself is not saved.
 */
using System;
using System.Collections.Generic;
using System.Numerics;

/// <summary>
/// Keeps rewards pending until they are confirmed, the waiting level rewards and the offline
/// earnings.
/// </summary>
public class RewardComponent : Module
{
    public List<RewardData> rewards = new List<RewardData>();
    public List<int> levelDiamonds = new List<int>();
    public DateTime lastRunTime;

    [NonSerialized]
    public BigInteger OffLineReward;

    StateModel State => ModuleManager.Instance.GetModule<StateModel>();

    public override void Init()
    {
        // Example: 120 seconds away at 5 per second gives 600, and the BigInteger conversion drops
        // any fraction of a second. A new game has no stamp and gets nothing. This needs the
        // shop's shelf to be loaded already.
        if (lastRunTime != default)
            OffLineReward = new BigInteger((TimeManager.Now - lastRunTime).TotalSeconds)
                * ModuleManager.Instance.GetModule<ShopComponent>().GetCurrentEarningPreSecond();
        lastRunTime = TimeManager.Now;
    }

    public override void Update(float time)
    {
        lastRunTime = TimeManager.Now;
    }

    public void AddReward(RewardData reward)
    {
        rewards.Add(reward);
        Singleton<EventManager>.Instance.Dispatch(RewardEvent.OnAddReward, reward);
    }

    /// <summary>
    /// Grants a pending reward once.
    /// </summary>
    public void ConfirmReward(RewardData reward)
    {
        // Removing first makes a second confirm of the same object do nothing, so no reward is
        // granted twice.
        if (!rewards.Remove(reward))
            return;
        var shop = ModuleManager.Instance.GetModule<ShopComponent>();
        switch (reward.type)
        {
            case RewardType.Dimond:
                State.Diamond.Value += reward.value;
                break;
            case RewardType.Glod:
                State.TotleMoney.Value += reward.value;
                break;
            case RewardType.Avatar:
                ModuleManager.Instance.GetModule<AvatarComponent>().AddAvatar(reward.value);
                break;
            case RewardType.Element:
                shop.AddElement(reward.value);
                break;
            case RewardType.TableSlot:
                shop.AddTableSlot();
                break;
            case RewardType.ShelfSlot:
                shop.AddShelfSlot();
                break;
        }
    }

    public void ConfirmAllRewards()
    {
        // Iterates over a copy because ConfirmReward removes entries from rewards.
        foreach (var reward in rewards.ToArray())
            ConfirmReward(reward);
    }

    public void BuyCharm(bool free)
    {
        // A paid charm costs CharmPrice diamonds; when they are short, MinusDiamond changes
        // nothing and no buff is added.
        if (free || State.MinusDiamond(ConfigManager.Instance.BasicConfic.CharmPrice))
            ModuleManager.Instance.GetModule<BuffComponent>().AddBuff((int)BuffType.SpeedMultiplied);
    }

    /// <summary>
    /// Grants the diamonds of the first waiting level.
    /// </summary>
    public void GiveLvUpDiamond()
    {
        if (levelDiamonds.Count == 0)
            return;
        // levelDiamonds is served first in, first out; each entry is a LevelValue id, which is the
        // level.
        var level = ConfigManager.Instance.GetConfig<GameConfig.LevelValueCfg>()[levelDiamonds[0]];
        levelDiamonds.RemoveAt(0);
        State.Diamond.Value += level.DiamondsReward;
    }
}
