/*
 * Component holding a title, a back button and a list, bound by child name after the base builds
 * the children.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// A game's mode list.
    /// </summary>
    public class UIGameModeFrame : GComponent
    {
        public GTextField txtTitle;
        public GButton btnBack;
        public GList lstMode;

        public const string URL = "ui://qz5h1lbbm7r2a2";

        public static UIGameModeFrame CreateInstance()
        {
            return (UIGameModeFrame)UIPackage.CreateObject("Lobby", "GameModeFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // GetChild gives null for a name not in the package; a child of another type throws on
            // the cast.
            txtTitle = (GTextField)GetChild("txtTitle");
            btnBack = (GButton)GetChild("btnBack");
            lstMode = (GList)GetChild("lstMode");
        }
    }
}
