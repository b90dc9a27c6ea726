/*
 * Resolves the release channel from environment variables, the user's settings file and the
 * appsettings "channel" key, using two different precedence rules. ResolveUpdateChannel takes the
 * first non-blank source and keeps it even when the value is not a known channel, leaving Value
 * null. ResolveGateChannel puts the built-in value first, skips unrecognized values with a warning
 * and falls back to Preview, so it always returns a channel.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Core;

namespace Snowflake.SnowConvert.Cli.Services.Channels;

public sealed class ChannelResolver : IChannelResolver
{
    internal const string AppsettingsChannelSourceLocation = "appsettings.json:channel";

    private readonly IConfiguration _configuration;
    private readonly IScaiSettingsService _settingsService;
    private readonly ILogger<ChannelResolver> _logger;

    public ChannelResolver(
        IConfiguration configuration,
        IScaiSettingsService settingsService,
        ILogger<ChannelResolver> logger)
    {
        _configuration = configuration;
        _settingsService = settingsService;
        _logger = logger;
    }

    /// <summary>
    /// Parsing ignores case. A blank or unknown value reads as null, and an unknown one also logs a
    /// warning.
    /// </summary>
    public Channel? BuiltInChannel
    {
        get
        {
            var raw = _configuration["channel"];
            if (string.IsNullOrWhiteSpace(raw))
            {
                return null;
            }
            if (!Enum.TryParse<Channel>(raw, ignoreCase: true, out var parsed))
            {
                _logger.LogWarning(
                    "Built-in channel value '{Value}' from {Location} is not a recognized channel. Treating as unset.",
                    raw, AppsettingsChannelSourceLocation);
                return null;
            }
            return parsed;
        }
    }

    public ResolvedChannel ResolveUpdateChannel()
    {
        var envVar = Environment.GetEnvironmentVariable("SCAI_CHANNEL");
        // Only SCAI_CHANNEL is trimmed before parsing. A blank value counts as unset and falls
        // through to the next source.
        if (!string.IsNullOrWhiteSpace(envVar))
        {
            return ParseFromSource(envVar.Trim(), SettingSource.Env, "SCAI_CHANNEL");
        }

        // A non-empty setting wins even if it is not a Channel name: such a value gives Value null
        // with source File, and appsettings is never consulted.
        var setting = _settingsService.GetSettings().Channel;
        if (!string.IsNullOrEmpty(setting))
        {
            return ParseFromSource(setting, SettingSource.File, sourceLocation: null);
        }

        var builtIn = _configuration["channel"];
        if (!string.IsNullOrWhiteSpace(builtIn))
        {
            return ParseFromSource(builtIn, SettingSource.BuiltIn, AppsettingsChannelSourceLocation);
        }

        return ResolvedChannel.Unset;
    }

    public ResolvedChannel ResolveGateChannel()
    {
        // The order here is the reverse of ResolveUpdateChannel: an appsettings value cannot be
        // overridden by SCAI_GATE_CHANNEL or by the settings file.
        var builtIn = BuiltInChannel;
        if (builtIn.HasValue)
        {
            return new ResolvedChannel(builtIn, SettingSource.BuiltIn, AppsettingsChannelSourceLocation);
        }

        var envVar = Environment.GetEnvironmentVariable("SCAI_GATE_CHANNEL")?.Trim();
        if (!string.IsNullOrEmpty(envVar))
        {
            if (Enum.TryParse<Channel>(envVar, ignoreCase: true, out var parsedEnv))
            {
                return new ResolvedChannel(parsedEnv, SettingSource.Env, "SCAI_GATE_CHANNEL");
            }

            _logger.LogWarning(
                "Gate channel env var '{Var}'='{Value}' is not a recognized channel; " +
                "falling through to user setting.",
                "SCAI_GATE_CHANNEL", envVar);
        }

        var setting = _settingsService.GetSettings().Channel;
        if (!string.IsNullOrEmpty(setting))
        {
            if (Enum.TryParse<Channel>(setting, ignoreCase: true, out var parsedSetting))
            {
                return new ResolvedChannel(parsedSetting, SettingSource.File);
            }

            _logger.LogWarning(
                "Gate channel user setting '{Value}' is not a recognized channel; " +
                "falling through to default.",
                setting);
        }

        // This is reached when every source is blank or unrecognized. The Default source marks
        // Preview as chosen by no source.
        _logger.LogWarning(
            "No gate channel resolved from {BuiltIn}, {EnvVar}, or user setting. Defaulting to {Default}.",
            AppsettingsChannelSourceLocation, "SCAI_GATE_CHANNEL", Channel.Preview);
        return new ResolvedChannel(Channel.Preview, SettingSource.Default);
    }

    /// <summary>
    /// The source and location are kept even when parsing fails, so the result still says where the
    /// unrecognized value came from.
    /// </summary>
    private ResolvedChannel ParseFromSource(string raw, SettingSource source, string? sourceLocation)
    {
        if (Enum.TryParse<Channel>(raw, ignoreCase: true, out var parsed))
        {
            return new ResolvedChannel(parsed, source, sourceLocation);
        }

        _logger.LogWarning(
            "Channel value '{Value}' from {Source} (location: {SourceLocation}) is not a recognized channel. Effective channel is unset.",
            raw, source, sourceLocation);
        return new ResolvedChannel(null, source, sourceLocation);
    }
}
