// Stand-in for the Facebook Audience Network SDK (AudienceNetwork) native ad: a load answers next
// frame through EngineLoop.Post, filling texts made from the placement id and named sprites, or
// failing with the stand-in control loadError.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();

    public delegate void FBNativeAdBridgeErrorCallback(string error);

    public class NativeAd : IDisposable
    {
        /// <summary>
        /// Stand-in control: when not null, every load fails with this error.
        /// </summary>
        public static string loadError;

        public FBNativeAdBridgeCallback NativeAdDidLoad;
        public FBNativeAdBridgeErrorCallback NativeAdDidFailWithError;

        private readonly string _placementId;
        private bool _loaded;
        private bool _disposed;

        public NativeAd(string placementId)
        {
            _placementId = placementId;
        }

        public string Title { get; private set; }

        public string SocialContext { get; private set; }

        public string CallToAction { get; private set; }

        public Sprite CoverImage { get; private set; }

        public Sprite IconImage { get; private set; }

        public Sprite AdChoicesImage { get; private set; }

        public GameObject registeredGameObject { get; private set; }

        public Button[] registeredButtons { get; private set; }

        public Camera registeredCamera { get; private set; }

        public void LoadAd()
        {
            string error = loadError;
            EngineLoop.Post(() =>
            {
                if (_disposed)
                {
                    return;
                }
                if (error != null)
                {
                    NativeAdDidFailWithError?.Invoke(error);
                    return;
                }
                Title = "Title of " + _placementId;
                SocialContext = "Social context of " + _placementId;
                CallToAction = "Open " + _placementId;
                CoverImage = new Sprite { name = _placementId + " cover" };
                IconImage = new Sprite { name = _placementId + " icon" };
                AdChoicesImage = new Sprite { name = _placementId + " ad choices" };
                _loaded = true;
                NativeAdDidLoad?.Invoke();
            });
        }

        public bool IsValid()
        {
            return _loaded && !_disposed;
        }

        /// <summary>
        /// In this stub it only stores its arguments; the Audience Network SDK also uses them to
        /// track the ad's impression and to make the given buttons open the ad when clicked.
        /// </summary>
        public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons, Camera camera)
        {
            registeredGameObject = gameObject;
            registeredButtons = clickableButtons;
            registeredCamera = camera;
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }

    public class AdChoices : MonoBehaviour
    {
        public NativeAd nativeAd { get; private set; }

        public void SetNativeAd(NativeAd nativeAd)
        {
            this.nativeAd = nativeAd;
        }
    }

    public class NativeAdHandler : MonoBehaviour
    {
        public bool validating { get; private set; }

        public void startImpressionValidation()
        {
            validating = true;
        }
    }
}
