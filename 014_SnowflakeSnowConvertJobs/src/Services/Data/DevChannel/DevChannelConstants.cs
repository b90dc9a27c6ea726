using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Constants shared by every component that talks to the Dev channel data-image
/// catalog and artifact store.
/// </summary>
public static class DevChannelConstants
{
    /// <summary>
    /// Public origin of the Dev channel artifact store. The JSON
    /// catalog (<c>latest.json</c>) lives under this prefix.
    /// </summary>
    public const string StorageBaseUrl = "https://downloads.example/storage";

    /// <summary>
    /// Allowed host for catalog and asset downloads.
    /// </summary>
    public const string AllowedStorageHostSuffix = "downloads.example";

    /// <summary>Catalog object path under <see cref="StorageBaseUrl"/>.</summary>
    public const string DmvBasePath = "linux/dev/dmv";

    /// <summary>Catalog blob path (relative). Combined with <see cref="StorageBaseUrl"/>.</summary>
    public const string CatalogRelativePath = "linux/dev/dmv/latest.json";

    /// <summary>Fully-qualified catalog URL.</summary>
    public const string CatalogUrl = StorageBaseUrl + "/" + CatalogRelativePath;

    /// <summary>Image name for the data migration orchestrator.</summary>
    public const string OrchestratorImageName = "data-migration-orchestrator";

    /// <summary>Image name for the data exchange worker.</summary>
    public const string WorkerImageName = "data-exchange-worker";

    /// <summary>
    /// Dev channel pointer tag.
    /// </summary>
    public const string DevImageTag = "dev";

    /// <summary>
    /// Prefix for the per-build Dev tag. Format: <c>{DevBuildTagPrefix}{shortSha}</c>.
    /// </summary>
    public const string DevBuildTagPrefix = "dev-";

    /// <summary>
    /// Length of the <c>sha</c> segment in a per-build tag (<c>dev-{sha}</c>).
    /// </summary>
    public const int BuildTagShaLength = 12;

    /// <summary>
    /// Minimum accepted length of the <c>sha</c> segment in a per-build tag.
    /// </summary>
    public const int MinBuildTagShaLength = 7;

    /// <summary>
    /// Schema in the metadata database where images are pushed.
    /// </summary>
    public const string ImageRepositorySchema = "PUBLIC";

    /// <summary>
    /// Image repository name in the metadata database.
    /// </summary>
    public const string ImageRepositoryName = "IMAGES";

    /// <summary>
    /// Subdirectory name where downloaded Dev channel tarballs are cached.
    /// </summary>
    public const string CacheDirectoryName = "dev-channel-data-images";

    /// <summary>
    /// Name of the push state marker file.
    /// </summary>
    public const string PushStateFileName = "push-state.json";

    /// <summary>
    /// Log prefix used when Dev channel images are pushed.
    /// </summary>
    public const string PushedImagesLogPrefix = "Pushed Dev channel images";

    /// <summary>Application data parent directory name for Snowflake tools.</summary>
    public const string SnowflakeConfigDirectoryName = "Snowflake Inc";

    /// <summary>SnowConvert Desktop application directory name.</summary>
    public const string ApplicationName = "SnowConvertDesktop";

    /// <summary>
    /// Architecture used to look up the SPCS image.
    /// </summary>
    public const string SpcsImageArch = "amd64";

    /// <summary>
    /// Predicate that returns <c>true</c> when a tag is the Dev channel
    /// pointer (<c>dev</c>) or a per-build tag (<c>dev-{hex}</c>).
    /// </summary>
    public static bool IsDevImageTag(string tag) =>
        tag is not null && (
            string.Equals(tag, DevImageTag, StringComparison.OrdinalIgnoreCase)
            || (tag.Length >= DevBuildTagPrefix.Length + MinBuildTagShaLength
                && tag.StartsWith(DevBuildTagPrefix, StringComparison.OrdinalIgnoreCase)
                && tag.Substring(DevBuildTagPrefix.Length).All(c => Uri.IsHexDigit(c))));

    /// <summary>
    /// Both Dev channel image names.
    /// </summary>
    public static readonly IReadOnlyList<string> AllImageNames = new[]
    {
        OrchestratorImageName,
        WorkerImageName,
    };
}
