/*
 * Typed wrapper for the Common package's PurchaseWindow component. ConstructFromXML stores its
 * ctrlPurchaseType controller, the imgBangs graph, a UIPurchaseContainer and a
 * UIGameThemePurchaseFrame, two UITitlePageBtn buttons and frmLobbyStateBtn, so the purchase
 * buttons are reached through frmPurchase.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIPurchaseWindow : GComponent
    {
        public Controller ctrlPurchaseType;
        public GGraph imgBangs;
        public UIPurchaseContainer frmPurchase;
        public UIGameThemePurchaseFrame frmGameTheme;
        public UITitlePageBtn btnGold;
        public UITitlePageBtn btnTheme;
        public GComponent frmLobbyStateBtn;

        public const string URL = "ui://2n4kzh09x5kz5u";

        public static UIPurchaseWindow CreateInstance()
        {
            return (UIPurchaseWindow)UIPackage.CreateObject("Common", "PurchaseWindow");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlPurchaseType = GetController("ctrlPurchaseType");
            imgBangs = (GGraph)GetChild("imgBangs");
            frmPurchase = (UIPurchaseContainer)GetChild("frmPurchase");
            frmGameTheme = (UIGameThemePurchaseFrame)GetChild("frmGameTheme");
            btnGold = (UITitlePageBtn)GetChild("btnGold");
            btnTheme = (UITitlePageBtn)GetChild("btnTheme");
            // Cast only to GComponent, so any component child with this name is accepted, and its
            // own children need GetChild.
            frmLobbyStateBtn = (GComponent)GetChild("frmLobbyStateBtn");
        }
    }
}
