/*
 * Component with a graph, a button and a list, each bound by child name once the base call has
 * built the children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Mission {
    /// <summary>
    /// Mission window content: the mission list and the claim-all button.
    /// </summary>
    public class UIMissionFrame : GComponent {
        public GGraph imgBangs;
        public GButton btnAllReward;
        public GList lstMission;

        public const string URL = "ui://boux33ehjg0oqfgp";

        public static UIMissionFrame CreateInstance() {
            return (UIMissionFrame) UIPackage.CreateObject("Mission", "MissionFrame");
        }

        public override void ConstructFromXML(XML xml) {
            base.ConstructFromXML(xml);

            // A missing name leaves its field null, while a child of another type makes the cast
            // throw.
            imgBangs = (GGraph) this.GetChild("imgBangs");
            btnAllReward = (GButton) this.GetChild("btnAllReward");
            lstMission = (GList) this.GetChild("lstMission");
        }
    }
}
