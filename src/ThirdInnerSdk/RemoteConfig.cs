/*
 * Holds remote config defaults and runs the Firebase fetch once a fetch has been requested and
 * Firebase is ready, in whichever order those two happen. FetchRemoteConfig records the request,
 * and Init, called when Firebase has initialised, replays it. A successful fetch is activated and
 * announced with TET_REMOTE_CONFIG_SUCCESS; failures and pending states are only logged. Reads go
 * straight to the Firebase remote config values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ThirdSdk;
using UnityEngine;

namespace ThirdInnerSdk
{
    public class RemoteConfig
    {
        public RemoteConfig()
        {
        }

        private static readonly RemoteConfig _inst = new RemoteConfig();
        public static RemoteConfig inst
        {
            get { return _inst; }
        }
        
        private bool _hasFirebaseInit = false;
        private bool _hasFetch = false;
        
        /// <summary>
        /// Replays a fetch requested before Firebase was ready. If none was requested, nothing is
        /// fetched here.
        /// </summary>
        public void Init()
        {
            _hasFirebaseInit = true;
            if(_hasFetch)
            {
                FetchRemoteConfig();
            }
        }

        Dictionary<string, object> _dictDef = new Dictionary<string, object>();

        /// <summary>
        /// Dictionary.Add throws on a key that is already present, including keys from a dictionary
        /// passed to SetRemoteConfig.
        /// </summary>
        public void AddRemoteConfig(string key, object value)
        {
            _dictDef.Add(key, value);
        }

        /// <summary>
        /// Keeps the caller's dictionary itself, so later AddRemoteConfig calls add to that same
        /// object.
        /// </summary>
        public void SetRemoteConfig(Dictionary<string, object> dictCfg)
        {
            _dictDef = dictCfg;
        }

        /// <summary>
        /// Defaults are applied at fetch time, so keys added afterwards take effect only on the
        /// next fetch. The 15-minute value is the cache expiration, so a fetch within that window
        /// of the last one can be served from the cache.
        /// </summary>
        public void FetchRemoteConfig()
        {
            _hasFetch = true;

            if (!_hasFirebaseInit)
                return;

            Firebase.RemoteConfig.FirebaseRemoteConfig.SetDefaults(_dictDef);

            System.Threading.Tasks.Task fetchTask = Firebase.RemoteConfig.FirebaseRemoteConfig.FetchAsync(TimeSpan.FromMinutes(15));
            fetchTask.ContinueWith(FetchCfgComplete);
        }

        /// <summary>
        /// Status is read from FirebaseRemoteConfig.Info rather than from the task argument. Only
        /// Success activates the fetched values and sends an event.
        /// </summary>
        void FetchCfgComplete(System.Threading.Tasks.Task fetchTask)
        {
            Firebase.RemoteConfig.ConfigInfo info = Firebase.RemoteConfig.FirebaseRemoteConfig.Info;
            switch (info.LastFetchStatus)
            {
                case Firebase.RemoteConfig.LastFetchStatus.Success:
                    UnityEngine.Debug.LogWarning("Remote data loaded and ready");
                    Firebase.RemoteConfig.FirebaseRemoteConfig.ActivateFetched();

                    ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_REMOTE_CONFIG_SUCCESS, null);
                    break;
                case Firebase.RemoteConfig.LastFetchStatus.Failure:
                    switch (info.LastFetchFailureReason)
                    {
                        case Firebase.RemoteConfig.FetchFailureReason.Error:
                            UnityEngine.Debug.LogWarning("Fetch failed for unknown reason");
                            break;
                        case Firebase.RemoteConfig.FetchFailureReason.Throttled:
                            UnityEngine.Debug.LogWarning("Fetch throttled until " + info.ThrottledEndTime);
                            break;
                    }
                    break;
                case Firebase.RemoteConfig.LastFetchStatus.Pending:
                    UnityEngine.Debug.LogWarning("Latest Fetch call still pending.");
                    break;
            }
        }

        public bool HasRemoteConfig(string key)
        {
            return Firebase.RemoteConfig.FirebaseRemoteConfig.Keys.Contains(key);
        }

        /// <summary>
        /// Chooses the conversion by T. For example, a string T returns StringValue and a long T
        /// returns LongValue. For an int T with a stored 3.7, the code reads DoubleValue and
        /// Convert.ChangeType rounds it to 4. Any other T returns default(T).
        /// </summary>
        public T GetRemoteConfigValue<T>(string key)
        {
            Firebase.RemoteConfig.ConfigValue cv = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(key);
            if(cv.StringValue is T)
            {
                return (T)((object)cv.StringValue);
            }
            else if(default(long) is T)
            {
                return (T)((object)cv.LongValue);
            }
            else if(default(double) is T)
            {
                return (T)((object)cv.DoubleValue);
            }
            else if(default(bool) is T)
            {
                return (T)((object)cv.BooleanValue);
            }
            else if(cv.ByteArrayValue is T)
            {
                return (T)((object)cv.ByteArrayValue);
            }
            else if(default(T) is int || default(T) is float)
            {
                return (T)Convert.ChangeType(cv.DoubleValue, typeof(T));
            }
            return default(T);
        }
    }
}
