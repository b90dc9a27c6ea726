using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Pure helpers that translate between Dev channel data-image names and
/// the corresponding Snowflake service-side image references.
/// </summary>
public static class DevChannelImagePathBuilder
{
    /// <summary>
    /// Builds the Snowflake-internal service image path for an image pushed
    /// into <c>{metadataDb}.PUBLIC.IMAGES</c>.
    /// </summary>
    /// <param name="imageName">Bare image name (no <c>:tag</c> suffix).</param>
    /// <param name="buildTag">Per-build tag (typically <c>dev-{sha}</c>).</param>
    /// <param name="metadataDatabase">
    /// Optional override for the metadata database; when <c>null</c>, falls back to
    /// <see cref="SnowConvertMetadata.DatabaseName"/>.
    /// </param>
    /// <returns>e.g. <c>/SC_METADATA_X/PUBLIC/IMAGES/myimg:dev-abc1234567</c>.</returns>
    public static string BuildServiceImagePath(string imageName, string buildTag, string? metadataDatabase = null)
    {
        // Only null selects the default database; an empty string is kept and yields a path
        // starting with "//".
        var metadataDb = metadataDatabase ?? SnowConvertMetadata.DatabaseName;
        return $"/{metadataDb}/{DevChannelConstants.ImageRepositorySchema}/{DevChannelConstants.ImageRepositoryName}/{imageName}:{buildTag}";
    }

    /// <summary>
    /// Builds the registry destination string for an image push.
    /// </summary>
    /// <param name="repositoryUrl">Registry base URL (trailing slashes are trimmed).</param>
    /// <param name="imageName">Image name.</param>
    /// <param name="buildTag">Per-build tag (typically <c>dev-{sha}</c>).</param>
    /// <returns>e.g. <c>"myregistry:443/myimg:dev"</c>.</returns>
    public static string BuildRegistryDestinationFromRepositoryUrl(string repositoryUrl, string imageName, string buildTag)
    {
        // Trimming trailing slashes keeps a single separator, so "reg:443/" and "reg:443" both
        // give "reg:443/img:dev".
        return $"{repositoryUrl.TrimEnd('/')}/{imageName}:{buildTag}";
    }

    /// <summary>
    /// Extracts the Dev channel tag from an image path. Returns
    /// <c>null</c> when the path carries no Dev channel tag. Accepts
    /// either the bare <c>dev</c> tag or any per-build tag
    /// (<c>dev-{sha}</c>).
    /// </summary>
    public static string? DevBuildTagOf(string? imagePath)
    {
        if (imagePath is null) return null;

        // The last colon is used so a registry port such as "host:443/img:dev-abc1234" does not
        // count as the tag; a path whose only colon is a port gives a tag like "443/img" that
        // fails the dev check.
        var colon = imagePath.LastIndexOf(':');
        var tag = colon < 0 ? null : imagePath.Substring(colon + 1);
        // The full tag is returned, including the "dev-" prefix, and tag matching ignores case.
        return DevChannelConstants.IsDevImageTag(tag) ? tag : null;
    }


    /// <summary>
    /// Returns the fully-qualified image repository name (<c>{metadataDb}.PUBLIC.IMAGES</c>).
    /// </summary>
    public static string BuildQualifiedRepository(string metadataDatabase)
    {
        return $"{metadataDatabase}.{DevChannelConstants.ImageRepositorySchema}.{DevChannelConstants.ImageRepositoryName}";
    }
}
