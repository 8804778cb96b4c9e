/*
 * A generated GButton subclass for the Common BtnBuyCoin item. It adds no fields, so
 * ConstructFromXML only runs the base construction.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Shop button that buys a coin pack.
    /// </summary>
    public class UIBtnBuyCoin : GButton
    {
        public const string URL = "ui://2n4kzh09k3v9u4";

        public static UIBtnBuyCoin CreateInstance()
        {
            // This cast works only after CommonBinder has registered this URL.
            return (UIBtnBuyCoin)UIPackage.CreateObject("Common", "BtnBuyCoin");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
