/*
 * Gives typed access to the Common package's CoinAchieveFrame component: CreateInstance builds it,
 * and ConstructFromXML then caches its theme controller, window frame, content text and receive
 * button in public fields.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UICoinAchieveFrame : GComponent
    {
        public Controller ctrlTheme;
        public UIWindowBase frame;
        public GTextField txtContent;
        public UIBtnCommon btnReceive;

        public const string URL = "ui://2n4kzh09a30z6z";

        /// <summary>
        /// Builds a new object per call; the cast throws if the created object is not a
        /// UICoinAchieveFrame.
        /// </summary>
        public static UICoinAchieveFrame CreateInstance()
        {
            return (UICoinAchieveFrame)UIPackage.CreateObject("Common", "CoinAchieveFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            frame = (UIWindowBase)GetChild("frame");
            txtContent = (GTextField)GetChild("txtContent");
            btnReceive = (UIBtnCommon)GetChild("btnReceive");
        }
    }
}
