/*
 * Typed GComponent for a Common item, adding only a factory and its URL.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Theme page of the shop.
    /// </summary>
    public class UIGameThemePurchaseFrame : GComponent
    {
        public const string URL = "ui://2n4kzh09k3v9u6";

        public static UIGameThemePurchaseFrame CreateInstance()
        {
            // Throws InvalidCastException if this URL is not bound to the class.
            return (UIGameThemePurchaseFrame)UIPackage.CreateObject("Common", "GameThemePurchaseFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
