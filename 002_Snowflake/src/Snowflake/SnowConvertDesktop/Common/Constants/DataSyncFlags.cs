/*
 * Holds the data sync option flags as string constants, each spelled with a leading double dash,
 * so code that builds or reads arguments uses the same literal text.
 */
namespace Snowflake.SnowConvertDesktop.Common.Constants;

/// <summary>
/// Command-line flag names for the data sync options.
/// </summary>
public static class DataSyncFlags
{
    public const string SyncStrategy = "--sync-strategy";
    public const string ChecksumExpression = "--checksum-expression";
    public const string WatermarkColumn = "--watermark-column";
    public const string TrackModifications = "--track-modifications";
    public const string TrackDeletions = "--track-deletions";
    public const string PrimaryKeyColumns = "--primary-key-columns";
}
