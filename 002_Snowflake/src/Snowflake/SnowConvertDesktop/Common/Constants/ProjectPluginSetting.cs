namespace Snowflake.SnowConvertDesktop.Common.Constants;

/// <summary>
/// Static reader for plugin settings, resolved from an explicit start directory.
/// </summary>
public static class ProjectPluginSetting
{
    /// <summary>
    /// Read the string value at <paramref name="key"/> from the plugin settings
    /// found from <paramref name="startDirectory"/>.
    /// </summary>
    public static string? Read(string startDirectory, string key)
    {
        // Settings are looked up again from startDirectory on each call; nothing is cached here,
        // and a missing key gives null.
        return ProjectPluginSettings.Find(startDirectory).Get(key);
    }
}
