/*
 * Typed wrapper for the Common package's CoinComBgImg2 component, with the same two fields as
 * UICoinComBgImg1 but its own package item.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UICoinComBgImg2 : GComponent
    {
        public Controller ctrlTheme;
        public GLoader imgBg;

        /// <summary>
        /// Differs from UICoinComBgImg1's URL, so the two classes point at separate items.
        /// </summary>
        public const string URL = "ui://2n4kzh09ulmde0";

        public static UICoinComBgImg2 CreateInstance()
        {
            return (UICoinComBgImg2)UIPackage.CreateObject("Common", "CoinComBgImg2");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            imgBg = (GLoader)GetChild("imgBg");
        }
    }
}
