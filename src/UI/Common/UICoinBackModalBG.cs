/*
 * Wraps the Common package's CoinBackModalBG component in a typed class: CreateInstance creates it
 * by package and item name, and ConstructFromXML stores its theme controller and its named
 * children, such as the back button, coin display and title text, in public fields.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UICoinBackModalBG : GComponent
    {
        public Controller ctrlTheme;
        public GGraph imgBangs;
        public UICommonTitleBgImg imgTitleBg;
        public GButton btnBack;
        public UICoinCom frmCoin;
        public GTextField txtTitle;

        public const string URL = "ui://2n4kzh09x5kz65";

        public static UICoinBackModalBG CreateInstance()
        {
            return (UICoinBackModalBG)UIPackage.CreateObject("Common", "CoinBackModalBG");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // Children exist only after the base call builds them, so the lookups below must
            // follow it.
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            imgBangs = (GGraph)GetChild("imgBangs");
            imgTitleBg = (UICommonTitleBgImg)GetChild("imgTitleBg");
            btnBack = (GButton)GetChild("btnBack");
            frmCoin = (UICoinCom)GetChild("frmCoin");
            txtTitle = (GTextField)GetChild("txtTitle");
        }
    }
}
