/*
 * Snowflake-side operations on the image repository of one metadata database: ensure it exists,
 * resolve its URL, and list images carrying a tag, each call using the same credentials.
 */
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Access to the in-cloud unified-image repo.
/// </summary>
public interface IDevChannelSnowflakeImageRepository
{
    /// <summary>
    /// Returns a plain Result with no value, so success carries no repository details; the URL
    /// comes from ResolveRepositoryUrlAsync.
    /// </summary>
    Task<Result> EnsureRepositoryExistsAsync(
        BaseSnowflakeCredentials credentials,
        string metadataDatabase,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Resolves the account's pull host
    /// (<c>host/db/schema/repo</c>, no scheme).
    /// </summary>
    Task<Result<string>> ResolveRepositoryUrlAsync(
        BaseSnowflakeCredentials credentials,
        string metadataDatabase,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns a bare set rather than a Result, so callers get only the matching names and no
    /// failure detail.
    /// </summary>
    Task<IReadOnlySet<string>> TryListImagesTaggedAsync(
        BaseSnowflakeCredentials credentials,
        string metadataDatabase,
        string tag,
        CancellationToken cancellationToken = default);
}
