namespace Miberia.Snow.AnsiToSnow.CreateExternalTable;

/// <summary>
/// Contains constant values used in external table creation and transformation.
/// </summary>
public static class ExternalTableConstants
{
    /// <summary>
    /// The parameter name for automatic refresh functionality.
    /// </summary>
    public const string AutoRefresh = "AUTO_REFRESH";

    /// <summary>
    /// The parameter name for location specification.
    /// </summary>
    public const string Location = "LOCATION";

    /// <summary>
    /// The reserved placeholder replacing the original value of the LOCATION named parameter value.
    /// </summary>
    public const string ExternalStage = "@EXTERNAL_STAGE";

    /// <summary>
    /// The parameter name for file format specification.
    /// </summary>
    public const string FileFormat = "FILE_FORMAT";

    /// <summary>
    /// The parameter name for file path specification.
    /// </summary>
    public const string FilePath = "FILE_PATH";

    /// <summary>
    /// Text describing an external location.
    /// </summary>
    public const string ExternalLocation = "AN EXTERNAL LOCATION";

    /// <summary>
    /// The parameter name for pattern matching.
    /// </summary>
    public const string Pattern = "PATTERN";
}
