/*
 * Option names and format markers used with external-table statements, kept as uppercase string
 * constants.
 */
namespace Miberia.Snow.TSqlToSnow.CreateExternal;

internal static class TSqlExternalTableConstants
{
    public const string LocationOption = "LOCATION";
    public const string FileFormatOption = "FILE_FORMAT";
    public const string AutoRefreshOption = "AUTO_REFRESH";
    public const string PatternOption = "PATTERN";
    public const string RefreshOnCreateOption = "REFRESH_ON_CREATE";
    /// <summary>
    /// Marker and type both hold DELTA, and changing one leaves the other unchanged.
    /// </summary>
    public const string DeltaFormatMarker = "DELTA";
    public const string DeltaFormatType = "DELTA";
}
