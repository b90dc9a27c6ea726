using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Resolves the archive URL used by the SnowConvert managed update flow.
/// </summary>
public interface IUpdateChannelUrlProvider
{
    /// <summary>
    /// Returns the archive root for the requested or stored update channel.
    /// </summary>
    /// <param name="channelOverride">
    /// Optional per-invocation channel override.
    /// </param>
    Result<(Uri ChannelUrl, Channel? ResolvedChannel)> GetChannelUrl(Channel? channelOverride = null);
}
