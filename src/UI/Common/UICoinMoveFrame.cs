/*
 * Typed wrapper for the Common package's CoinMoveFrame component, holding eleven UICoinIconFrame
 * children and two transitions. ConstructFromXML finds the first three icons by name and the other
 * eight by child position, so those eight fields depend on the order of children in the component
 * rather than on their names.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UICoinMoveFrame : GComponent
    {
        public UICoinIconFrame icon1;
        public UICoinIconFrame icon2;
        public UICoinIconFrame icon3;
        public UICoinIconFrame icon1_2;
        public UICoinIconFrame icon1_3;
        public UICoinIconFrame icon1_4;
        public UICoinIconFrame icon1_5;
        public UICoinIconFrame icon1_6;
        public UICoinIconFrame icon1_7;
        public UICoinIconFrame icon1_8;
        public UICoinIconFrame icon1_9;
        public Transition coin_anim_2;
        public Transition coin_anim;

        public const string URL = "ui://2n4kzh09olx446";

        public static UICoinMoveFrame CreateInstance()
        {
            return (UICoinMoveFrame)UIPackage.CreateObject("Common", "CoinMoveFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // The children looked up here, by name or, for the repeated icon1, by place, must be of
            // type UICoinIconFrame, or the cast throws.
            icon1 = (UICoinIconFrame)GetChild("icon1");
            icon2 = (UICoinIconFrame)GetChild("icon2");
            icon3 = (UICoinIconFrame)GetChild("icon3");
            // Positions 3 to 10 follow the three named icons; GetChildAt throws when the component
            // has 10 or fewer children, and reordering the children changes which icon each field
            // holds.
            icon1_2 = (UICoinIconFrame)GetChildAt(3);
            icon1_3 = (UICoinIconFrame)GetChildAt(4);
            icon1_4 = (UICoinIconFrame)GetChildAt(5);
            icon1_5 = (UICoinIconFrame)GetChildAt(6);
            icon1_6 = (UICoinIconFrame)GetChildAt(7);
            icon1_7 = (UICoinIconFrame)GetChildAt(8);
            icon1_8 = (UICoinIconFrame)GetChildAt(9);
            icon1_9 = (UICoinIconFrame)GetChildAt(10);
            // GetTransition returns null for an unknown name, so a renamed transition leaves its
            // field null.
            coin_anim_2 = GetTransition("coin_anim_2");
            coin_anim = GetTransition("coin_anim");
        }
    }
}
