using System.Globalization;

public static class LocalUtil
{
    /// <summary>
    /// The two-letter code of the region the system is set to, or empty when it names none.
    /// </summary>
    public static string CurFixedCountryCode
    {
        get
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (culture.IsNeutralCulture || culture.Name.Length == 0)
            {
                return string.Empty;
            }
            return new RegionInfo(culture.Name).TwoLetterISORegionName;
        }
    }
}
