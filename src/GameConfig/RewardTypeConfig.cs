using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The sprite path of each reward type.
/// </summary>
public class RewardTypeConfig : BaseScriptConfig<RewardTypeConfig>
{
    public Dictionary<RewardType, string> spritePaths = new Dictionary<RewardType, string>();

    public void SetRewardSprite(Image image, RewardData reward)
    {
        image.sprite = Resources.Load<Sprite>(spritePaths[reward.type]);
    }
}
