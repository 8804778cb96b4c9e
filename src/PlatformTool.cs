using UnityEngine;

/// <summary>
/// Which store build this is: the PLAT_2 scripting define makes platform 2, otherwise platform 1.
/// </summary>
public static class PlatformTool
{
#if PLAT_2
    public const bool IS_PLAT_2 = true;
#else
    public const bool IS_PLAT_2 = false;
#endif
    public const bool IS_PLAT_1 = !IS_PLAT_2;

    /// <summary>
    /// Screens taller than 2:1 have a notch at the top.
    /// </summary>
    public static bool hasBangs
    {
        get { return (float)Screen.height / Screen.width > 2f; }
    }
}
