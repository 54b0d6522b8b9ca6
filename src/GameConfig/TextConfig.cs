using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The terms of the texts the views build; each term is a format string in the term table.
/// </summary>
public class TextConfig : BaseScriptConfig<TextConfig>
{
    public Dictionary<RewardType, string> rewardTerms = new Dictionary<RewardType, string>();
    public string versionTerm;
    public string levelTerm;

    public void SetRewardDes(Text text, RewardData reward)
    {
        SetTextTerm(text, rewardTerms[reward.type], "{0}");
        text.text = string.Format(text.text, reward.value);
    }

    public void SetVersionText(Text text)
    {
        SetTextTerm(text, versionTerm, "{0}");
        text.text = string.Format(text.text, Application.version);
    }

    public void SetLevelText(Text text, int level)
    {
        SetTextTerm(text, levelTerm, "{0}");
        text.text = string.Format(text.text, level);
    }

    /// <summary>
    /// Shows the term in the current language, or the fallback when the term has none.
    /// </summary>
    public static void SetTextTerm(Text text, string term, string fallback)
    {
        text.text = LocalizationManager.GetTranslation(term) ?? fallback;
    }
}
