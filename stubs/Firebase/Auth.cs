// Stand-in for Firebase Authentication (Firebase.Auth): sign-in completes at once with a user made
// from a Guid; StateChanged and IdTokenChanged follow next frame through EngineLoop.Post.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Auth
{
    public enum AuthError
    {
        None, Failure, InvalidCredential, UserNotFound, UserDisabled, NetworkRequestFailed
    }

    public class Credential
    {
        internal string token;

        internal Credential()
        {
        }

        public string Provider { get; internal set; }
    }

    public static class FacebookAuthProvider
    {
        public static Credential GetCredential(string accessToken)
        {
            return new Credential { Provider = "facebook.com", token = accessToken };
        }
    }

    public static class GoogleAuthProvider
    {
        public static Credential GetCredential(string idToken, string accessToken)
        {
            // The access token is ignored here, so a credential made with only an access token
            // fails sign-in; Firebase Auth accepts either Google token.
            return new Credential { Provider = "google.com", token = idToken };
        }
    }

    public class FirebaseUser
    {
        private string _token;

        internal FirebaseUser(string providerId)
        {
            UserId = Guid.NewGuid().ToString("N");
            ProviderId = providerId;
            DisplayName = "User " + UserId.Substring(0, 8);
        }

        public string UserId { get; private set; }

        public string ProviderId { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Gives the user's token, made from the user id; forceRefresh makes a new one.
        /// </summary>
        public Task<string> TokenAsync(bool forceRefresh)
        {
            if (_token == null || forceRefresh)
            {
                _token = UserId + "." + Guid.NewGuid().ToString("N");
            }
            return Task.FromResult(_token);
        }
    }

    public class FirebaseAuth
    {
        private static readonly FirebaseAuth _defaultInstance = new FirebaseAuth();

        public event EventHandler StateChanged;
        public event EventHandler IdTokenChanged;

        private FirebaseAuth()
        {
        }

        public static FirebaseAuth DefaultInstance
        {
            get { return _defaultInstance; }
        }

        public FirebaseUser CurrentUser { get; private set; }

        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            if (credential == null || string.IsNullOrEmpty(credential.token))
            {
                return Task.FromException<FirebaseUser>(new FirebaseException((int)AuthError.InvalidCredential, "the credential has no token"));
            }
            return SignIn(new FirebaseUser(credential.Provider));
        }

        public Task<FirebaseUser> SignInAnonymouslyAsync()
        {
            return SignIn(new FirebaseUser("firebase"));
        }

        public void SignOut()
        {
            CurrentUser = null;
            EngineLoop.Post(() =>
            {
                StateChanged?.Invoke(this, EventArgs.Empty);
            });
        }

        private Task<FirebaseUser> SignIn(FirebaseUser user)
        {
            CurrentUser = user;
            EngineLoop.Post(() =>
            {
                StateChanged?.Invoke(this, EventArgs.Empty);
                IdTokenChanged?.Invoke(this, EventArgs.Empty);
            });
            // The task is already complete, so an awaiting caller resumes before the posted
            // StateChanged is raised; Firebase completes it only after the server answers.
            return Task.FromResult(user);
        }
    }
}
