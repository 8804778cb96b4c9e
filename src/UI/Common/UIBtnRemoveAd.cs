/*
 * Plain GButton subclass for a Common package item, with no fields or handlers of its own.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Shop button that buys no-ads.
    /// </summary>
    public class UIBtnRemoveAd : GButton
    {
        public const string URL = "ui://2n4kzh09k3v9u3";

        public static UIBtnRemoveAd CreateInstance()
        {
            return (UIBtnRemoveAd)UIPackage.CreateObject("Common", "BtnRemoveAd");
        }

        /// <summary>
        /// Only calls the base, which builds children and controllers.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
