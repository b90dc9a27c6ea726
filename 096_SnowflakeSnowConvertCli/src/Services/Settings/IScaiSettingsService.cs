using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Settings;

/// <summary>
/// Service contract for reading and writing scai.config.json settings.
/// </summary>

public interface IScaiSettingsService
{
    /// <summary>
    /// Returns the absolute path where settings are stored.
    /// </summary>
    string SettingsFilePath { get; }

    /// <summary>
    /// Returns the current settings, with env var overriding persisted file value.
    /// </summary>
    ScaiSettings GetSettings();

    /// <summary>
    /// Persists the provided settings and returns success or failure.
    /// </summary>
    Result Save(ScaiSettings settings);

    /// <summary>
    /// Creates the settings directory and a default config file if they do not exist.
    /// </summary>
    void EnsureSettingsFileExists();
}
