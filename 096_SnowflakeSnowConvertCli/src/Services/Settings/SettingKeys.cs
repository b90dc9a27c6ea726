namespace Snowflake.SnowConvert.Cli.Services.Settings;

/// <summary>
/// Canonical setting keys. File persistence is handled by <see cref="ScaiSettingsFile"/>.
/// </summary>
public static class SettingKeys
{
    /// <summary>
    /// Key names as written in scai.config.json.
    /// </summary>
    public const string AutoUpdate = "autoUpdate";
    public const string Channel = "channel";
}
