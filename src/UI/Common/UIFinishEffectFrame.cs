/*
 * Typed wrapper for the Common package's FinishEffectFrame component; ConstructFromXML collects
 * two controllers, a mask graph and mask image, the finishEffect1 loader and the tliuguang and
 * tliuguang2 transitions into fields.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIFinishEffectFrame : GComponent
    {
        public Controller ctrlMaskType;
        public Controller ctrlEffectImg;
        public GGraph gpMask;
        public GImage imgMask;
        public GLoader finishEffect1;
        public Transition tliuguang;
        public Transition tliuguang2;

        public const string URL = "ui://2n4kzh09cvvf9y";

        public static UIFinishEffectFrame CreateInstance()
        {
            return (UIFinishEffectFrame)UIPackage.CreateObject("Common", "FinishEffectFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Both controllers are looked up by name after the base call has created them; an
            // unknown name gives null rather than an error.
            ctrlMaskType = GetController("ctrlMaskType");
            ctrlEffectImg = GetController("ctrlEffectImg");
            gpMask = (GGraph)GetChild("gpMask");
            imgMask = (GImage)GetChild("imgMask");
            finishEffect1 = (GLoader)GetChild("finishEffect1");
            tliuguang = GetTransition("tliuguang");
            tliuguang2 = GetTransition("tliuguang2");
        }
    }
}
