using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Level bar of the finish screen: the player's level, the exp just gained and the progress into
    /// the level.
    /// </summary>
    public class UIFinishLevelFrame : GComponent
    {
        public Controller ctrlTheme;
        public UIFinishLevelPgb pgbLevel;
        public GTextField txtLevel;
        public GTextField txtAddExp;
        public Transition tAddExp;

        /// <summary>
        /// Must match the package item registered for this class.
        /// </summary>
        public const string URL = "ui://2n4kzh09k3v9tv";

        public static UIFinishLevelFrame CreateInstance()
        {
            return (UIFinishLevelFrame)UIPackage.CreateObject("Common", "FinishLevelFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlTheme = GetController("ctrlTheme");
            pgbLevel = (UIFinishLevelPgb)GetChild("pgbLevel");
            txtLevel = (GTextField)GetChild("txtLevel");
            txtAddExp = (GTextField)GetChild("txtAddExp");
            tAddExp = GetTransition("tAddExp");
        }

        /// <summary>
        /// Shows the exp gained since oldLevel and oldExp, counting the levels passed on the way; past
        /// the last level the bar stays full.
        /// </summary>
        public void ShowAddExpEffect(int oldLevel, int oldExp)
        {
            CharModel charModel = CharModel.inst;
            int addExp = charModel.exp - oldExp;
            for (int lv = oldLevel; lv < charModel.level; lv++)
            {
                addExp += charModel.dicLevelData[lv.ToString()].exp;
            }
            txtLevel.text = string.Format(GameText.LEVEL_TIP, charModel.level);
            txtAddExp.text = "+" + addExp;

            CharLevelData levelData;
            if (charModel.dicLevelData.TryGetValue(charModel.level.ToString(), out levelData))
            {
                pgbLevel.max = levelData.exp;
                pgbLevel.value = charModel.exp;
            }
            else
            {
                pgbLevel.max = 1;
                pgbLevel.value = 1;
            }
            tAddExp.Play();
        }
    }
}
