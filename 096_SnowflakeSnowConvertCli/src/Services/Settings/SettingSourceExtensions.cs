namespace Snowflake.SnowConvert.Cli.Services.Settings;

/// <summary>
/// The wire strings of <see cref="SettingSource"/> used in console and JSON output.
/// </summary>
public static class SettingSourceExtensions
{
    public static string ToCanonicalString(this SettingSource source) => source switch
    {
        SettingSource.Env => "env",
        SettingSource.File => "file",
        SettingSource.BuiltIn => "built-in",
        SettingSource.Default => "default",
        SettingSource.Unset => "unset",
        _ => throw new ArgumentOutOfRangeException(nameof(source), source, "Unknown SettingSource value.")
    };
}
