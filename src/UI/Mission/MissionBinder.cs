/*
 * Registers each Mission package class to its item URL, so objects made from those items are built
 * as these classes.
 */
using FairyGUI;

namespace UI.Mission {
    public class MissionBinder {
        public static void BindAll() {
            UIObjectFactory.SetPackageItemExtension(UIMissionFrame.URL, typeof(UIMissionFrame));
            UIObjectFactory.SetPackageItemExtension(UIMissionRender.URL, typeof(UIMissionRender));
            UIObjectFactory.SetPackageItemExtension(UIOnceRewardBtn.URL, typeof(UIOnceRewardBtn));
        }
    }
}
