/*
 * Typed wrapper for the Common package's CommonGuideFrame component; ConstructFromXML stores its
 * ctrlType controller, the hand1 and hand2 images and the tClick and tClick1 transitions so
 * callers can reach them without name lookups.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UICommonGuideFrame : GComponent
    {
        public Controller ctrlType;
        public GImage hand1;
        public GImage hand2;
        public Transition tClick;
        public Transition tClick1;

        public const string URL = "ui://2n4kzh09dyz77p";

        public static UICommonGuideFrame CreateInstance()
        {
            return (UICommonGuideFrame)UIPackage.CreateObject("Common", "CommonGuideFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // These lookups run after the base call, which builds the children and controllers
            // they search.
            ctrlType = GetController("ctrlType");
            hand1 = (GImage)GetChild("hand1");
            hand2 = (GImage)GetChild("hand2");
            tClick = GetTransition("tClick");
            tClick1 = GetTransition("tClick1");
        }
    }
}
