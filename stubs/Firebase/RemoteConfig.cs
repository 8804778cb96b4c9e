// Stand-in for Firebase Remote Config (Firebase.RemoteConfig): there is no server, so a fetch
// completes at once and fetches the defaults; ActivateFetched makes them the active values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success, Failure, Pending
    }

    public enum FetchFailureReason
    {
        Unknown, Error, Throttled
    }

    public class ConfigInfo
    {
        internal ConfigInfo()
        {
        }

        public LastFetchStatus LastFetchStatus { get; internal set; }

        public FetchFailureReason LastFetchFailureReason { get; internal set; }

        public DateTime ThrottledEndTime { get; internal set; }
    }

    /// <summary>
    /// A value kept as its string, the way the server sends it; a number reading of a text that is
    /// no such number throws FormatException.
    /// </summary>
    public class ConfigValue
    {
        internal ConfigValue(object value)
        {
            if (value is bool)
            {
                StringValue = (bool)value ? "true" : "false";
            }
            else
            {
                StringValue = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            }
        }

        public string StringValue { get; private set; }

        public long LongValue
        {
            get
            {
                return StringValue.Length == 0 ? 0 : long.Parse(StringValue, NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
        }

        public double DoubleValue
        {
            get
            {
                return StringValue.Length == 0 ? 0 : double.Parse(StringValue, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
        }

        public bool BooleanValue
        {
            get { return string.Equals(StringValue, "true", StringComparison.OrdinalIgnoreCase); }
        }

        public IEnumerable<byte> ByteArrayValue
        {
            get { return Encoding.UTF8.GetBytes(StringValue); }
        }
    }

    public static class FirebaseRemoteConfig
    {
        private static Dictionary<string, object> _defaults = new Dictionary<string, object>();
        private static Dictionary<string, object> _fetched;
        private static Dictionary<string, object> _active = new Dictionary<string, object>();

        public static ConfigInfo Info { get; private set; } = new ConfigInfo { LastFetchStatus = LastFetchStatus.Pending };

        public static IEnumerable<string> Keys
        {
            get
            {
                HashSet<string> keys = new HashSet<string>(_active.Keys);
                keys.UnionWith(_defaults.Keys);
                return keys;
            }
        }

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            _defaults = new Dictionary<string, object>(defaults);
        }

        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            // cacheExpiration is ignored here, so a fetch is never throttled or served from cache;
            // Firebase honours it and can report Throttled.
            _fetched = new Dictionary<string, object>(_defaults);
            Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Success };
            return Task.CompletedTask;
        }

        /// <summary>
        /// Makes the last fetch the active values; false when nothing was fetched since the last call.
        /// </summary>
        public static bool ActivateFetched()
        {
            if (_fetched == null)
            {
                return false;
            }
            _active = _fetched;
            _fetched = null;
            return true;
        }

        public static ConfigValue GetValue(string key)
        {
            object value;
            if (_active.TryGetValue(key, out value) || _defaults.TryGetValue(key, out value))
            {
                return new ConfigValue(value);
            }
            return new ConfigValue(null);
        }
    }
}
