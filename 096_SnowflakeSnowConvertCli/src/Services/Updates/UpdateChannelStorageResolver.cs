using Snowflake.SnowConvert.Core;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Where the installer scripts of an update channel live, and whether the installer must be told
/// the channel through <c>SCAI_CHANNEL</c>.
/// </summary>
/// <param name="Channel">The channel the installer installs.</param>
/// <param name="StorageSegment">The channel's folder under the storage root.</param>
/// <param name="ShouldSetEnvironmentVariable">True for every channel but the default one.</param>
public sealed record UpdateChannelStorage(Channel Channel, string StorageSegment, bool ShouldSetEnvironmentVariable);

/// <summary>
/// Maps an update channel to its installer storage location.
/// </summary>
public static class UpdateChannelStorageResolver
{
    /// <summary>
    /// A null channel means the default channel (<see cref="Channel.Stable"/>).
    /// </summary>
    public static UpdateChannelStorage Resolve(Channel? channel)
    {
        var resolved = channel ?? Channel.Stable;
        return new UpdateChannelStorage(
            resolved,
            resolved.ToCanonicalString(),
            resolved != Channel.Stable);
    }
}
