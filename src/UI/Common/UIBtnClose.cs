/*
 * A generated GButton subclass for the Common BtnClose item, which has no named children.
 * CommonBinder maps its URL so the item is created as this type.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Close button.
    /// </summary>
    public class UIBtnClose : GButton
    {
        public const string URL = "ui://2n4kzh09k3v9u0";

        public static UIBtnClose CreateInstance()
        {
            return (UIBtnClose)UIPackage.CreateObject("Common", "BtnClose");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
