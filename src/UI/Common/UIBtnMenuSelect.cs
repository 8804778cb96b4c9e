/*
 * Typed GButton for a Common item; it keeps the base behaviour and adds a factory.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Entry of the in-game menu.
    /// </summary>
    public class UIBtnMenuSelect : GButton
    {
        /// <summary>
        /// Key a binder maps to this class so CreateObject builds it.
        /// </summary>
        public const string URL = "ui://2n4kzh09k3v9u1";

        public static UIBtnMenuSelect CreateInstance()
        {
            return (UIBtnMenuSelect)UIPackage.CreateObject("Common", "BtnMenuSelect");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
