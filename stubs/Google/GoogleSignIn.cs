// Stand-in for Google Sign-In (Google): sign-in completes at once with a user made from a Guid and
// the configured web client id, or fails when the configuration is missing.
using System;
using System.Threading.Tasks;

namespace Google
{
    public class GoogleSignInConfiguration
    {
        public bool RequestIdToken;
        public bool RequestEmail;
        public string WebClientId;
    }

    public class GoogleSignInUser
    {
        public string IdToken { get; internal set; }

        public string Email { get; internal set; }

        public string DisplayName { get; internal set; }

        public string UserId { get; internal set; }
    }

    public class GoogleSignIn
    {
        private static readonly GoogleSignIn _defaultInstance = new GoogleSignIn();

        private GoogleSignIn()
        {
        }

        public static GoogleSignInConfiguration Configuration { get; set; }

        public static GoogleSignIn DefaultInstance
        {
            get { return _defaultInstance; }
        }

        public GoogleSignInUser signedInUser { get; private set; }

        public Task<GoogleSignInUser> SignIn()
        {
            if (Configuration == null)
            {
                return Task.FromException<GoogleSignInUser>(new Exception("GoogleSignIn.Configuration is not set"));
            }
            if (string.IsNullOrEmpty(Configuration.WebClientId))
            {
                return Task.FromException<GoogleSignInUser>(new Exception("GoogleSignIn.Configuration has no WebClientId"));
            }
            string userId = Guid.NewGuid().ToString("N");
            // RequestIdToken is not checked here, so IdToken is always filled; the Google plugin
            // gives an id token only when one was requested.
            signedInUser = new GoogleSignInUser
            {
                UserId = userId,
                IdToken = Configuration.WebClientId + "." + userId,
                Email = Configuration.RequestEmail ? userId + "@users.invalid" : null,
                DisplayName = "Player " + userId.Substring(0, 8)
            };
            return Task.FromResult(signedInUser);
        }

        public void SignOut()
        {
            signedInUser = null;
        }
    }
}
