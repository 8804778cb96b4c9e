using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// Lobby content: the game list and the mission button; ctrlState is the lobby type's page.
    /// </summary>
    public class UILobbyFrame : GComponent
    {
        public Controller ctrlState;
        public GList lstGame;
        public UI.Common.UIMissionBtn btnMission;

        /// <summary>
        /// Must match the package item registered for this class.
        /// </summary>
        public const string URL = "ui://qz5h1lbbm7r2a0";

        public static UILobbyFrame CreateInstance()
        {
            return (UILobbyFrame)UIPackage.CreateObject("Lobby", "LobbyFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
            lstGame = (GList)GetChild("lstGame");
            btnMission = (UI.Common.UIMissionBtn)GetChild("btnMission");
        }
    }
}
