/*
 * Earning reward rows by id; TotleEarning is a BigInteger, so it can exceed long's range.
 */
using System.Numerics;

namespace GameConfig
{
    public class EarningReward : ConfigRow
    {
        public BigInteger TotleEarning;
        public int NeedMaxSnackLv;
        public int SnackID;
    }

    public class EarningRewardCfg : ConfigTable<EarningReward>
    {
    }
}
