using Ad;
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Place of a native ad: Init shows the scene's native ad over it, or lays a custom-UI ad out
    /// through FBNativeAd.
    /// </summary>
    public class UIAdaptiveAdFrame : GComponent
    {
        public const string SCENE = "scn_native_settle";
        public const string FB_NATIVE_PREFAB = "Prefabs/Ad/FBNativeAd";

        private INativeWrapper _nativeWrapper;
        private GameObject _goFBNativeAd;

        /// <summary>
        /// Must match the package item registered for this class.
        /// </summary>
        public const string URL = "ui://2n4kzh09k3v9u9";

        public static UIAdaptiveAdFrame CreateInstance()
        {
            return (UIAdaptiveAdFrame)UIPackage.CreateObject("Common", "AdaptiveAdFrame");
        }

        /// <summary>
        /// Takes the scene's loaded native ad and shows it at this frame's place and size in dp; with
        /// none loaded, asks for one.
        /// </summary>
        public void Init()
        {
            INativeWrapper wrapper = ADTrader.inst.PopNative(SCENE);
            if (wrapper == null)
            {
                ADTrader.inst.Load(SCENE);
                return;
            }
            if (wrapper.UseCustomUI())
            {
                // FBNativeAd owns the wrapper from here and disposes it with its object.
                AssetManager.LoadPrefab(FB_NATIVE_PREFAB, (GameObject prefab, string path) =>
                {
                    _goFBNativeAd = Object.Instantiate(prefab);
                    _goFBNativeAd.SetActive(true);
                    _goFBNativeAd.GetComponent<FBNativeAd>().Show(wrapper);
                });
                return;
            }
            _nativeWrapper = wrapper;
            float x = 0;
            float y = 0;
            for (GObject obj = this; obj != null; obj = obj.parent)
            {
                x += obj.x;
                y += obj.y;
            }
            Vector2Int pos = UnitCvtUtil.Size2DP(UnitCvtUtil.FairyGUISize2ActualPix(new Vector2(x, y)));
            Vector2Int size = UnitCvtUtil.Size2DP(UnitCvtUtil.FairyGUISize2ActualPix(new Vector2(width, height)));
            wrapper.Show(pos.x, pos.y, size.x, size.y, NATIVE_STYLE.LARGE);
        }

        public override void Dispose()
        {
            if (_nativeWrapper != null)
            {
                _nativeWrapper.Dispose();
                _nativeWrapper = null;
            }
            if (_goFBNativeAd != null)
            {
                Object.Destroy(_goFBNativeAd);
                _goFBNativeAd = null;
            }
            base.Dispose();
        }
    }
}
