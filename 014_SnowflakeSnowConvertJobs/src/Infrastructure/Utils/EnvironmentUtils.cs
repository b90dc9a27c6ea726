using System.Runtime.InteropServices;
using Snowflake.SnowConvert.Jobs.Services;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

public static class EnvironmentUtils
{
    private static class ConfigConstants
    {
        // Directory names
        internal const string DotSnowflakeFolder = ".snowflake";
        internal const string SnowflakeFolder = "snowflake";
        internal const string ScaiSubDir = "scai";

        // Environment variables
        internal const string XdgConfigHomeVar = "XDG_CONFIG_HOME";
        internal const string SnowflakeHomeVar = "SNOWFLAKE_HOME";

        // Relative paths
        internal const string ConfigSubfolder = ".config";
    }

    /// <summary>
    /// Resolves the per-user application data directory root on both Windows and Unix. Sans-io:
    /// reads the platform base folders, then delegates. Fails (INT0009) only when no non-empty,
    /// fully-qualified directory can be resolved from them — callers should surface a clear
    /// startup error rather than falling back to a relative or empty directory.
    /// </summary>
    public static Result<string> GetApplicationDataDirectory()
    {
        // DoNotVerify returns the path even if the folder does not exist yet, so a first run on a
        // clean profile still resolves.
        return GetApplicationDataDirectory(
            RuntimeInformation.IsOSPlatform(OSPlatform.OSX),
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify));
    }

    internal static Result<string> GetApplicationDataDirectory(
        bool isMacOS,
        string? userProfile,
        string? applicationData)
    {
        // Per-user application data on .NET Core:
        //   - Windows  = %APPDATA%
        //   - Linux    = $XDG_CONFIG_HOME or ~/.config (per XDG Base Directory spec)
        //   - macOS    = ~/.config            (mirrors the Linux layout, not Apple's
        //                                       ~/Library/Application Support)
        var directory = isMacOS
            ? string.IsNullOrEmpty(userProfile) ? null : Path.Combine(userProfile, ConfigConstants.ConfigSubfolder)
            : applicationData;

        // A relative or empty result is rejected so that config is never written relative to the
        // current directory.
        if (!string.IsNullOrEmpty(directory) && Path.IsPathFullyQualified(directory))
        {
            return Result<string>.Success(directory);
        }

        return Result<string>.Failure(
            "INT0009",
            $"Resolved user data directory: '{directory}'");
    }

    /// <summary>
    /// Ensures the directory for the specified file path exists, creating it if necessary.
    /// </summary>
    /// <param name="filePath">The file path whose directory should be ensured to exist</param>
    public static void EnsureDirectoryExists(string filePath)
    {
        var directoryPath = Path.GetDirectoryName(filePath);
        // A bare file name has no directory part, so nothing is created and the current directory
        // is used.
        if (!string.IsNullOrEmpty(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }
    }

    /// <summary>
    /// Gets the path to the configuration directory based on the user's home directory.
    /// </summary>
    public static string GetScaiConfigDirectory()
    {
        return GetScaiConfigDirectory(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
    }

    /// <summary>
    /// Gets the path to the configuration directory using the given home-directory provider.
    /// </summary>
    public static string GetScaiConfigDirectory(IHomeDirectoryProvider homeDirectoryProvider)
    {
        return GetScaiConfigDirectory(homeDirectoryProvider.ResolveHomeDirectory());
    }

    /// <summary>
    /// Gets the path to the configuration directory based on the specified home directory.
    /// </summary>
    /// <param name="homeDirectoryPath">The user's home directory path, or null/empty to use the default</param>
    /// <returns>Path to the SCAI configuration directory with platform-aware logic</returns>
    public static string GetScaiConfigDirectory(string homeDirectoryPath)
    {
        var snowflakeDir = GetSnowflakeConfigDirectory(homeDirectoryPath);

        // Fallback to legacy .snowflake if snowflake config doesn't exist
        snowflakeDir ??= Path.Combine(string.IsNullOrEmpty(homeDirectoryPath) ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) : homeDirectoryPath, ConfigConstants.DotSnowflakeFolder);

        return Path.Combine(snowflakeDir, ConfigConstants.ScaiSubDir);
    }

    /// <summary>
    /// Gets all possible SCAI config directories in priority order.
    /// Returns ALL candidate directories where SCAI config might exist, whether or not they exist on disk.
    /// </summary>
    /// <param name="homeDirectoryPath">The user's home directory path, or null/empty to use the default</param>
    /// <returns>List of candidate SCAI config directories, without duplicates</returns>
    public static IReadOnlyList<string> GetScaiConfigDirectoryCandidates(string homeDirectoryPath)
    {
        var candidates = new List<string>();

        // 1. SNOWFLAKE_HOME environment variable (highest priority)
        var snowflakeHome = Environment.GetEnvironmentVariable(ConfigConstants.SnowflakeHomeVar);
        // SNOWFLAKE_HOME is added even if it does not exist on disk; candidates are paths, not
        // checks.
        if (!string.IsNullOrEmpty(snowflakeHome))
        {
            candidates.Add(snowflakeHome);
        }

        // 2. Legacy ~/.snowflake (all platforms)
        var homeDir = string.IsNullOrEmpty(homeDirectoryPath)
            ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)
            : homeDirectoryPath;

        if (!string.IsNullOrEmpty(homeDir))
        {
            candidates.Add(Path.Combine(homeDir, ConfigConstants.DotSnowflakeFolder));
        }

        // 3. Platform-specific standard config directory
        var platformConfigDir = GetPlatformSpecificConfigDirectory(homeDirectoryPath);
        if (!string.IsNullOrEmpty(platformConfigDir))
        {
            candidates.Add(platformConfigDir);
        }

        // Convert directory paths to SCAI config directory paths
        var scaiConfigDirs = candidates.Select(dir => Path.Combine(dir, ConfigConstants.ScaiSubDir)).ToList();

        // Remove duplicates, preserving order
        return scaiConfigDirs.Distinct(RuntimeInformation.IsOSPlatform(OSPlatform.Linux)
            ? StringComparer.Ordinal
            : StringComparer.OrdinalIgnoreCase).ToList();
    }

    /// <summary>
    /// Gets the snowflake config directory path (parent of .snowflake or platform-specific equivalent)
    /// </summary>
    /// <param name="homeDirectoryPath">The user's home directory path, or null/empty to use the default</param>
    /// <returns>
    /// The first existing directory of SNOWFLAKE_HOME and ~/.snowflake, otherwise the
    /// platform-specific config directory, or null on an unknown platform
    /// </returns>
    /// <remarks>
    /// Used for backward compatibility with existing SCAI configurations.
    /// Checks candidates in the same priority order as GetScaiConfigDirectoryCandidates.
    /// </remarks>
    public static string? GetSnowflakeConfigDirectory(string? homeDirectoryPath)
    {
        // 1. Check SNOWFLAKE_HOME environment variable (highest priority)
        var snowflakeHome = Environment.GetEnvironmentVariable(ConfigConstants.SnowflakeHomeVar);
        // Unlike the candidate list, SNOWFLAKE_HOME is used here only when the folder exists;
        // otherwise the search falls through.
        if (!string.IsNullOrEmpty(snowflakeHome) && Directory.Exists(snowflakeHome))
        {
            return snowflakeHome;
        }

        // 2. Check ~/.snowflake (all platforms)
        var homeDir = string.IsNullOrEmpty(homeDirectoryPath)
            ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)
            : homeDirectoryPath;
        if (!string.IsNullOrEmpty(homeDir))
        {
            var homeSnowflakeDir = Path.Combine(homeDir, ConfigConstants.DotSnowflakeFolder);
            if (Directory.Exists(homeSnowflakeDir))
            {
                return homeSnowflakeDir;
            }
        }

        // 3. Check platform-specific standard config directory
        var platformConfigDir = GetPlatformSpecificConfigDirectory(homeDirectoryPath);
        // Returned without an existence check, so callers may get a folder that does not exist
        // yet.
        return platformConfigDir;
    }

    /// <summary>
    /// Gets the platform-specific snowflake config directory, independent of whether the
    /// folder currently exists on disk, keeping this helper a pure path resolver.
    /// </summary>
    private static string? GetPlatformSpecificConfigDirectory(string? homeDirectoryPath)
    {
        // Any platform other than Linux, macOS or Windows maps to null, and the helper then
        // returns null.
        return GetPlatformSpecificConfigDirectory(
            RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? OSPlatform.Linux :
            RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? OSPlatform.OSX :
            RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? OSPlatform.Windows :
                null,
            string.IsNullOrEmpty(homeDirectoryPath) ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) : homeDirectoryPath,
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            Environment.GetEnvironmentVariable(ConfigConstants.XdgConfigHomeVar));
    }

    /// <summary>
    /// Bases the per-user config directory on the operating system's Application Data directory:
    ///   - Linux: XDG_CONFIG_HOME base directory
    ///   - macOS: Library/Application Support directory
    ///   - Windows: Local Application Data directory
    /// </summary>
    internal static string? GetPlatformSpecificConfigDirectory(
        OSPlatform? os,
        string home,
        string localAppData,
        string? xdgConfigHome)
    {
        // This macOS folder is Library/Application Support, unlike GetApplicationDataDirectory,
        // which uses ~/.config on macOS.
        if (os == OSPlatform.Linux) return GetLinuxConfigDirectory(home, xdgConfigHome);
        if (os == OSPlatform.OSX) return GetMacOSConfigDirectory(home);
        if (os == OSPlatform.Windows) return GetWindowsConfigDirectory(localAppData);
        return null;
    }

    /// <summary>
    /// Gets the XDG_CONFIG_HOME or ~/.config/snowflake on Linux.
    /// </summary>
    private static string GetLinuxConfigDirectory(string home, string? xdgConfigHome)
    {
        // An empty XDG_CONFIG_HOME is treated as unset, falling back to ~/.config/snowflake.
        if (!string.IsNullOrEmpty(xdgConfigHome))
        {
            return Path.Combine(xdgConfigHome, ConfigConstants.SnowflakeFolder);
        }

        return Path.Combine(home, ConfigConstants.ConfigSubfolder, ConfigConstants.SnowflakeFolder);
    }

    /// <summary>
    /// Gets the ~/Library/Application Support/snowflake on macOS.
    /// </summary>
    private static string GetMacOSConfigDirectory(string home)
    {
        return Path.Combine(home, "Library", "Application Support", ConfigConstants.SnowflakeFolder);
    }

    /// <summary>
    /// Gets the %LOCALAPPDATA%/snowflake on Windows.
    /// </summary>
    private static string GetWindowsConfigDirectory(string localAppData)
    {
        return Path.Combine(localAppData, ConfigConstants.SnowflakeFolder);
    }
}
