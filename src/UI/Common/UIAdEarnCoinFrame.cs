/*
 * A generated binding that stores the theme controller, content text and play button of the
 * AdEarnCoinFrame item in typed fields, once FairyGUI has built the item.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Offer of coins for a rewarded video.
    /// </summary>
    public class UIAdEarnCoinFrame : GComponent
    {
        public Controller ctrlTheme;
        public GTextField txtContent;
        public UIBtnCommon btnPlay;

        public const string URL = "ui://2n4kzh09k3v9tx";

        public static UIAdEarnCoinFrame CreateInstance()
        {
            return (UIAdEarnCoinFrame)UIPackage.CreateObject("Common", "AdEarnCoinFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            txtContent = (GTextField)GetChild("txtContent");
            // This direct cast throws unless CommonBinder has registered UIBtnCommon before this
            // frame is built.
            btnPlay = (UIBtnCommon)GetChild("btnPlay");
        }
    }
}
