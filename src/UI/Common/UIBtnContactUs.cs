/*
 * Typed GButton for one Common item: a factory and its URL, nothing more.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Button that hands a mail to support.
    /// </summary>
    public class UIBtnContactUs : GButton
    {
        public const string URL = "ui://2n4kzh09k3v9tu";

        public static UIBtnContactUs CreateInstance()
        {
            // Throws on the cast unless this URL is registered to the class.
            return (UIBtnContactUs)UIPackage.CreateObject("Common", "BtnContactUs");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
