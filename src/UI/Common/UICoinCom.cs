/*
 * The text is set from CharModel.inst.gold during construction and refreshed by a GOLD_UPDATE
 * listener. Dispose removes that listener before the base disposal, so no update reaches a
 * disposed text field.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Coin counter of a window backdrop: shows the player's gold and follows it until disposed.
    /// </summary>
    public class UICoinCom : GComponent
    {
        public GTextField txtCoin;

        public const string URL = "ui://2n4kzh09k3v9tt";

        public static UICoinCom CreateInstance()
        {
            return (UICoinCom)UIPackage.CreateObject("Common", "CoinCom");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            txtCoin = (GTextField)GetChild("txtCoin");
            // Seeds the text now rather than waiting for the next update.
            OnGoldUpdate(CharModel.inst.gold);
            CharModel.inst.AddListener(CharEvent.GOLD_UPDATE, OnGoldUpdate);
        }

        public override void Dispose()
        {
            CharModel.inst.RemoveListener(CharEvent.GOLD_UPDATE, OnGoldUpdate);
            base.Dispose();
        }

        private void OnGoldUpdate(object gold)
        {
            txtCoin.text = gold.ToString();
        }
    }
}
