/*
 * Stats panel showing shop level, earnings per second, total money and the two current equipment
 * items. It refreshes on enable and on each shop level-up event. The level reward box shows the
 * first pending level diamond reward as active. Otherwise it shows the next level whose config
 * gives diamonds in the inactive box.
 */
using Dorrimex.Res;
using UnityEngine;
using UnityEngine.UI;

public class StatsView : View
{
    public Transform grid;

    public GameObject activeBox;

    public GameObject deactiveBox;

    public Text levelLab;
    public Text curEarning;
    public Text totleEarning;

    public Text rewardLevel;

    [Inject]
    StateModel StateModel { get; set; }
    [Inject]
    ShopComponent ShopComponent { get; set; }
    [Inject]
    StoreComponent StoreComponent { get; set; }

    [Inject]
    RewardComponent RewardComponent { get; set; }


    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateView();
        UpdateLevelReward();
    }

    [ListenEventType(ShopEvent.OnShopLevelUp)]
    public void UpdateView()
    {
        TextConfig.Instance.SetLevelText(levelLab, StateModel.Level.Value);
        curEarning.text = Extend.NumberToString(ShopComponent.GetCurrentEarningPreSecond());
        totleEarning.text = Extend.NumberToString(StateModel.TotleMoney.Value);

        // Child 0 shows the earning item and child 1 the discount item, so the grid needs at least
        // two EquipItemView children.
        grid.GetChild(0).GetComponent<EquipItemView>().SetData(StoreComponent.CurrentInfo.EarningVo);
        grid.GetChild(1).GetComponent<EquipItemView>().SetData(StoreComponent.CurrentInfo.DiscountVo);
    }

    void UpdateLevelReward()
    {
        // Hides both boxes and clears the label first, so nothing is shown when neither branch
        // finds a level.
        activeBox.gameObject.SetActive(false);
        deactiveBox.gameObject.SetActive(false);
        rewardLevel.text = string.Empty;

        var list = RewardComponent.levelDiamonds;
        if (list.Count > 0)
        {
            activeBox.gameObject.SetActive(true);
            TextConfig.Instance.SetLevelText(rewardLevel, list[0]);
        }
        else
        {
            // Searches the levels after the current one, up to the config count, using config keys
            // as level numbers. For example, at level 4 it checks 5, 6 and so on, and stops at the
            // first level with DiamondsReward above 0.
            for (int i = StateModel.Level + 1; i <= GetConfig<GameConfig.LevelValueCfg>().Count; i++)
            {
                var level = GetConfig<GameConfig.LevelValueCfg>()[i];
                if (level != null && level.DiamondsReward > 0)
                {
                    deactiveBox.gameObject.SetActive(true);
                    TextConfig.Instance.SetLevelText(rewardLevel, i);
                    break;
                }
            }
        }
    }

    public void OnClickRewardBox()
    {
        RewardComponent.GiveLvUpDiamond();
        // Refreshes the box after claiming, so the next pending or upcoming reward appears.
        UpdateLevelReward();
    }
}
