// Stand-in for I2 Localization's LocalizationManager and ScriptLocalization, written for this project (no language source ships).
using System.Collections.Generic;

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

        static string language = "English";
        static string code = "en";

        // An unknown name is kept, with an empty code.
        public static string CurrentLanguage
        {
            get { return language; }
            set { language = value; string c; code = value != null && codes.TryGetValue(value, out c) ? c : ""; }
        }

        public static string CurrentLanguageCode
        {
            get { return code; }
        }
    }

    public static class ScriptLocalization
    {
        // No translations exist, so a term stands for itself (never null).
        public static string Get(string Term) { return Term ?? ""; }
    }
}
