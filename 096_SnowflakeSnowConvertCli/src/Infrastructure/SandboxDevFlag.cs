/*
 * Decides whether the sandbox dev mode is on: the SCAI_SANDBOX_DEV value must be "on", and the
 * effective channel must be Dev.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Cli.Services.Channels;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Core;

namespace Snowflake.SnowConvert.Cli.Infrastructure;

public static class SandboxDevFlag
{
    private const string EnabledValue = "on";

    public static bool IsEnabled(string? envValue, string? channelEnv, Channel? builtInChannel)
    {
        // The check trims and ignores case, so " ON " enables the mode while "1" or "true" do not.
        if (!string.Equals(envValue?.Trim(), EnabledValue, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // A non-blank channelEnv decides on its own, so an unparseable value returns false instead
        // of falling back to builtInChannel.
        if (!string.IsNullOrWhiteSpace(channelEnv))
        {
            return Enum.TryParse<Channel>(channelEnv, ignoreCase: true, out var channel)
                && channel == Channel.Dev;
        }

        return builtInChannel == Channel.Dev;
    }

    public static bool IsEnabled(string? envValue, Channel? builtInChannel) =>
        IsEnabled(envValue, channelEnv: null, builtInChannel);

    public static bool IsEnabled(IConfiguration appConfiguration)
    {
        var envValue = Environment.GetEnvironmentVariable("SCAI_SANDBOX_DEV");
        // The channel is the one DevChannelGate reads: SCAI_CHANNEL, then the user's settings
        // file, then appsettings.json (ChannelResolver.ResolveUpdateChannel).
        var channel = new ChannelResolver(
                appConfiguration,
                new ScaiSettingsService(NullLogger<ScaiSettingsService>.Instance),
                NullLogger<ChannelResolver>.Instance)
            .ResolveUpdateChannel().Value;
        // channelEnv is null here because ResolveUpdateChannel already reads SCAI_CHANNEL. The
        // null loggers drop that resolver's parse warnings.
        return IsEnabled(envValue, channel);
    }
}
