/*
 * Typed wrapper for the Common package's NoFillPolygon component, holding its two GGraph children,
 * graphPolygon and graphMask, looked up by name in ConstructFromXML.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Common
{
    public class UINoFillPolygon : GComponent
    {
        public GGraph graphPolygon;
        public GGraph graphMask;

        public const string URL = "ui://2n4kzh09s26gcv";

        public static UINoFillPolygon CreateInstance()
        {
            return (UINoFillPolygon)UIPackage.CreateObject("Common", "NoFillPolygon");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // A child with either name that is not a GGraph makes the cast throw.
            graphPolygon = (GGraph)GetChild("graphPolygon");
            graphMask = (GGraph)GetChild("graphMask");
        }
    }
}
