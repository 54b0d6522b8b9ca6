// Stand-in for the I2 Localization plug-in (I2.Loc): the current language and term look-up from a
// term table at Resources/I2Languages.json.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>Terms by language, then by term name.</summary>
    public class LanguageSource : ScriptableObject
    {
        public Dictionary<string, Dictionary<string, string>> languages = new Dictionary<string, Dictionary<string, string>>();
    }

    public static class LocalizationManager
    {
        public static string CurrentLanguage { get; set; } = "English";

        /// <summary>The term in the current language, or null when it has none.</summary>
        public static string GetTranslation(string term)
        {
            var source = Resources.Load<LanguageSource>("I2Languages");
            if (term != null && source && source.languages.TryGetValue(CurrentLanguage, out var terms) && terms.TryGetValue(term, out var text))
                return text;
            return null;
        }
    }

    public class SetLanguage : MonoBehaviour
    {
        public string _Language;
    }
}
