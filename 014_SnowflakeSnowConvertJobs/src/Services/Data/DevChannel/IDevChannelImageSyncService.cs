/*
 * Coordinates dev-channel image sync for a metadata database: fetch the catalog, ask whether a
 * push is needed for a build tag, then run the sync with an optional push and text progress
 * callback.
 */
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

public interface IDevChannelImageSyncService
{
    Task<Result<DevChannelCatalog>> FetchCatalogAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// The answer is scoped to one metadata database and one build tag, both passed explicitly.
    /// </summary>
    Task<bool> NeedsPushAsync(
        BaseSnowflakeCredentials credentials,
        string metadataDatabase,
        string buildTag,
        CancellationToken cancellationToken = default);

    Task<Result<DevChannelSyncResult>> SyncAsync(
        BaseSnowflakeCredentials credentials,
        string snowCliConnectionName,
        string metadataDatabase,
        bool push,
        Action<string>? progress = null,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the metadata database as optional, unlike the other members that require it.
    /// </summary>
    string GetServiceImagePath(string imageName, string buildTag, string? metadataDatabase = null);
}
