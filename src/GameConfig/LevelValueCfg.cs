namespace GameConfig
{
    /// <summary>
    /// A player level, its id the level.
    /// </summary>
    public class LevelValue : ConfigRow
    {
        public int DiamondsReward;
    }

    public class LevelValueCfg : ConfigTable<LevelValue>
    {
    }
}
