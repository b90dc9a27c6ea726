using Microsoft.Extensions.Configuration;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Core;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Settings.Descriptors;

/// <summary>
/// <c>channel</c>: the update channel, stored canonically (stable | preview | dev).
/// <c>SCAI_CHANNEL</c> overrides the file, and the built-in channel from appsettings.json applies
/// when neither is set.
/// </summary>
public sealed class ChannelSetting : SettingDescriptor
{
    private readonly IScaiSettingsService _settingsService;
    private readonly IConfiguration _configuration;

    public ChannelSetting(IScaiSettingsService settingsService, IConfiguration configuration)
    {
        _settingsService = settingsService;
        _configuration = configuration;
    }

    public override string Key => SettingKeys.Channel;

    public override string? EnvironmentVariableName => "SCAI_CHANNEL";

    public override string Description => "Update channel that scai follows";

    public override string ValueSyntax => string.Join(" | ", CliConstants.Update.KnownChannels.Select(c => c.ToCanonicalString()));

    public override object? GetValue(ScaiSettings settings) => settings.Channel;

    public override Result<object> Parse(string valueText)
    {
        if (ChannelExtensions.TryParse(valueText, out var channel))
        {
            return Result<object>.Success(channel.ToCanonicalString());
        }

        return Result<object>.Failure("SET0004", ("key", Key), ("value", valueText), ("channels", ValueSyntax));
    }

    public override void Apply(object? value, ScaiSettings settings) => settings.Channel = value as string;

    public override void Reset(ScaiSettings settings) => settings.Channel = null;

    public override ResolvedSetting Resolve(ScaiSettings settings)
    {
        var environmentValue = Environment.GetEnvironmentVariable(EnvironmentVariableName!)?.Trim();
        if (!string.IsNullOrEmpty(environmentValue))
        {
            return new ResolvedSetting(Key, Canonical(environmentValue), SettingSource.Env, EnvironmentVariableName!, settings.Channel);
        }

        if (!string.IsNullOrEmpty(settings.Channel))
        {
            return new ResolvedSetting(Key, Canonical(settings.Channel), SettingSource.File, _settingsService.SettingsFilePath, settings.Channel);
        }

        var builtIn = _configuration["channel"];
        if (!string.IsNullOrWhiteSpace(builtIn))
        {
            return new ResolvedSetting(Key, Canonical(builtIn), SettingSource.BuiltIn, "appsettings.json:channel", null);
        }

        return new ResolvedSetting(Key, null, SettingSource.Unset, string.Empty, null);
    }

    /// <summary>A recognised channel is shown canonically; anything else as written, so it can be spotted.</summary>
    private static string Canonical(string value) =>
        ChannelExtensions.TryParse(value, out var channel) ? channel.ToCanonicalString() : value;
}
