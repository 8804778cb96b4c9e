/*
 * Typed wrapper of a Common package button; it holds no state and no logic of its own.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Shop button that plays a rewarded video.
    /// </summary>
    public class UIBtnVideo : GButton
    {
        /// <summary>
        /// Lookup key in UIObjectFactory for this class.
        /// </summary>
        public const string URL = "ui://2n4kzh09k3v9u2";

        public static UIBtnVideo CreateInstance()
        {
            return (UIBtnVideo)UIPackage.CreateObject("Common", "BtnVideo");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
