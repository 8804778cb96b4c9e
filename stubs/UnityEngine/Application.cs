// Stand-in for UnityEngine.Application, Screen, SystemInfo, SystemLanguage, NetworkReachability and
// Debug. The system language follows the process culture; the screen is a plain 720x1280 at
// 320 dpi; OpenURL and the log only print.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>
        /// A fixed, writable field here; in Unity it is read-only and comes from the player
        /// settings.
        /// </summary>
        public static string identifier = "com.example.puzzlecollection";

        public static string lastOpenedURL { get; private set; }

        /// <summary>
        /// A folder beside the build output, or the one PERSISTENT_DATA_PATH names.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "persistent") : path;
            }
        }

        public static NetworkReachability internetReachability
        {
            // Never gives ReachableViaCarrierDataNetwork here, unlike Unity on mobile devices.
            get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.TwoLetterISOLanguageName == "zh")
                {
                    string name = culture.Name;
                    if (name.Contains("Hant") || name.EndsWith("TW") || name.EndsWith("HK") || name.EndsWith("MO"))
                    {
                        return SystemLanguage.ChineseTraditional;
                    }
                    return name.Contains("Hans") || name.EndsWith("CN") || name.EndsWith("SG") ? SystemLanguage.ChineseSimplified : SystemLanguage.Chinese;
                }
                if (culture.TwoLetterISOLanguageName == "iv")
                {
                    return SystemLanguage.Unknown;
                }
                foreach (SystemLanguage language in Enum.GetValues(typeof(SystemLanguage)))
                {
                    if (language.ToString() == culture.Parent.EnglishName || language.ToString() == culture.EnglishName)
                    {
                        return language;
                    }
                }
                return SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fields with fixed values here; in Unity these are read-only properties of the
        /// real display.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
        public static float dpi = 320;
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return Environment.MachineName; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }
}
