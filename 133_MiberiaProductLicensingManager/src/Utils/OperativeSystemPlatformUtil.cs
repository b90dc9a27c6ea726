namespace Miberia.Product.Licensing.Manager.Utils;

/// <summary>
/// Per-platform locations for the product's data.
/// </summary>
public static class OperativeSystemPlatformUtil
{
    /// <summary>
    /// The user's application data folder: %APPDATA% on Windows, ~/Library/Application Support on
    /// macOS, $XDG_CONFIG_HOME or ~/.config elsewhere.
    /// </summary>
    public static string GetApplicationDataFolder()
    {
        if (OperatingSystem.IsMacOS())
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Library", "Application Support");
        }

        var folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify);
        if (string.IsNullOrEmpty(folder))
        {
            folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
        }

        return folder;
    }
}
