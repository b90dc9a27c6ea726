/*
 * Fetches the latest dev-channel catalog as a Result, so callers branch on failure.
 */
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

public interface IDevChannelImageCatalog
{
    Task<Result<DevChannelCatalog>> FetchLatestAsync(CancellationToken cancellationToken = default);
}
