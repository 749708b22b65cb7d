using System.Text;

using UnityEngine;
using System.Globalization;

namespace AssemblyCSharp
{
    public class BuildInfo
    {
        // Explanation:
        // BuildId - used for version information sent to the backend - internal use;
        public const string BuildId = "1.0.0";
        // Platform - used for version information sent to the backend - internal use;
        public const string Platform = "standalone";
        public const string ScreenSize = "handset";
        public const string Orientation = "portrait";


        public BuildInfo()
        {
        }


        /// <summary>
        /// Falls back to the system's two-letter language code until a language is saved.
        /// </summary>
        public static string GetLangInfo()
        {
            if (!PlayerPrefs.HasKey("lang"))
                return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            return PlayerPrefs.GetString("lang");

        }

        public static void SetLangInfo(string lang)
        {
            PlayerPrefs.SetString("lang", lang);
        }
    }
}
