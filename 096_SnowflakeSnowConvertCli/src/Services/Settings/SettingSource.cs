namespace Snowflake.SnowConvert.Cli.Services.Settings;

/// <summary>
/// Where a resolved setting came from (for <c>version</c> <c>Source:</c> output).
/// </summary>
public enum SettingSource
{
    /// <summary>
    /// Listed in order of precedence, from Env down to Unset.
    /// </summary>
    Env = 0,
    File = 1,
    BuiltIn = 2,
    Default = 3,
    Unset = 4
}
