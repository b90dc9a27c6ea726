using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Fetches <c>versions.json</c> and archive metadata from the remote release catalog
/// for <c>update versions</c> and installer dry-runs.
/// </summary>
public interface IRemoteVersionCatalog
{
    /// <summary>
    /// Fetches versions.json from the channel root.
    /// </summary>
    Task<Result<Models.VersionsCatalog>> FetchVersionsCatalogAsync(
        Uri channelUrl,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Fetches archive metadata for one exact version; channelDisplay is used for display text.
    /// </summary>
    Task<Result<Models.ArchiveMetadata>> FetchPinnedArchiveMetadataAsync(
        Uri channelUrl,
        string pinnedVersion,
        string channelDisplay,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Fetches archive metadata for the channel's latest version.
    /// </summary>
    Task<Result<Models.ArchiveMetadata>> FetchLatestArchiveMetadataAsync(
        Uri channelUrl,
        CancellationToken cancellationToken = default);
}
