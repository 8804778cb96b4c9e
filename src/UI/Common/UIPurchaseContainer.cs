/*
 * Typed wrapper for the Common package's PurchaseContainer component. ConstructFromXML stores its
 * ctrlAd controller, a baseline graph, video, remove-ad and restore buttons, four UIBtnBuyCoin
 * buttons and the gButtons group. The four coin buttons share one class and are told apart only by
 * their child names.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UIPurchaseContainer : GComponent
    {
        public Controller ctrlAd;
        public GGraph imgBaseLine;
        public UIBtnVideo btnVideo;
        public UIBtnRemoveAd btnRemoveAd;
        public UIBtnBuyCoin btnBuy120Gold;
        public UIBtnBuyCoin btnBuy660Gold;
        public UIBtnBuyCoin btnBuy1440Gold;
        public UIBtnBuyCoin btnBuy3120Gold;
        public UIBtnRestore btnRestore;
        public GGroup gButtons;

        public const string URL = "ui://2n4kzh09plk0be";

        public static UIPurchaseContainer CreateInstance()
        {
            return (UIPurchaseContainer)UIPackage.CreateObject("Common", "PurchaseContainer");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlAd = GetController("ctrlAd");
            imgBaseLine = (GGraph)GetChild("imgBaseLine");
            btnVideo = (UIBtnVideo)GetChild("btnVideo");
            btnRemoveAd = (UIBtnRemoveAd)GetChild("btnRemoveAd");
            btnBuy120Gold = (UIBtnBuyCoin)GetChild("btnBuy120Gold");
            btnBuy660Gold = (UIBtnBuyCoin)GetChild("btnBuy660Gold");
            btnBuy1440Gold = (UIBtnBuyCoin)GetChild("btnBuy1440Gold");
            btnBuy3120Gold = (UIBtnBuyCoin)GetChild("btnBuy3120Gold");
            btnRestore = (UIBtnRestore)GetChild("btnRestore");
            // A GGroup is an ordinary child object in FairyGUI, so GetChild finds it by name and
            // the cast picks the group type.
            gButtons = (GGroup)GetChild("gButtons");
        }
    }
}
