using FairyGUI;
using UnityEngine;

public class UnitCvtUtil
{
    /// <summary>
    /// Baseline density for dp: at 160 dpi one dp equals one pixel, so 320 pixels on a 320 dpi
    /// screen give 160 dp.
    /// </summary>
    private const int STANDARD_DPI = 160;

    /// <summary>
    /// 根据标准dpi将像素转换为dp
    /// </summary>
    /// <param name="pix">物理像素</param>
    /// <returns>dp</returns>
    public static int Pix2DP(int pix)
    {
        // Multiplying before dividing keeps integer precision, and the result is truncated, so 100
        // px at 480 dpi gives 33 dp. A Screen.dpi of zero is not guarded.
        return (int)(pix * STANDARD_DPI / Screen.dpi);
    }

    /// <summary>
    /// 根据标准dpi将物理尺寸转换为dp
    /// </summary>
    /// <param name="sizeInPix">物理尺寸</param>
    /// <returns>dp</returns>
    public static Vector2Int Size2DP(Vector2 sizeInPix)
    {
        // Adding 0.5 before the cast rounds to nearest: 100 px at 480 dpi is 33.33 and becomes 33,
        // while 110 px is 36.67 and becomes 37.
        return new Vector2Int(
            (int) (sizeInPix.x * STANDARD_DPI / Screen.dpi + 0.5f),
            (int) (sizeInPix.y * STANDARD_DPI / Screen.dpi + 0.5f));
    }

    /// <summary>
    /// 将FairyGUI UI元素尺寸换算为实际物理像素尺寸
    /// </summary>
    /// <param name="sizeFairyGUI">FairyGUI UI元素尺寸</param>
    /// <returns>实际物理像素尺寸</returns>
    public static Vector2 FairyGUISize2ActualPix(Vector2 sizeFairyGUI)
    {
        // The content scaler factor maps FairyGUI design units to screen pixels; at a factor of 2,
        // a 100x50 element covers 200x100 pixels.
        return sizeFairyGUI * UIContentScaler.scaleFactor;
    }
}
