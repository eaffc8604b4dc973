// Stand-in for I2 Localization's LocalizationManager and ScriptLocalization, written for this project (no language source ships).
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        // The language names src sets, with their codes.
        static readonly Dictionary<string, string> codes = new Dictionary<string, string>
        {
            { "English", "en" },
            { "English (United Kingdom)", "en-GB" },
            { "Chinese (Traditional)", "zh-TW" },
        };

        // As the library does, the chosen language is kept between starts: in PlayerPrefs, so it
        // lives in the data folder. A device that never chose one is in English.
        const string LanguageKey = "I2.Loc.CurrentLanguage";

        // An unknown name is kept, with an empty code.
        public static string CurrentLanguage
        {
            get { return PlayerPrefs.GetString(LanguageKey, "English"); }
            set { PlayerPrefs.SetString(LanguageKey, value); }
        }

        public static string CurrentLanguageCode
        {
            get { string c; return codes.TryGetValue(CurrentLanguage, out c) ? c : ""; }
        }
    }

    public static class ScriptLocalization
    {
        // No translations exist, so a term stands for itself (never null).
        public static string Get(string Term) { return Term ?? ""; }
    }
}
