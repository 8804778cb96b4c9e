/*
 * Typed wrapper for the Common package's LangueWindow component, exposing its UIWindowBase frame
 * and the lstLangue list found by name in ConstructFromXML.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UILangueWindow : GComponent
    {
        public UIWindowBase frame;
        public GList lstLangue;

        public const string URL = "ui://2n4kzh09x5kz5r";

        public static UILangueWindow CreateInstance()
        {
            return (UILangueWindow)UIPackage.CreateObject("Common", "LangueWindow");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            frame = (UIWindowBase)GetChild("frame");
            lstLangue = (GList)GetChild("lstLangue");
        }
    }
}
