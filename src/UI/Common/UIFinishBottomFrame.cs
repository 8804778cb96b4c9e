/*
 * Typed wrapper for the Common package's FinishBottomFrame component: ConstructFromXML stores its
 * state controller, three differently typed buttons and the tFadeIn transition. Each button field
 * is cast to its own class, so the package's children must match those classes.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIFinishBottomFrame : GComponent
    {
        public Controller ctrlState;
        public UIFinishBtn2 btnNextStage;
        public UIFinishVideoBtn btnWatchVideo;
        public UIFinishRouletteBtn btnRoulette;
        public Transition tFadeIn;

        public const string URL = "ui://2n4kzh09dys71h";

        public static UIFinishBottomFrame CreateInstance()
        {
            return (UIFinishBottomFrame)UIPackage.CreateObject("Common", "FinishBottomFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            // A child of the wrong class throws here; a missing name gives null.
            btnNextStage = (UIFinishBtn2)GetChild("btnNextStage");
            btnWatchVideo = (UIFinishVideoBtn)GetChild("btnWatchVideo");
            btnRoulette = (UIFinishRouletteBtn)GetChild("btnRoulette");
            tFadeIn = GetTransition("tFadeIn");
        }
    }
}
