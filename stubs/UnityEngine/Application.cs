// Stands in for UnityEngine.Application: the frame rate asked for, the device language (from the
// process's UI culture) and Quit, which hands over to the host.
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        // Kept only: the host's clock sets the frame time.
        public static int targetFrameRate = -1;

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "nl": return SystemLanguage.Dutch;
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "pt": return SystemLanguage.Portuguese;
                    case "sk": return SystemLanguage.Slovak;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        // The host sends OnApplicationQuit to the scripts; then the saved values go to disk, as
        // Unity writes PlayerPrefs when the application quits.
        public static void Quit()
        {
            Host.RequestQuit();
            PlayerPrefs.Save();
        }
    }
}
