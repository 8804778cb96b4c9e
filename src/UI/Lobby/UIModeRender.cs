/*
 * Button subclass binding a lock controller and two text fields by name after base construction,
 * so callers can set them directly.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// One mode of the mode list.
    /// </summary>
    public class UIModeRender : GButton
    {
        public Controller ctrlLock;
        public GTextField txtName;
        public GTextField txtProgress;

        public const string URL = "ui://qz5h1lbbm7r2a3";

        public static UIModeRender CreateInstance()
        {
            return (UIModeRender)UIPackage.CreateObject("Lobby", "ModeRender");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // Builds children and controllers first; the lookups below depend on it.
            base.ConstructFromXML(xml);

            ctrlLock = GetController("ctrlLock");
            txtName = (GTextField)GetChild("txtName");
            txtProgress = (GTextField)GetChild("txtProgress");
        }
    }
}
