/*
 * Button subclass with a lock controller and two text fields, all looked up by name once the base
 * has built them.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// One game of the lobby list.
    /// </summary>
    public class UIGameRender : GButton
    {
        public Controller ctrlLock;
        public GTextField txtName;
        public GTextField txtPass;

        public const string URL = "ui://qz5h1lbbm7r2a1";

        public static UIGameRender CreateInstance()
        {
            return (UIGameRender)UIPackage.CreateObject("Lobby", "GameRender");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Null when the button has no controller of this name, so setting its page would then
            // throw NullReferenceException.
            ctrlLock = GetController("ctrlLock");
            txtName = (GTextField)GetChild("txtName");
            txtPass = (GTextField)GetChild("txtPass");
        }
    }
}
