/*
 * A generated binding for the Common AskWindow item. After base construction has created the
 * children, ConstructFromXML looks up the theme controller, the text field and both buttons by
 * name. AskWindow subclasses can then set the question text directly.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Question dialog with confirm and cancel buttons.
    /// </summary>
    public class UIAskWindow : GComponent
    {
        public Controller ctrlTheme;
        public GTextField txtContent;
        public UIBtnCommon btnCancel;
        public UIBtnCommon btnConfirm;

        public const string URL = "ui://2n4kzh09k3v9ty";

        public static UIAskWindow CreateInstance()
        {
            return (UIAskWindow)UIPackage.CreateObject("Common", "AskWindow");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            // RateUsWindow and SevenRewardWindow write their prompts into this field.
            txtContent = (GTextField)GetChild("txtContent");
            btnCancel = (UIBtnCommon)GetChild("btnCancel");
            // Both button casts throw unless UIBtnCommon is registered in CommonBinder first.
            btnConfirm = (UIBtnCommon)GetChild("btnConfirm");
        }
    }
}
