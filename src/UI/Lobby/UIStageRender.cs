using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// One stage of the stage list; ctrlState pages lock, open and passed.
    /// </summary>
    public class UIStageRender : GButton
    {
        public Controller ctrlState;

        /// <summary>
        /// Must match the package item registered for this class.
        /// </summary>
        public const string URL = "ui://qz5h1lbbm7r2a5";

        public static UIStageRender CreateInstance()
        {
            return (UIStageRender)UIPackage.CreateObject("Lobby", "StageRender");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
        }
    }
}
