/*
 * Component with a title, a back button and a list, each cast from the child of that name once the
 * base call has built the children.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
    /// <summary>
    /// A mode's stage list.
    /// </summary>
    public class UIGameStageFrame : GComponent
    {
        public GTextField txtTitle;
        public GButton btnBack;
        public GList lstStage;

        public const string URL = "ui://qz5h1lbbm7r2a4";

        public static UIGameStageFrame CreateInstance()
        {
            return (UIGameStageFrame)UIPackage.CreateObject("Lobby", "GameStageFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            txtTitle = (GTextField)GetChild("txtTitle");
            btnBack = (GButton)GetChild("btnBack");
            // Must follow the base call, which creates the children.
            lstStage = (GList)GetChild("lstStage");
        }
    }
}
