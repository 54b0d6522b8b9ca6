public class CompetitorComponent : Module
{
    /// <summary>
    /// True when the total earnings and the level reach the EarningReward row.
    /// </summary>
    public bool CanTakeReward(int id)
    {
        var reward = ConfigManager.Instance.GetConfig<GameConfig.EarningRewardCfg>()[id];
        var state = ModuleManager.Instance.GetModule<StateModel>();
        return reward != null && state.TotleMoney.Value >= reward.TotleEarning && state.Level >= reward.NeedMaxSnackLv;
    }
}
