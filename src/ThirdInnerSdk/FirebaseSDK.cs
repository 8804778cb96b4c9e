/*
 * Wraps Firebase start-up, sign-in, analytics and remote config behind one singleton that reports
 * progress as ThirdEvent events. Init checks dependencies asynchronously. On success it sets up
 * auth, the database, analytics, remote config and messaging, then sets the flag that most public
 * methods check first; until then they return early or return defaults. Sign-in comes from a
 * Facebook token event, from Google Sign-In, or anonymously, and each path ends in FirebaseAuth.
 * FirebaseAuth's state and token callbacks keep the current user and a cached ID token. Logout
 * runs through SignOut and the TET_FIREBASE_LOGOUT event, which also signs out of Google.
 */
using System;
using System.Collections.Generic;
using ThirdSdk;

namespace ThirdInnerSdk
{
    public class FirebaseSDK
    {
        /// <summary>
        /// Runs once, from the _inst initializer, so both listeners exist before Init is called.
        /// They are removed again only in the finalizer.
        /// </summary>
        private FirebaseSDK()
        {
            ThirdEvent.inst.AddListener(THIRD_EVENT_TYPE.TET_FB_LOGIN_SUCCESS, OnFbLoginSuccessEvent);
            ThirdEvent.inst.AddListener(THIRD_EVENT_TYPE.TET_FIREBASE_LOGOUT, OnFirebaseLogoutEvent);
        }

        ~FirebaseSDK()
        {
            ThirdEvent.inst.RemoveListener(THIRD_EVENT_TYPE.TET_FB_LOGIN_SUCCESS, OnFbLoginSuccessEvent);
            ThirdEvent.inst.RemoveListener(THIRD_EVENT_TYPE.TET_FIREBASE_LOGOUT, OnFirebaseLogoutEvent);
        }

        /// <summary>
        /// The dependency check finishes in a ContinueWith continuation. On failure
        /// TET_FIREBASE_INIT_FAILURE is sent and the ready flag stays false. In both cases
        /// TET_FIREBASE_LOGIN_UPDATE follows, so listeners get a chance to read HasLoggedin either
        /// way.
        /// </summary>
        public void Init()
        {
            Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
                if (!task.IsFaulted && !task.IsCanceled && task.Result == Firebase.DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
                else
                {
                    ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_FIREBASE_INIT_FAILURE, null);
                    // Logs the exception when the task faulted or was canceled, and otherwise the
                    // DependencyStatus that was not Available.
                    UnityEngine.Debug.Log("Could not resolve all Firebase dependencies: " + (task.IsFaulted || task.IsCanceled ? (object)task.Exception : task.Result));
                }

                ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_FIREBASE_LOGIN_UPDATE, null);
            });
        }

        /// <summary>
        /// Order matters here. InitDatabase reads the URL given to SetDataBaseUrl, and
        /// RemoteConfig.Init replays any fetch requested earlier. The ready flag is set only after
        /// every sub-init returns, and TET_FIREBASE_INIT_COMPLETE is sent last.
        /// </summary>
        private void InitializeFirebase()
        {
            UnityEngine.Debug.Log("InitializeFirebase Ok");

            InitAuth();
            InitDatabase();
            InitAnalytics();
            InitRemoteConfig();
            InitFirebaseMessage();
            InitDynamicLinks();

            _firebaseInitComplete = true;

            ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_FIREBASE_INIT_COMPLETE, null);
        }

        public void OnActive()
        {

        }

        private static readonly FirebaseSDK _inst = new FirebaseSDK();

        public static FirebaseSDK inst
        {
            get
            {
                return _inst;
            }
        }

        private bool _firebaseInitComplete = false;

        /// <summary>
        /// Null until InitAuth runs. The user getters check it, so they can be called before Init
        /// without touching a null reference.
        /// </summary>
        private Firebase.Auth.FirebaseAuth _auth;

        /// <summary>
        /// Cached ID token. It stays empty until the first successful TokenAsync after a token
        /// change.
        /// </summary>
        private string _authIdToken = string.Empty;

        /// <summary>
        /// The last user seen by AuthStateChanged. It is compared with CurrentUser to detect a new
        /// sign-in.
        /// </summary>
        private Firebase.Auth.FirebaseUser _user = null;

        private void InitAuth()
        {
            // Subscribing to both events here means a sign-in through any login path updates _user
            // and _authIdToken.
            _auth = Firebase.Auth.FirebaseAuth.DefaultInstance;
            _auth.StateChanged += AuthStateChanged;
            _auth.IdTokenChanged += AuthIdTokenChanged;
        }

        // Track state changes of the auth object.
        void AuthStateChanged(object sender, System.EventArgs eventArgs)
        {
            Firebase.Auth.FirebaseAuth senderAuth = sender as Firebase.Auth.FirebaseAuth;

            // With no current user, only LOGIN_UPDATE is sent and _user is left as it was.
            if (senderAuth.CurrentUser == null)
            {
                ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_FIREBASE_LOGIN_UPDATE, null);
            }
            else if (senderAuth == _auth && senderAuth.CurrentUser != _user)
            {
                // In this branch CurrentUser is non-null and differs from _user, so the branch
                // acts as a new sign-in: _user is replaced, analytics receives the user id and
                // provider, and LOGIN_UPDATE is sent.
                bool signedIn = _user != senderAuth.CurrentUser && senderAuth.CurrentUser != null;
                if (!signedIn && _user != null)
                {
                    UnityEngine.Debug.Log("Signed out " + _user.UserId);
                }
                _user = senderAuth.CurrentUser;
                if (signedIn)
                {
                    UnityEngine.Debug.Log("Signed in " + _user.UserId);
                    OnAuthSignedIn(_user.UserId, _user.ProviderId);
                    ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_FIREBASE_LOGIN_UPDATE, null);
                }
            }
        }

        // Track ID token changes.
        void AuthIdTokenChanged(object sender, System.EventArgs eventArgs)
        {
            Firebase.Auth.FirebaseAuth senderAuth = sender as Firebase.Auth.FirebaseAuth;
            // Ignores events from other auth instances and the signed-out state.
            if (senderAuth != _auth || senderAuth.CurrentUser == null)
            {
                return;
            }
            // false asks for the cached token unless it has expired. A failed or canceled request
            // leaves the previous token in place.
            senderAuth.CurrentUser.TokenAsync(false).ContinueWith(
              task => {
                  if (task.IsFaulted || task.IsCanceled)
                  {
                      UnityEngine.Debug.Log("TokenAsync failed: " + task.Exception);
                      return;
                  }
                  _authIdToken = task.Result;
              });
        }

        /// <summary>
        /// Called only from AuthStateChanged, when a new user becomes current.
        /// </summary>
        private void OnAuthSignedIn(string userId, string providerId)
        {
            Firebase.Analytics.FirebaseAnalytics.SetUserId(userId);
            Firebase.Analytics.FirebaseAnalytics.SetUserProperty(Firebase.Analytics.FirebaseAnalytics.UserPropertySignUpMethod, providerId);
        }

#region 领域服务器
        private string _dataBaseUrl = string.Empty;

        private string _dataBaseRootName = string.Empty;

        /// <summary>
        /// Must be called before Init's continuation reaches InitDatabase. An empty URL makes that
        /// step skip the database.
        /// </summary>
        public void SetDataBaseUrl(string dataUrl, string rootName)
        {
            _dataBaseUrl = dataUrl;
            _dataBaseRootName = rootName;
        }

        private void InitDatabase()
        {
            if(_dataBaseUrl.Length == 0)
                return;

            Database.inst.Init(_dataBaseUrl, _dataBaseRootName);
        }
#endregion

        private void InitAnalytics()
        {
            Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        }

        private void InitRemoteConfig()
        {
            RemoteConfig.inst.Init();
        }

        private void InitFirebaseMessage()
        {
            FirebaseMessage.inst.Init();
        }

        /// <summary>
        /// Returns false before InitAuth has run, and false while no user is signed in.
        /// </summary>
        public bool HasLoggedin()
        {
            if (_auth == null) return false;
            return (_auth.CurrentUser != null);
        }

        /// <summary>
        /// This getter and GetUserId return an empty string before InitAuth or while signed out.
        /// </summary>
        public string GetDisplayName()
        {
            if (_auth == null) return string.Empty;
            if (_auth.CurrentUser == null) return string.Empty;
            return _auth.CurrentUser.DisplayName;
        }

        public string GetUserId()
        {
            if (_auth == null) return string.Empty;
            if (_auth.CurrentUser == null) return string.Empty;
            return _auth.CurrentUser.UserId;
        }

        /// <summary>
        /// Returns the cached value without contacting Firebase. It stays empty until a token
        /// change has been handled.
        /// </summary>
        public string GetUserToken()
        {
            return _authIdToken;
        }

#region login modes
        /// <summary>
        /// The payload is the Facebook access token as a string. A token that arrives before
        /// initialisation completes is dropped, not queued.
        /// </summary>
        private void OnFbLoginSuccessEvent(object obj)
        {
            if (!_firebaseInitComplete)
                return;

            string token = (string)obj;
            Firebase.Auth.Credential credential = GetFbCredential(token);
            _auth.SignInWithCredentialAsync(credential).ContinueWith(HandleFirebaseSigninResult);
        }

        private Firebase.Auth.Credential GetFbCredential(string tokenString)
        {
            return Firebase.Auth.FacebookAuthProvider.GetCredential(tokenString);
        }

        /// <summary>
        /// Shared by the Facebook and Google paths. On success LogTaskCompletion sends
        /// LOGIN_SUCCESS, and LOGIN_UPDATE follows in every outcome.
        /// </summary>
        private void HandleFirebaseSigninResult(System.Threading.Tasks.Task<Firebase.Auth.FirebaseUser> authTask)
        {
            LogTaskCompletion(authTask, "Sign-in");
            ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_FIREBASE_LOGIN_UPDATE, null);
        }

        /// <summary>
        /// Returns true only for a task that completed without fault or cancellation. On a fault,
        /// each flattened inner exception is logged, prefixed with its AuthError name when it is a
        /// FirebaseException.
        /// </summary>
        private bool LogTaskCompletion(System.Threading.Tasks.Task task, string operation)
        {
            bool complete = false;
            if (task.IsCanceled)
            {
                UnityEngine.Debug.Log(operation + " canceled.");
            }
            else if (task.IsFaulted)
            {
                UnityEngine.Debug.Log(operation + " encounted an error.");
                foreach (System.Exception exception in task.Exception.Flatten().InnerExceptions)
                {
                    string authErrorCode = "";
                    Firebase.FirebaseException firebaseEx = exception as Firebase.FirebaseException;
                    if (firebaseEx != null)
                    {
                        authErrorCode = String.Format("AuthError.{0}: ",
                          ((Firebase.Auth.AuthError)firebaseEx.ErrorCode).ToString());
                    }
                    UnityEngine.Debug.Log(authErrorCode + exception.ToString());
                }
            }
            else if (task.IsCompleted)
            {
                UnityEngine.Debug.Log(operation + " completed");
                complete = true;

                ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_FIREBASE_LOGIN_SUCCESS, null);
            }

            return complete;
        }
        #region Google
        /// <summary>
        /// The configuration is created only on the first call, so a different webClientId passed
        /// later has no effect. A cancel only logs. A fault also sends TET_GOOGLE_LOGIN_FAILURE. A
        /// success exchanges the Google ID token for a Firebase credential and signs in through
        /// HandleFirebaseSigninResult.
        /// </summary>
        public void LoginWithGoogle(string webClientId)
        {
            if (!_firebaseInitComplete)
                return;

            if (Google.GoogleSignIn.Configuration == null)
            {
                Google.GoogleSignIn.Configuration = new Google.GoogleSignInConfiguration
                {
                    RequestIdToken = true,
                    RequestEmail = true,
                    WebClientId = webClientId
                };
            }

            Google.GoogleSignIn signIn = Google.GoogleSignIn.DefaultInstance;
            System.Threading.Tasks.Task<Google.GoogleSignInUser> signInTask = signIn.SignIn();

            System.Threading.Tasks.TaskCompletionSource<Firebase.Auth.FirebaseUser> signInCompleted = new System.Threading.Tasks.TaskCompletionSource<Firebase.Auth.FirebaseUser>();

            signInTask.ContinueWith(task => {
                if (task.IsCanceled)
                {
                    UnityEngine.Debug.Log("google login cancel");
                    signInCompleted.SetCanceled();
                }
                else if (task.IsFaulted)
                {
                    UnityEngine.Debug.Log("google login fault:" + task.Exception.Message);
                    foreach(var e in task.Exception.InnerExceptions)
                    {
                        UnityEngine.Debug.Log("exception:" + e.Message);
                    }
                    
                    signInCompleted.SetException(task.Exception);
                    ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_GOOGLE_LOGIN_FAILURE, null);
                }
                else
                {
                    UnityEngine.Debug.Log("google login success");
                    Firebase.Auth.Credential credential =
                        Firebase.Auth.GoogleAuthProvider.GetCredential(task.Result.IdToken, null);
                    _auth.SignInWithCredentialAsync(credential).ContinueWith(HandleFirebaseSigninResult);
                }

            });
        }

        #endregion
        #region anonymous
        /// <summary>
        /// Ignored before initialisation. On success only TET_FIREBASE_LOGIN_SUCCESS is sent from
        /// here, and a cancel or fault just logs.
        /// </summary>
        public void LoginAnonymous()
        {
            if (!_firebaseInitComplete)
                return;

            _auth.SignInAnonymouslyAsync().ContinueWith(task =>
            {
                if (task.IsCanceled)
                {
                    UnityEngine.Debug.Log("SignInAnonymouslyAsync was canceled.");
                    return;
                }

                if (task.IsFaulted)
                {
                    UnityEngine.Debug.Log("SignInAnonymouslyAsync encountered an error: " + task.Exception);
                    return;
                }

                ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_FIREBASE_LOGIN_SUCCESS, null);

            });
        }
        #endregion
#endregion

        /// <summary>
        /// Signs out of Google only when a Google Sign-In configuration exists, which
        /// LoginWithGoogle creates.
        /// </summary>
        private void OnFirebaseLogoutEvent(object obj)
        {
            if (Google.GoogleSignIn.Configuration != null)
            {
                Google.GoogleSignIn signIn = Google.GoogleSignIn.DefaultInstance;
                signIn.SignOut();
            }
        }

        /// <summary>
        /// Does nothing without a current user. With force, TET_FIREBASE_LOGOUT is also sent; this
        /// class receives it in OnFirebaseLogoutEvent and signs out of Google. Without force, only
        /// Firebase is signed out.
        /// </summary>
        public void SignOut(bool force)
        {
            if (_auth == null)
                return;

            if (_auth.CurrentUser == null)
                return;

            _auth.SignOut();
            if(force)
            {
                ThirdEvent.inst.SendEvent(THIRD_EVENT_TYPE.TET_FIREBASE_LOGOUT, null);
            }
        }

        public void SaveUserData(IDictionary<string, object> upData, bool deleteBeforeSave = false)
        {
            if (!_firebaseInitComplete)
                return;
        }

        public void GetUserData()
        {
            if (!_firebaseInitComplete)
                return;
        }

#region RemoteConfig
        /// <summary>
        /// The setters and FetchRemoteConfig are not gated on initialisation. RemoteConfig stores
        /// the defaults itself and defers the fetch until its own Init.
        /// </summary>
        public void SetRemoteConfig(Dictionary<string, object> dictCfg)
        {
            RemoteConfig.inst.SetRemoteConfig(dictCfg);
        }

        public void AddRemoteConfig(string key, object value)
        {
            RemoteConfig.inst.AddRemoteConfig(key, value);
        }

        public void FetchRemoteConfig()
        {
            RemoteConfig.inst.FetchRemoteConfig();
        }

        /// <summary>
        /// Before initialisation this returns false and GetRemoteConfigValue returns default(T).
        /// Callers therefore cannot tell a missing key from an uninitialised Firebase.
        /// </summary>
        public bool HasRemoteConfig(string key)
        {
            if (!_firebaseInitComplete)
                return false;

            return RemoteConfig.inst.HasRemoteConfig(key);
        }

        public T GetRemoteConfigValue<T>(string key)
        {
            if (!_firebaseInitComplete)
                return default(T);

            return RemoteConfig.inst.GetRemoteConfigValue<T>(key);
        }
#endregion

#region FirebaseAnalytics 
        public void SetUserProperty(string name, string property)
        {
            if (!_firebaseInitComplete)
                return;

            Firebase.Analytics.FirebaseAnalytics.SetUserProperty(name, property);
        }

        /// <summary>
        /// Values are converted by runtime type: int widens to long, float to double, and strings
        /// pass through. Any other type is logged and left out, and the event is still sent with
        /// the rest. A null dictionary logs the event with no parameters.
        /// </summary>
        public void SendAnalyticsEvent(string eventName, IDictionary<string, object> dicParam)
        {
            if (!_firebaseInitComplete)
                return;

            // An InitializationException is swallowed without a log. Every other exception is
            // logged and not rethrown.
            try
            {
                if (dicParam != null)
                {
                    var paramList = new System.Collections.Generic.List<Firebase.Analytics.Parameter>();
                    foreach (var kv in dicParam)
                    {
                        if (kv.Value is long)
                        {
                            paramList.Add(new Firebase.Analytics.Parameter(kv.Key, (long)kv.Value));
                        }
                        else if (kv.Value is int)
                        {
                            paramList.Add(new Firebase.Analytics.Parameter(kv.Key, (long)((int)kv.Value)));
                        }
                        else if (kv.Value is double)
                        {
                            paramList.Add(new Firebase.Analytics.Parameter(kv.Key, (double)kv.Value));
                        }
                        else if (kv.Value is float)
                        {
                            paramList.Add(new Firebase.Analytics.Parameter(kv.Key, (double)((float)kv.Value)));
                        }
                        else if (kv.Value is string)
                        {
                            paramList.Add(new Firebase.Analytics.Parameter(kv.Key, (string)kv.Value));
                        }
                        else
                        {
                            UnityEngine.Debug.Log("error analytics type");
                        }
                    }
                    Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName, paramList.ToArray());
                }
                else
                {
                    Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName);
                }
            }
            catch (Firebase.InitializationException)
            { }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e);
            }
        }

        /// <summary>
        /// Ignored before initialisation, like the other analytics calls.
        /// </summary>
        public void SetAnalyticsCurrentScreen(string screenName, string screenClass)
        {
            if (!_firebaseInitComplete)
                return;

            Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen(screenName, screenClass);
        }

#endregion

        /// <summary>
        /// Becomes true only at the end of InitializeFirebase and is never reset in this class.
        /// </summary>
        public bool IsFirebaseAvaliable()
        {
            return _firebaseInitComplete;
        }

        private void InitDynamicLinks()
        {
        }

        private void OnDynamicLink(object sender, EventArgs args)
        {
        }
    }
}
