using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Services.Settings;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Auto-update is off when <c>--no-auto-update</c> was passed, when <c>SCAI_AUTO_UPDATE</c> is
/// false, or when the settings file holds <c>autoUpdate=false</c> (in that order of precedence).
/// </summary>
public sealed class AutoUpdatePolicy : IAutoUpdatePolicy
{
    internal const string EnvironmentVariableName = "SCAI_AUTO_UPDATE";

    private readonly GlobalOptions _globalOptions;
    private readonly IScaiSettingsService _settingsService;

    public AutoUpdatePolicy(GlobalOptions globalOptions, IScaiSettingsService settingsService)
    {
        _globalOptions = globalOptions;
        _settingsService = settingsService;
    }

    /// <inheritdoc />
    public bool IsDisabled()
    {
        if (_globalOptions.NoAutoUpdate)
        {
            return true;
        }

        var environmentValue = Environment.GetEnvironmentVariable(EnvironmentVariableName)?.Trim();
        if (!string.IsNullOrEmpty(environmentValue) && bool.TryParse(environmentValue, out var enabledByEnvironment))
        {
            return !enabledByEnvironment;
        }

        return _settingsService.GetSettings().AutoUpdate == false;
    }
}
