/*
 * A generated binding for the Common package's AchievementRewardMoveFrame. CreateInstance builds
 * the item by package and item name, and ConstructFromXML keeps its coin_anim transition in a
 * field.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Flying coins of an achievement reward.
    /// </summary>
    public class UIAchievementRewardMoveFrame : GComponent
    {
        public Transition coin_anim;

        public const string URL = "ui://2n4kzh09k3v9tw";

        public static UIAchievementRewardMoveFrame CreateInstance()
        {
            return (UIAchievementRewardMoveFrame)UIPackage.CreateObject("Common", "AchievementRewardMoveFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // GetTransition returns null when the item has no transition of this name.
            coin_anim = GetTransition("coin_anim");
        }
    }
}
