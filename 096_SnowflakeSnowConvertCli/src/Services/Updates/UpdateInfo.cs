using Snowflake.SnowConvert.Cli.Services.Updates.Models;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// An update that the channel offers: the version, where its archive is downloaded from and, for
/// the latest-version flow, the metadata and channel it was read from (kept in the update cache).
/// </summary>
public sealed class UpdateInfo
{
    public string Version { get; set; } = string.Empty;

    public string DownloadUrl { get; set; } = string.Empty;

    /// <summary>Archive metadata fetched by the check, reused by the install so it is not fetched twice.</summary>
    public ArchiveMetadata? PreFetchedMetadata { get; set; }

    /// <summary>Root URL of the channel the update was found on.</summary>
    public Uri? ChannelUrl { get; set; }
}
