// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): each new TokenReceived handler gets
// the process's generated token next frame; tests deliver messages with Receive.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Messaging
{
    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; internal set; }
    }

    public class FirebaseMessage
    {
        public IDictionary<string, string> Data { get; internal set; }

        public string MessageId { get; internal set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; internal set; }
    }

    public static class FirebaseMessaging
    {
        private static readonly string _token = Guid.NewGuid().ToString("N");
        private static EventHandler<TokenReceivedEventArgs> _tokenReceived;

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Adding a handler posts the token to it for the next frame, unless it is removed before.
        /// </summary>
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                _tokenReceived += value;
                EngineLoop.Post(() =>
                {
                    if (_tokenReceived != null && Array.IndexOf(_tokenReceived.GetInvocationList(), value) >= 0)
                    {
                        value(null, new TokenReceivedEventArgs { Token = _token });
                    }
                });
            }
            remove
            {
                _tokenReceived -= value;
            }
        }

        /// <summary>
        /// Stand-in control: raises MessageReceived with the given data next frame.
        /// </summary>
        public static void Receive(IDictionary<string, string> data)
        {
            FirebaseMessage message = new FirebaseMessage
            {
                Data = new Dictionary<string, string>(data),
                MessageId = Guid.NewGuid().ToString("N")
            };
            EngineLoop.Post(() =>
            {
                MessageReceived?.Invoke(null, new MessageReceivedEventArgs { Message = message });
            });
        }
    }
}
