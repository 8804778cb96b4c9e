/*
 * A Common package button with a typed factory; its behaviour is all inherited from GButton.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Shop button that restores purchases.
    /// </summary>
    public class UIBtnRestore : GButton
    {
        public const string URL = "ui://2n4kzh09k3v9u5";

        public static UIBtnRestore CreateInstance()
        {
            // Fails with InvalidCastException when the item is not bound to this class.
            return (UIBtnRestore)UIPackage.CreateObject("Common", "BtnRestore");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
