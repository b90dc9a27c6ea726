/*
 * Answers whether the update channel resolves to Dev, and gives that channel's name in lower case.
 */
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

namespace Snowflake.SnowConvert.Cli.Services.Channels;

public sealed class DevChannelGate : IDevChannelGate
{
    private readonly IChannelResolver _channelResolver;

    public DevChannelGate(IChannelResolver channelResolver)
    {
        _channelResolver = channelResolver;
    }

    public bool IsDevChannel =>
        _channelResolver.ResolveUpdateChannel().Value == Core.Channel.Dev;

    public string ResolvedChannelName
    {
        get
        {
            var value = _channelResolver.ResolveUpdateChannel().Value;
            // The channel is resolved again on each read. A null Value, including one from an
            // unrecognized setting, gives "unset", while Dev gives "dev".
            return value?.ToString().ToLowerInvariant() ?? "unset";
        }
    }
}
