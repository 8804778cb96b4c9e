/*
 * Typed wrapper for the Common package's FinishRoulettelight component, exposing its single
 * transition t0, which is null if the component has no transition by that name.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIFinishRoulettelight : GComponent
    {
        public Transition t0;

        public const string URL = "ui://2n4kzh09i5a4cs";

        public static UIFinishRoulettelight CreateInstance()
        {
            return (UIFinishRoulettelight)UIPackage.CreateObject("Common", "FinishRoulettelight");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            t0 = GetTransition("t0");
        }
    }
}
