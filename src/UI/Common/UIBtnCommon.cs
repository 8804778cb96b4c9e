/*
 * Button from the Common package whose theme controller is bound once the component is
 * constructed, so callers can switch its look by page.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Themed dialog button.
    /// </summary>
    public class UIBtnCommon : GButton
    {
        public Controller ctrlTheme;

        public const string URL = "ui://2n4kzh09k3v9tr";

        public static UIBtnCommon CreateInstance()
        {
            return (UIBtnCommon)UIPackage.CreateObject("Common", "BtnCommon");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
        }
    }
}
