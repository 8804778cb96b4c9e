// Stand-in for Firebase Analytics (Firebase.Analytics): nothing is sent anywhere; what the game
// logs and sets is kept in memory for tests to read.
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string name, long value)
        {
            Name = name;
            Value = value;
        }

        public Parameter(string name, double value)
        {
            Name = name;
            Value = value;
        }

        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }

    public static class FirebaseAnalytics
    {
        public const string UserPropertySignUpMethod = "sign_up_method";

        /// <summary>
        /// Events logged while collection was enabled, oldest first.
        /// </summary>
        public static readonly List<KeyValuePair<string, Parameter[]>> loggedEvents = new List<KeyValuePair<string, Parameter[]>>();

        public static readonly Dictionary<string, string> userProperties = new Dictionary<string, string>();

        private static bool _collectionEnabled = true;

        public static string userId { get; private set; }

        public static string currentScreen { get; private set; }

        public static void SetUserId(string userId)
        {
            FirebaseAnalytics.userId = userId;
        }

        public static void SetUserProperty(string name, string property)
        {
            userProperties[name] = property;
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            _collectionEnabled = enabled;
        }

        public static void LogEvent(string name)
        {
            LogEvent(name, new Parameter[0]);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (_collectionEnabled)
            {
                loggedEvents.Add(new KeyValuePair<string, Parameter[]>(name, parameters));
            }
        }

        /// <summary>
        /// screenClass is dropped in this stub; the Firebase call reports it along with the screen
        /// name.
        /// </summary>
        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            currentScreen = screenName;
        }
    }
}
