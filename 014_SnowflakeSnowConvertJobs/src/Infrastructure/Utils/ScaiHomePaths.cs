using System;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

/// <summary>
/// Resolves the locations scai stores its user-level files in.
///
/// A file that is still at an older location is *adopted*: it is moved to the new directory.
/// When the move is not possible, because the scai home is read-only or a concurrent scai already
/// adopted the file, the old file is still there and is read from. For connection files a symbolic
/// link is left behind at the old location when the platform supports one.
/// </summary>
public static class ScaiHomePaths
{
    public const string ConnectionsDirectoryName = "connections";
    public const string LegacySnowctDirectoryName = "snowct";
    public const string LegacyUserDirectoryName = ".scai";

    /// <summary>
    /// Returns where to read or write a connection file named <paramref name="fileName"/>.
    /// </summary>
    public static string AdoptConnectionFile(string homeDirectory, string fileName, ILogger? logger = null)
    {
        // The connection file always ends up under the scai config directory; only its legacy
        // source depends on whether a Snowflake config directory exists.
        var destination = Path.Combine(EnvironmentUtils.GetScaiConfigDirectory(homeDirectory), ConnectionsDirectoryName, fileName);
        var snowflakeDirectory = EnvironmentUtils.GetSnowflakeConfigDirectory(homeDirectory);
        if (snowflakeDirectory is null)
        {
            // Without a Snowflake config directory there is no legacy location to adopt from, so
            // the new path is returned even if no file exists there yet.
            return destination;
        }

        return AdoptFile(Path.Combine(snowflakeDirectory, LegacySnowctDirectoryName, fileName), destination, logger, linkLegacy: true);
    }

    /// <summary>
    /// Returns where to read or write a user file named <paramref name="fileName"/>, looking at
    /// the directory scai stores its files under first and then at its legacy locations.
    /// </summary>
    public static string AdoptUserFile(string homeDirectory, string fileName, ILogger? logger = null)
    {
        var destination = Path.Combine(EnvironmentUtils.GetScaiConfigDirectory(homeDirectory), fileName);
        if (File.Exists(destination))
        {
            return destination;
        }

        // An empty home falls back to the user profile so the dot-directory candidate can still be
        // built; the config directory candidates are still asked with the original value.
        var effectiveHomeDirectory = string.IsNullOrEmpty(homeDirectory)
            ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)
            : homeDirectory;
        // The destination itself is filtered out, compared by full path and ordinal case, so a
        // candidate that resolves to the same file is never moved onto itself.
        var legacyCandidates = EnvironmentUtils.GetScaiConfigDirectoryCandidates(homeDirectory)
            .Select(directory => Path.Combine(directory, fileName))
            .Where(path => !string.Equals(Path.GetFullPath(path), Path.GetFullPath(destination), StringComparison.Ordinal));
        if (!string.IsNullOrEmpty(effectiveHomeDirectory))
        {
            // The home dot-directory is appended last, so it is only used when none of the config
            // directory candidates holds the file.
            legacyCandidates = legacyCandidates.Append(Path.Combine(effectiveHomeDirectory, LegacyUserDirectoryName, fileName));
        }

        // The first existing candidate wins; later candidates are left untouched even when they
        // also exist.
        var legacy = legacyCandidates.FirstOrDefault(File.Exists);
        return legacy is not null ? AdoptFile(legacy, destination, logger) : destination;
    }

    /// <summary>
    /// Returns where to read or write the file at <paramref name="legacy"/> once it has been
    /// adopted to <paramref name="destination"/>, i.e. <paramref name="destination"/> after the move
    /// (which is also where the file already lives once the move has happened). When the move is
    /// not possible, because the scai home is read-only or another scai already adopted the file,
    /// <paramref name="legacy"/> is returned and the operation proceeds from the still-present file.
    /// </summary>
    public static string AdoptFile(string legacy, string destination, ILogger? logger = null, bool linkLegacy = false)
    {
        // A file already at the destination takes precedence over any legacy copy, which is then
        // neither moved nor read.
        if (File.Exists(destination))
        {
            if (linkLegacy)
            {
                // The link is attempted on every call, not just after a move, so a legacy address
                // that was missing earlier gets its link later.
                LinkLegacyToDestination(legacy, destination, logger);
            }

            return destination;
        }

        if (!File.Exists(legacy))
        {
            // No legacy file either: nothing to adopt.
            return destination;
        }

        try
        {
            var directory = Path.GetDirectoryName(destination);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // File.Move does not overwrite, so if another process created the destination between
            // the check and the move this throws and the legacy file is returned instead.
            File.Move(legacy, destination);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            // When a concurrent scai already moved the file, only the destination is left to read.
            if (!File.Exists(legacy) && File.Exists(destination))
            {
                return destination;
            }

            // The home is read-only or the move failed otherwise: keep using the
            // legacy file in place.
            logger?.LogWarning(e, "Could not move {Legacy} to {Destination}; reading the legacy file", legacy, destination);
            // The caller reads the legacy file in this case, so it has to stay where it is.
            return legacy;
        }

        if (linkLegacy)
        {
            LinkLegacyToDestination(legacy, destination, logger);
        }

        return destination;
    }

    private static void LinkLegacyToDestination(string legacy, string destination, ILogger? logger)
    {
        // Point the legacy address at the adopted file so builds that still read from the old
        // location see it.
        var legacyFile = new FileInfo(legacy);
        // LinkTarget catches a dangling link that Exists reports as absent; creating a link over
        // it would fail.
        if (legacyFile.Exists || legacyFile.LinkTarget is not null || legacyFile.DirectoryName is null || !Directory.Exists(legacyFile.DirectoryName))
        {
            // Something is already there or its directory is gone.
            return;
        }

        try
        {
            File.CreateSymbolicLink(legacy, destination);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or PlatformNotSupportedException)
        {
            // The content already lives at the new location; only the old address stops resolving.
            logger?.LogWarning(e, "Could not link {Legacy} to {Destination}; older scai builds will not see it", legacy, destination);
        }
    }
}
