/*
 * Binds a native ad from an INativeWrapper to a prefab's text, image and button widgets. When
 * there is no ad, it shows a default image instead. Show disposes any wrapper it already holds
 * before taking the new one, so the component owns at most one wrapper at a time and releases it
 * again in OnDestroy. The ad's images arrive asynchronously, so UpdateImage copies whatever
 * sprites are ready at show time, and Update and OnGUI keep copying them afterwards. The click
 * state set through SetEnable is kept between ads and reapplied on every Show that has an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;

namespace Ad
{   
    public class FBNativeAd : MonoBehaviour
    {
		[Header("Text:")]
		public Text title;
		public Text socialContext;

		[Header("Images:")]
		public Image coverImage;
		public Image iconImage;
		public Image defaultImage;
		
		[Header("Buttons:")]
		public Text callToAction;
		public Button callToActionButton;
		public Button callToActionButtonBigOne;

		[Header("Ad Choices:")]
		[SerializeField]
		private AdChoices adChoices;

		/// <summary>
		/// Owned wrapper, disposed when it is replaced or the object is destroyed; _nativeAd is the
		/// same content cast to NativeAd, and is null when the wrapper holds another type.
		/// </summary>
		private INativeWrapper _nativeWrapper = null;
        private NativeAd _nativeAd = null;
		/// <summary>
		/// Remembered click state, so a SetEnable(false) made before an ad arrives still applies
		/// once Show binds it.
		/// </summary>
		private bool _clickable = true;

		private void OnDestroy()
		{
            // The cached cast is cleared along with the wrapper, so the per-frame Update and OnGUI
            // checks stop touching the released ad.
            if (_nativeWrapper != null)
			{
                _nativeAd = null;
                _nativeWrapper.Dispose();
			}
            _nativeWrapper = null;
		}

        public void Show(INativeWrapper unit)
		{
            // Replacing an ad disposes the previous wrapper, so a caller must not keep using a
            // wrapper it handed in earlier.
            if (_nativeWrapper != null)
			{
				_nativeAd = null;
				_nativeWrapper.Dispose();
			}
            _nativeWrapper = unit;
            // If Cvt2Native yields null, the placeholder branch runs even though the wrapper is
            // still stored and disposed later. GgoNativeAdWrapper does this, for example, because
            // its content is a NativeView.
            _nativeAd = unit != null ? unit.Cvt2Native<NativeAd>() : null;
            UnityEngine.Debug.Log("NativeAd nativeAd = FBNativeAdUnit.PopAvaiable(unit);");
            if (_nativeAd != null)
            {
                iconImage.preserveAspect = true;
                coverImage.preserveAspect = true;
                this.callToActionButton.gameObject.SetActive(true);
                this.callToActionButtonBigOne.gameObject.SetActive(true);
                this.iconImage.gameObject.SetActive(true);
                this.coverImage.gameObject.SetActive(true);
                this.adChoices.gameObject.SetActive(true);
                this.defaultImage.gameObject.SetActive(false);
                // Reapplies the stored state instead of forcing the buttons clickable.
                SetEnable(_clickable);
                UnityEngine.Debug.Log(this.gameObject.name);
                // Registers both call-to-action buttons for clicks. The next line expects a
                // NativeAdHandler component on this same GameObject.
                _nativeAd.RegisterGameObjectForImpression(this.gameObject, new Button[]{this.callToActionButton, this.callToActionButtonBigOne}, ADUtil.validCamera4NativeAd);
                this.gameObject.GetComponent<NativeAdHandler>().startImpressionValidation();
                Log("native ad loaded");
                this.title.gameObject.SetActive(true);
                this.title.text = _nativeAd.Title;
                this.socialContext.gameObject.SetActive(true);
                this.socialContext.text = _nativeAd.SocialContext;
                this.callToAction.text = _nativeAd.CallToAction;
            }
            else
            {
                // Hides every ad widget and blanks all texts, so copy from a previous ad does not
                // linger behind the default image.
                this.callToActionButton.gameObject.SetActive(false);
                this.callToActionButtonBigOne.gameObject.SetActive(false);
                this.coverImage.gameObject.SetActive(false);
                this.iconImage.gameObject.SetActive(false);
                this.adChoices.gameObject.SetActive(false);
                this.defaultImage.gameObject.SetActive(true);
                this.title.gameObject.SetActive(false);
                this.title.text = string.Empty;
                this.socialContext.gameObject.SetActive(false);
                this.socialContext.text = string.Empty;
                this.callToAction.text = string.Empty;
                Log("native ad not loaded");
            }

            // Runs in both branches; with no ad every check fails and the hidden sprites keep
            // their old values.
            UpdateImage();
		}

        public void NoAdd()
		{
            // Releases any held wrapper and shows the placeholder.
            Show(null);
		}
        
        public void SetEnable(bool value)
        {
            _clickable = value;
            // Each button is null-checked, so this can be called on a prefab with either button
            // unassigned.
            if (this.callToActionButton != null)
            {
                this.callToActionButton.enabled = value;
            }
            if (this.callToActionButtonBigOne != null)
            {
                this.callToActionButtonBigOne.enabled = value;   
            }
        }

        private void Update()
        {
			// Copies the cover every frame, so a cover downloaded after Show appears without
			// another call.
			if (_nativeAd != null && this._nativeAd.CoverImage != null)
			{
				this.coverImage.sprite = this._nativeAd.CoverImage;
			}
        }
        
        private void UpdateImage()
        {
			if (_nativeAd != null && this._nativeAd.CoverImage != null)
			{
				this.coverImage.sprite = this._nativeAd.CoverImage;
			}
			if (_nativeAd != null && this._nativeAd.IconImage != null)
			{
				this.iconImage.sprite = this._nativeAd.IconImage;
			}
			// The AdChoices widget is handed the whole ad, but only once its image exists.
			if (_nativeAd != null && this._nativeAd.AdChoicesImage != null)
			{
				this.adChoices.SetNativeAd(this._nativeAd);
			}
        }

        private void OnGUI()
		{
			// since the images are loaded async,
            // the Unity UI system does not know to update
            // the layout after they are loaded.
            // The simple workaround is to constantly update
            // them manually here.
			if (_nativeAd != null && this._nativeAd.CoverImage != null)
			{
				this.coverImage.sprite = this._nativeAd.CoverImage;
			}
			if (_nativeAd != null && this._nativeAd.IconImage != null)
			{
				this.iconImage.sprite = this._nativeAd.IconImage;
			}
			if (_nativeAd != null && this._nativeAd.AdChoicesImage != null)
			{
				this.adChoices.SetNativeAd(this._nativeAd);
			}
		}

        private void Log(string s)
        {
            Debug.Log("FBNativeAd log : " + s);
        }
    }
}
