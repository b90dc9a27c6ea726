using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Settings.Descriptors;

/// <summary>
/// <c>autoUpdate</c>: whether scai updates itself. <c>SCAI_AUTO_UPDATE</c> overrides the file; the
/// default is on.
/// </summary>
public sealed class AutoUpdateSetting : SettingDescriptor
{
    private const bool DefaultValue = true;
    private readonly IScaiSettingsService _settingsService;

    public AutoUpdateSetting(IScaiSettingsService settingsService)
    {
        _settingsService = settingsService;
    }

    public override string Key => SettingKeys.AutoUpdate;

    public override string? EnvironmentVariableName => "SCAI_AUTO_UPDATE";

    public override string Description => "Whether scai updates itself on startup";

    public override string ValueSyntax => "true | false";

    public override object? GetValue(ScaiSettings settings) => settings.AutoUpdate;

    public override Result<object> Parse(string valueText)
    {
        var trimmed = valueText.Trim();
        if (trimmed.Equals("true", StringComparison.OrdinalIgnoreCase))
        {
            return Result<object>.Success(true);
        }

        if (trimmed.Equals("false", StringComparison.OrdinalIgnoreCase))
        {
            return Result<object>.Success(false);
        }

        return Result<object>.Failure("SET0003", ("key", Key), ("value", valueText));
    }

    public override void Apply(object? value, ScaiSettings settings) => settings.AutoUpdate = (bool?)value;

    public override void Reset(ScaiSettings settings) => settings.AutoUpdate = null;

    public override ResolvedSetting Resolve(ScaiSettings settings)
    {
        var environmentValue = Environment.GetEnvironmentVariable(EnvironmentVariableName!)?.Trim();
        if (!string.IsNullOrEmpty(environmentValue) && bool.TryParse(environmentValue, out var fromEnvironment))
        {
            return new ResolvedSetting(Key, fromEnvironment, SettingSource.Env, EnvironmentVariableName!, settings.AutoUpdate);
        }

        if (settings.AutoUpdate is { } fromFile)
        {
            return new ResolvedSetting(Key, fromFile, SettingSource.File, _settingsService.SettingsFilePath, fromFile);
        }

        return new ResolvedSetting(Key, DefaultValue, SettingSource.Default, "built-in default", null);
    }
}
