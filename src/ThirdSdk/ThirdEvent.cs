/*
 * Holds one EventCenter keyed by THIRD_EVENT_TYPE and passes listener registration and sends
 * straight through to it. SDK wrappers and game code therefore meet on one shared channel. Each
 * event carries a single untyped object. ThirdSDK sends a product id string with both purchase
 * events.
 */
using System;

namespace ThirdSdk
{
    /// <summary>
    /// The kinds of SDK-layer event; what the param holds depends on the sender.
    /// </summary>
    public enum THIRD_EVENT_TYPE
    {
        TET_IAP_PURCHASE,
        TET_IAP_PURCHASE_FAILED,
        TET_REMOTE_CONFIG_SUCCESS,
        TET_FB_LOGIN_SUCCESS,
        TET_FIREBASE_INIT_COMPLETE,
        TET_FIREBASE_INIT_FAILURE,
        TET_FIREBASE_LOGIN_UPDATE,
        TET_FIREBASE_LOGIN_SUCCESS,
        TET_FIREBASE_LOGOUT,
        TET_GOOGLE_LOGIN_FAILURE
    }

    /// <summary>
    /// Events of the SDK layer; SDK callbacks may send them from other threads.
    /// </summary>
    public class ThirdEvent
    {
        private static readonly ThirdEvent _inst = new ThirdEvent();

        private readonly EventCenter<THIRD_EVENT_TYPE> _center = new EventCenter<THIRD_EVENT_TYPE>();

        public static ThirdEvent inst
        {
            get { return _inst; }
        }

        public void AddListener(THIRD_EVENT_TYPE type, Action<object> listener)
        {
            _center.AddListener(type, listener);
        }

        public void RemoveListener(THIRD_EVENT_TYPE type, Action<object> listener)
        {
            _center.RemoveListener(type, listener);
        }

        /// <summary>
        /// Listeners receive param exactly as it is passed here, with no conversion.
        /// </summary>
        public void SendEvent(THIRD_EVENT_TYPE type, object param)
        {
            _center.Send(type, param);
        }
    }
}
