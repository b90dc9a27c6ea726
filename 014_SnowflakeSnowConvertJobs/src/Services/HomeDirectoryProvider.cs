namespace Snowflake.SnowConvert.Jobs.Services;

/// <summary>
/// The user's home directory: the user profile folder the platform reports, or HOME (USERPROFILE
/// on Windows) when the platform reports none.
/// </summary>
public sealed class HomeDirectoryProvider : IHomeDirectoryProvider
{
    public string ResolveHomeDirectory()
    {
        var profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        if (!string.IsNullOrWhiteSpace(profile))
        {
            return profile;
        }

        var variable = OperatingSystem.IsWindows() ? "USERPROFILE" : "HOME";
        return Environment.GetEnvironmentVariable(variable) ?? string.Empty;
    }
}
