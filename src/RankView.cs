/*
 * Ranks the player against the rank config by total money and fills a looping scroll list with the
 * config rows plus the player's own row. The list is centered on the player. A pinned copy of the
 * player's row is hidden in Update whenever scrollLoop.IsInner is true for the player's index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;
using System.Linq;
using Dorrimex.Analysis;

public class RankView : UIWindow
{
    public Transform grid;

    public ScrollLoop scrollLoop;

    public RankItemSwitcherView self_item;
    [Inject]
    StateModel StateModel { get; set; }
    int m_rank;
    BigInteger m_earning;
    List<GameConfig.Rank> configs;

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();

    }

    public void UpdateView()
    {

        //获取排名List
        configs = GetConfig<GameConfig.RankCfg>().ToList();

        m_earning = StateModel.TotleMoney.Value;
        m_rank = 0;
        // Scans from the last entry upward and stops at the first entry that beats the player,
        // placing the player just after it. For example, with entries 300, 200, 100 and earnings
        // of 150, the scan stops at index 1, giving m_rank 2 and a displayed rank of 3. If no
        // entry beats the player, m_rank stays 0.
        for (int i = configs.Count - 1; i >= 0; i--)
        {
            BigInteger totleearning = new BigInteger(configs[i].TotalEarnings);
            if (totleearning > m_earning)
            {
                m_rank = i+1;
                break;
            }
        }


        scrollLoop.InitChilds(configs.Count, self_item.gameObject, SetItem);

        // m_rank equals configs.Count only when even the last entry beats the player; in that case
        // the pinned row shows -1 as its rank.
        if (m_rank >= configs.Count)
        {
            self_item.SetItem(-1, string.Empty, m_earning, true);
        }
        else
        {
            self_item.SetItem(m_rank + 1, string.Empty, m_earning, true);
        }


        if (m_rank < configs.Count)
        {
            scrollLoop.SetMiddleIndex(m_rank);
        }
        else
        {
            scrollLoop.SetMiddleIndex(0);
        }

    }

    void SetItem(int index, GameObject obj)
    {
        if (index == m_rank)
        {
            obj.GetComponent<RankItemSwitcherView>().SetItem(m_rank + 1, string.Empty, m_earning, true);
        }
        else if (index > m_rank && m_rank < configs.Count)
        {
            // Rows past the player's slot show the entry one index earlier, because the player's
            // row takes up one slot.
            var cfg = configs[index - 1];
            obj.GetComponent<RankItemSwitcherView>().SetItem(index + 1, cfg.PlayID.ToString(), new BigInteger(cfg.TotalEarnings), false);
        }
        else
        {
            var cfg = configs[index];
            obj.GetComponent<RankItemSwitcherView>().SetItem(index + 1, cfg.PlayID.ToString(), new BigInteger(cfg.TotalEarnings), false);
        }
    }

    void Update()
    {
        if(scrollLoop.IsInner(m_rank))
        {
            self_item.gameObject.SetActive(false);
        }
        else
        {
            self_item.gameObject.SetActive(true);
        }
    }
}
