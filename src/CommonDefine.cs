/*
 * Shared integer constants for the two hint-pack prices and a background colour value.
 */
using FairyGUI;
public class CommonDefine
{
    public const int BUY_10_HINTS_COST = 250;
    public const int BUY_30_HINTS_COST = 700;
    public const int BG_COLOR = 0x3EB9AE;
}
