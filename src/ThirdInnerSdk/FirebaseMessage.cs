/*
 * Subscribes once to the Firebase Messaging token and message events. It keeps the latest push
 * token in a property and logs the id of each message that arrives.
 */
using Firebase.Messaging;

namespace ThirdInnerSdk
{
    /// <summary>
    /// Firebase cloud messages: keeps the device's push token and logs what arrives.
    /// </summary>
    public class FirebaseMessage
    {
        private static readonly FirebaseMessage _inst = new FirebaseMessage();

        private bool _inited;

        public static FirebaseMessage inst
        {
            get { return _inst; }
        }

        /// <summary>
        /// Null until the first TokenReceived event, then replaced by each later one.
        /// </summary>
        public string token { get; private set; }

        public void Init()
        {
            // The flag stops a repeated Init from adding the handlers again, which would run each
            // handler twice for every event.
            if (_inited)
            {
                return;
            }
            _inited = true;
            FirebaseMessaging.TokenReceived += OnTokenReceived;
            FirebaseMessaging.MessageReceived += OnMessageReceived;
        }

        private void OnTokenReceived(object sender, TokenReceivedEventArgs args)
        {
            token = args.Token;
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs args)
        {
            UnityEngine.Debug.Log("firebase message received: " + args.Message.MessageId);
        }
    }
}
