/*
 * Plain GComponent subclass for a Common item, with only a factory and its URL.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    /// <summary>
    /// One flying coin.
    /// </summary>
    public class UICoinIconFrame : GComponent
    {
        public const string URL = "ui://2n4kzh09k3v9tz";

        public static UICoinIconFrame CreateInstance()
        {
            // The cast needs this class bound to the item's URL first.
            return (UICoinIconFrame)UIPackage.CreateObject("Common", "CoinIconFrame");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
        }
    }
}
