using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// Coin counter of a window backdrop.
    /// </summary>
    public class UICoinCom : GComponent
    {
        /// <summary>
        /// Must match the package item registered for this class.
        /// </summary>
        public const string URL = "ui://2n4kzh09k3v9tt";

        public static UICoinCom CreateInstance()
        {
            return (UICoinCom)UIPackage.CreateObject("Common", "CoinCom");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
