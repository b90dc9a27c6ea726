/*
 * Implements IDevChannelPipFeedPolicy by reporting the dev update channel as off and completing at
 * once with a null package-version map.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Policy that never pins dev-channel package versions.
/// </summary>
public sealed class NullDevChannelPipFeedPolicy : IDevChannelPipFeedPolicy
{
    public bool IsDevUpdateChannel => false;

    public Task<IReadOnlyDictionary<string, string>?> TryGetDevChannelPackageVersionsAsync(
        CancellationToken cancellationToken = default) => Task.FromResult<IReadOnlyDictionary<string, string>?>(null);
}
