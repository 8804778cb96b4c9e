/*
 * GButton subclass for a Common item; selection, clicks and looks all come from the base.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Page tab of the shop title.
    /// </summary>
    public class UITitlePageBtn : GButton
    {
        /// <summary>
        /// Key under which a binder registers this class.
        /// </summary>
        public const string URL = "ui://2n4kzh09k3v9u7";

        public static UITitlePageBtn CreateInstance()
        {
            return (UITitlePageBtn)UIPackage.CreateObject("Common", "TitlePageBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
