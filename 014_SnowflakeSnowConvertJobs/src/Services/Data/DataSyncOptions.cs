namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// <c>--sync</c> flags as passed on the CLI. Every property is nullable: null means the
/// flag was not specified, so the value falls back to the workflow config, and then to
/// the strategy default. A non-null value always wins — including an explicit "false",
/// which is how a flag is turned off from the CLI.
/// </summary>
/// <param name="ChecksumExpression">
/// Expression used to detect row changes for the checksum strategy.
/// </param>
/// <param name="WatermarkColumn">Source column tracking changes for the watermark strategy.</param>
/// <param name="TrackModifications">
/// Whether watermark syncs also update rows modified since the watermark.
/// </param>
/// <param name="TrackDeletions">
/// Whether watermark syncs also propagate hard deletes from the source. Requires
/// <paramref name="PrimaryKeyColumns"/>.
/// </param>
/// <param name="PrimaryKeyColumns">
/// Comma-separated key columns, required by <paramref name="TrackDeletions"/>. Splitting
/// and per-table scoping happen downstream; this is the raw CLI value.
/// </param>
public sealed record DataSyncOptions(
    string? ChecksumExpression = null,
    string? WatermarkColumn = null,
    bool? TrackModifications = null,
    bool? TrackDeletions = null,
    string? PrimaryKeyColumns = null);
