using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Lists and removes the CLI versions extracted under the user-local install root. A version is
/// installed when <c>base/&lt;version&gt;/</c> holds the extracted CLI: the launcher binary
/// (<see cref="ScaiLayout.BinRelativePath"/>) or the <c>snowconvert-cli/</c> folder. The directory's
/// last write time is its last activation (the update flow refreshes it on every activation).
/// </summary>
public sealed class LocalVersionService : ILocalVersionService
{
    private const string ExtractedMarkerDir = "snowconvert-cli";
    private const string StagingDirPrefix = ".scai-staging-";

    private readonly ILogger<LocalVersionService> _logger;

    public LocalVersionService(ILogger<LocalVersionService> logger)
    {
        _logger = logger;
    }

    /// <inheritdoc />
    public IReadOnlyList<LocalVersion> GetInstalledVersions(string baseDir)
    {
        if (string.IsNullOrWhiteSpace(baseDir) || !Directory.Exists(baseDir))
        {
            return [];
        }

        var versions = new List<LocalVersion>();
        foreach (var directory in Directory.EnumerateDirectories(baseDir))
        {
            var name = Path.GetFileName(directory);
            // A directory whose name is not a version is not a CLI install (staging folders, files
            // left by other tools).
            if (name.StartsWith(StagingDirPrefix, StringComparison.Ordinal)
                || !IsExtracted(directory)
                || !VersionUtils.TryParseSemanticVersion(name, out var semVer))
            {
                continue;
            }

            versions.Add(new LocalVersion(
                VersionString: name,
                SemVer: semVer,
                DirectoryPath: Path.GetFullPath(directory),
                LastActivated: Directory.GetLastWriteTimeUtc(directory)));
        }

        return versions;
    }

    /// <inheritdoc />
    public bool IsVersionInstalled(string baseDir, string version)
    {
        var name = Unquote(version);
        if (string.IsNullOrWhiteSpace(baseDir) || string.IsNullOrEmpty(name) || !IsPlainDirectoryName(name))
        {
            return false;
        }

        return IsExtracted(Path.Combine(baseDir, name));
    }

    /// <inheritdoc />
    public Result<(string DirectoryPath, long ReclaimedBytes)> PrepareRemoval(string baseDir, string version)
    {
        var name = Unquote(version);
        var match = GetInstalledVersions(baseDir)
            .FirstOrDefault(v => string.Equals(v.VersionString, name, StringComparison.Ordinal));

        // Only a name that is listed as installed resolves, so "..", absolute paths and the like
        // never reach the deletion.
        if (match is null || !IsPlainDirectoryName(name))
        {
            return Result<(string, long)>.Failure("UPD0014", ("version", version), ("installRoot", baseDir));
        }

        var fullBase = Path.TrimEndingDirectorySeparator(Path.GetFullPath(baseDir));
        var directoryPath = Path.GetFullPath(match.DirectoryPath);
        if (!string.Equals(Path.GetDirectoryName(directoryPath), fullBase, StringComparison.Ordinal))
        {
            return Result<(string, long)>.Failure("UPD0014", ("version", version), ("installRoot", baseDir));
        }

        return Result<(string, long)>.Success((directoryPath, MeasureBytes(new DirectoryInfo(directoryPath))));
    }

    /// <inheritdoc />
    public Result DeleteVersion(string directoryPath)
    {
        try
        {
            Directory.Delete(directoryPath, recursive: true);
            return Result.Success();
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            _logger.LogWarning(ex, "Failed to remove version directory {Directory}", directoryPath);
            return Result.Failure("UPD0011", ("version", Path.GetFileName(directoryPath)), ("error", ex.Message));
        }
    }

    private static bool IsExtracted(string versionDirectory) =>
        Directory.Exists(versionDirectory)
        && (File.Exists(Path.Combine(versionDirectory, ScaiLayout.BinRelativePath))
            || File.Exists(Path.Combine(versionDirectory, ScaiLayout.BinExeRelativePath))
            || Directory.Exists(Path.Combine(versionDirectory, ExtractedMarkerDir)));

    private static string Unquote(string? version) => (version ?? string.Empty).Trim().Trim('"', '\'');

    private static bool IsPlainDirectoryName(string name) =>
        name is not ("." or "..")
        && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
        && name.IndexOfAny([Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar]) < 0;

    /// <summary>Sums file lengths without following symbolic links out of the directory.</summary>
    private static long MeasureBytes(DirectoryInfo directory)
    {
        long total = 0;
        foreach (var entry in directory.EnumerateFileSystemInfos())
        {
            if (entry.LinkTarget is not null)
            {
                continue;
            }

            total += entry switch
            {
                FileInfo file => file.Length,
                DirectoryInfo child => MeasureBytes(child),
                _ => 0
            };
        }

        return total;
    }
}
