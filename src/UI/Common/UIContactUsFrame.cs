/*
 * Typed wrapper for the Common package's ContactUsFrame component; ConstructFromXML caches its
 * theme controller, window frame and UIBtnContactUs button in fields.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIContactUsFrame : GComponent
    {
        public Controller ctrlTheme;
        public UIWindowBase frame;
        public UIBtnContactUs btnContactUs;

        public const string URL = "ui://2n4kzh09lgmxaz";

        /// <summary>
        /// Creates a new object per call; the cast throws if that object is not a UIContactUsFrame.
        /// </summary>
        public static UIContactUsFrame CreateInstance()
        {
            return (UIContactUsFrame)UIPackage.CreateObject("Common", "ContactUsFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            frame = (UIWindowBase)GetChild("frame");
            btnContactUs = (UIBtnContactUs)GetChild("btnContactUs");
        }
    }
}
