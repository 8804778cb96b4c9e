using FairyGUI;
using FairyGUI.Utils;

namespace UI.Mission {
    /// <summary>
    /// Claim button of one mission; page 1 of ctrlReward when a reward is ready.
    /// </summary>
    public class UIOnceRewardBtn : GButton {
        public Controller ctrlReward;

        public const string URL = "ui://boux33ehjg0oqfgq";

        public static UIOnceRewardBtn CreateInstance() {
            return (UIOnceRewardBtn) UIPackage.CreateObject("Mission", "OnceRewardBtn");
        }

        public override void ConstructFromXML(XML xml) {
            base.ConstructFromXML(xml);

            ctrlReward = this.GetController("ctrlReward");
        }
    }
}
