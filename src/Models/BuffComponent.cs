using System;
using System.Collections.Generic;
using System.Linq;
using GameConfig;

/// <summary>
/// Seconds left of each buff, by buff id.
/// </summary>
public class BuffComponent : Module
{
    public Dictionary<int, float> buffs = new Dictionary<int, float>();

    /// <summary>
    /// Adds the buff's time, capped at its maximum.
    /// </summary>
    public void AddBuff(int id)
    {
        var value = ConfigManager.Instance.GetConfig<BuffVauleCfg>()[id];
        buffs[id] = Math.Min(GetBuffTimeByType((BuffType)id) + value.BuffTime, value.BuffMaxTime);
    }

    public bool HasBuff(BuffType type)
    {
        return GetBuffTimeByType(type) > 0;
    }

    public float GetBuffTimeByType(BuffType type)
    {
        return buffs.TryGetValue((int)type, out var time) ? time : 0;
    }

    public override void Update(float time)
    {
        foreach (var id in buffs.Keys.ToList())
            buffs[id] = Math.Max(0, buffs[id] - time);
    }
}
