/*
 * Rank table rows by id, each giving a play id and total earnings.
 */
namespace GameConfig
{
    public class Rank : ConfigRow
    {
        public int PlayID;
        public long TotalEarnings;
    }

    public class RankCfg : ConfigTable<Rank>
    {
    }
}
