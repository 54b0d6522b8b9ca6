using System.Numerics;
using UnityEngine.UI;

/// <summary>
/// The OffLineReward window: shows what was earned away; closing it adds that to the money once.
/// </summary>
public class OffLineRewardView : UIWindow
{
    public Text amount_lab;

    [Inject]
    RewardComponent RewardComponent { get; set; }

    [Inject]
    StateModel StateModel { get; set; }

    public override void OnShow()
    {
        base.OnShow();
        amount_lab.text = RewardComponent.OffLineReward.NumberToString();
    }

    public override void OnClose()
    {
        base.OnClose();
        StateModel.TotleMoney.Value += RewardComponent.OffLineReward;
        RewardComponent.OffLineReward = BigInteger.Zero;
    }
}
