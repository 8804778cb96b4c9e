/*
 * Typed wrapper for the Common package's FinishContentFrame component. ConstructFromXML stores its
 * theme controller, the imgBangs graph, an ad frame, a UIFinishBottomFrame, home and replay
 * buttons, a level frame and two transitions, so code built on it reaches the bottom frame's
 * buttons through frmBottom.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIFinishContentFrame : GComponent
    {
        public Controller ctrlTheme;
        public GGraph imgBangs;
        public UIAdaptiveAdFrame frmAd;
        public UIFinishBottomFrame frmBottom;
        public GButton btnHome;
        public GButton btnReplay;
        public UIFinishLevelFrame frmLevel;
        public Transition bottomFade1;
        public Transition bottomFadeout;

        public const string URL = "ui://2n4kzh09dys71g";

        public static UIFinishContentFrame CreateInstance()
        {
            return (UIFinishContentFrame)UIPackage.CreateObject("Common", "FinishContentFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            imgBangs = (GGraph)GetChild("imgBangs");
            frmAd = (UIAdaptiveAdFrame)GetChild("frmAd");
            // GetChild searches only direct children by name, so frmBottom must sit directly
            // inside this component.
            frmBottom = (UIFinishBottomFrame)GetChild("frmBottom");
            btnHome = (GButton)GetChild("btnHome");
            btnReplay = (GButton)GetChild("btnReplay");
            frmLevel = (UIFinishLevelFrame)GetChild("frmLevel");
            bottomFade1 = GetTransition("bottomFade1");
            bottomFadeout = GetTransition("bottomFadeout");
        }
    }
}
