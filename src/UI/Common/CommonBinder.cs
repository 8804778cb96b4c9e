/*
 * Registers each generated component class of the Common package under its resource URL with
 * FairyGUI's UIObjectFactory. UIPackage.CreateObject, and the loading of any item with that URL,
 * then build the subclass and call its ConstructFromXML to fill its typed fields. BindAll must run
 * before any Common component is created. An object built without its mapping is a plain
 * GComponent or GButton, so the casts in the CreateInstance methods and in windows such as
 * RouletteWindow fail on it.
 */
using FairyGUI;

namespace UI.Common
{
    public class CommonBinder
    {
        /// <summary>
        /// Each call only records a mapping from URL to type, so the order of the lines does not
        /// matter. Calling BindAll again sets the same mappings once more.
        /// </summary>
        public static void BindAll()
        {
            // Each pairing relies on the class's URL constant. A component added to the package
            // needs its own line here, or it is created without its subclass.
            UIObjectFactory.SetPackageItemExtension(UIAchievementRewardMoveFrame.URL, typeof(UIAchievementRewardMoveFrame));
            UIObjectFactory.SetPackageItemExtension(UIAdEarnCoinFrame.URL, typeof(UIAdEarnCoinFrame));
            UIObjectFactory.SetPackageItemExtension(UIAdaptiveAdFrame.URL, typeof(UIAdaptiveAdFrame));
            // RateUsWindow and SevenRewardWindow cast their content pane to UIAskWindow with as to
            // reach txtContent. Without this mapping that cast yields null and the text assignment
            // throws.
            UIObjectFactory.SetPackageItemExtension(UIAskWindow.URL, typeof(UIAskWindow));
            UIObjectFactory.SetPackageItemExtension(UIBtnBuyCoin.URL, typeof(UIBtnBuyCoin));
            UIObjectFactory.SetPackageItemExtension(UIBtnClose.URL, typeof(UIBtnClose));
            // UIAskWindow and UIAdEarnCoinFrame cast their buttons directly to UIBtnCommon, so
            // this mapping must exist before those frames are built.
            UIObjectFactory.SetPackageItemExtension(UIBtnCommon.URL, typeof(UIBtnCommon));
            UIObjectFactory.SetPackageItemExtension(UIBtnContactUs.URL, typeof(UIBtnContactUs));
            UIObjectFactory.SetPackageItemExtension(UIBtnMenuSelect.URL, typeof(UIBtnMenuSelect));
            UIObjectFactory.SetPackageItemExtension(UIBtnRemoveAd.URL, typeof(UIBtnRemoveAd));
            UIObjectFactory.SetPackageItemExtension(UIBtnRestore.URL, typeof(UIBtnRestore));
            UIObjectFactory.SetPackageItemExtension(UIBtnVideo.URL, typeof(UIBtnVideo));
            UIObjectFactory.SetPackageItemExtension(UICoinAchieveFrame.URL, typeof(UICoinAchieveFrame));
            UIObjectFactory.SetPackageItemExtension(UICoinBackModalBG.URL, typeof(UICoinBackModalBG));
            UIObjectFactory.SetPackageItemExtension(UICoinCom.URL, typeof(UICoinCom));
            UIObjectFactory.SetPackageItemExtension(UICoinComBgImg1.URL, typeof(UICoinComBgImg1));
            UIObjectFactory.SetPackageItemExtension(UICoinComBgImg2.URL, typeof(UICoinComBgImg2));
            UIObjectFactory.SetPackageItemExtension(UICoinIconFrame.URL, typeof(UICoinIconFrame));
            UIObjectFactory.SetPackageItemExtension(UICoinMoveFrame.URL, typeof(UICoinMoveFrame));
            UIObjectFactory.SetPackageItemExtension(UICommonGuideFrame.URL, typeof(UICommonGuideFrame));
            UIObjectFactory.SetPackageItemExtension(UICommonTitleBgImg.URL, typeof(UICommonTitleBgImg));
            UIObjectFactory.SetPackageItemExtension(UIConfirmWindow.URL, typeof(UIConfirmWindow));
            UIObjectFactory.SetPackageItemExtension(UIContactUsFrame.URL, typeof(UIContactUsFrame));
            UIObjectFactory.SetPackageItemExtension(UIFakeBannerBg.URL, typeof(UIFakeBannerBg));
            UIObjectFactory.SetPackageItemExtension(UIFakeBannerFrame.URL, typeof(UIFakeBannerFrame));
            UIObjectFactory.SetPackageItemExtension(UIFinishBottomFrame.URL, typeof(UIFinishBottomFrame));
            UIObjectFactory.SetPackageItemExtension(UIFinishBtn2.URL, typeof(UIFinishBtn2));
            UIObjectFactory.SetPackageItemExtension(UIFinishContentFrame.URL, typeof(UIFinishContentFrame));
            UIObjectFactory.SetPackageItemExtension(UIFinishEffectFrame.URL, typeof(UIFinishEffectFrame));
            UIObjectFactory.SetPackageItemExtension(UIFinishFrame.URL, typeof(UIFinishFrame));
            UIObjectFactory.SetPackageItemExtension(UIFinishLevelFrame.URL, typeof(UIFinishLevelFrame));
            UIObjectFactory.SetPackageItemExtension(UIFinishLevelPgb.URL, typeof(UIFinishLevelPgb));
            UIObjectFactory.SetPackageItemExtension(UIFinishRouletteBtn.URL, typeof(UIFinishRouletteBtn));
            // RouletteWindow casts its children named light and zhuanpan directly to these two
            // classes. Both must be registered before the roulette window's content is built.
            UIObjectFactory.SetPackageItemExtension(UIFinishRoulettelight.URL, typeof(UIFinishRoulettelight));
            UIObjectFactory.SetPackageItemExtension(UIFinishRoulettezhuanpan.URL, typeof(UIFinishRoulettezhuanpan));
            UIObjectFactory.SetPackageItemExtension(UIFinishVideoBtn.URL, typeof(UIFinishVideoBtn));
            UIObjectFactory.SetPackageItemExtension(UIGMInstructionFrame.URL, typeof(UIGMInstructionFrame));
            UIObjectFactory.SetPackageItemExtension(UIGameThemePurchaseFrame.URL, typeof(UIGameThemePurchaseFrame));
            UIObjectFactory.SetPackageItemExtension(UIGameThemePurchaseRender.URL, typeof(UIGameThemePurchaseRender));
            UIObjectFactory.SetPackageItemExtension(UIGameThemeUseBtn.URL, typeof(UIGameThemeUseBtn));
            UIObjectFactory.SetPackageItemExtension(UIInviteBar.URL, typeof(UIInviteBar));
            UIObjectFactory.SetPackageItemExtension(UILangueBar.URL, typeof(UILangueBar));
            UIObjectFactory.SetPackageItemExtension(UILangueRender.URL, typeof(UILangueRender));
            UIObjectFactory.SetPackageItemExtension(UILangueWindow.URL, typeof(UILangueWindow));
            UIObjectFactory.SetPackageItemExtension(UIMenuBgFrame.URL, typeof(UIMenuBgFrame));
            UIObjectFactory.SetPackageItemExtension(UIMenuFrame.URL, typeof(UIMenuFrame));
            UIObjectFactory.SetPackageItemExtension(UIMissionBtn.URL, typeof(UIMissionBtn));
            UIObjectFactory.SetPackageItemExtension(UINoFillPolygon.URL, typeof(UINoFillPolygon));
            UIObjectFactory.SetPackageItemExtension(UINotificationBar.URL, typeof(UINotificationBar));
            UIObjectFactory.SetPackageItemExtension(UIPurchaseContainer.URL, typeof(UIPurchaseContainer));
            UIObjectFactory.SetPackageItemExtension(UIPurchaseWindow.URL, typeof(UIPurchaseWindow));
            UIObjectFactory.SetPackageItemExtension(UIRateBar.URL, typeof(UIRateBar));
            UIObjectFactory.SetPackageItemExtension(UITitlePageBtn.URL, typeof(UITitlePageBtn));
            UIObjectFactory.SetPackageItemExtension(UIWindowBase.URL, typeof(UIWindowBase));
        }
    }
}
