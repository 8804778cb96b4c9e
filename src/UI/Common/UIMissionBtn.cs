/*
 * Button subclass for the Common package's MissionBtn item; ConstructFromXML stores its ctrlTheme
 * and ctrlScene controllers, the imgReward loader and the tReward transition.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIMissionBtn : GButton
    {
        public Controller ctrlTheme;
        public Controller ctrlScene;
        public GLoader imgReward;
        public Transition tReward;

        public const string URL = "ui://2n4kzh09p4yzbc";

        public static UIMissionBtn CreateInstance()
        {
            return (UIMissionBtn)UIPackage.CreateObject("Common", "MissionBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Both controllers exist only after the base call, so these lookups must stay below
            // it.
            ctrlTheme = GetController("ctrlTheme");
            ctrlScene = GetController("ctrlScene");
            imgReward = (GLoader)GetChild("imgReward");
            tReward = GetTransition("tReward");
        }
    }
}
