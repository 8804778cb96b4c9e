using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Placeholder bar where the banner ad sits, at the bottom of the root.
    /// </summary>
    public class UIFakeBannerFrame : GComponent
    {
        /// <summary>
        /// Must match the package item registered for this class.
        /// </summary>
        public const string URL = "ui://2n4kzh09k3v9u8";

        public static UIFakeBannerFrame CreateInstance()
        {
            return (UIFakeBannerFrame)UIPackage.CreateObject("Common", "FakeBannerFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
