namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants;

/// <summary>
/// Contains general path constants used through the tool.
/// </summary>
public static class PathConstants
{
    /// <summary>
    /// The normalized directory separator.
    /// </summary>
    public const char NormalizedDirectorySeparator = '\\';
}
