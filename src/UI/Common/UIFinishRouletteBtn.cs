/*
 * Button subclass for the Common package's FinishRouletteBtn item that keeps its transition t0 in
 * a field once the base button setup has run.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIFinishRouletteBtn : GButton
    {
        public Transition t0;

        public const string URL = "ui://2n4kzh09oimqcl";

        public static UIFinishRouletteBtn CreateInstance()
        {
            return (UIFinishRouletteBtn)UIPackage.CreateObject("Common", "FinishRouletteBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            t0 = GetTransition("t0");
        }
    }
}
