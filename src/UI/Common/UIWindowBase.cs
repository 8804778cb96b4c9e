/*
 * GComponent subclass for a Common item that holds no fields; its content is defined wholly by the
 * package.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Frame of a dialog window.
    /// </summary>
    public class UIWindowBase : GComponent
    {
        public const string URL = "ui://2n4kzh09k3v9tq";

        public static UIWindowBase CreateInstance()
        {
            // The cast is valid only once the URL is bound.
            return (UIWindowBase)UIPackage.CreateObject("Common", "WindowBase");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
