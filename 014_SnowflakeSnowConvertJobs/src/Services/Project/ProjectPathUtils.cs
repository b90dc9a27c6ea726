using System.IO;
using System;
using System.Linq;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Jobs.Controller.Configuration;

namespace Snowflake.SnowConvert.Jobs.Services.Project;

/// <summary>
/// Utility methods for project path discovery and validation.
/// </summary>
public static class ProjectPathUtils
{
    /// <summary>
    /// Both separators are accepted whatever the host OS, so Windows-style input is also checked on
    /// POSIX.
    /// </summary>
    private const char ForwardSlash = '/';
    private const char Backslash = '\\';

    public const string ScaiConfigDir = ".scai";
    public const string LogsDir = "logs";
    public const string PipLogsSubDir = "pip";
    public const string DataLogsSubDir = "data";
    private const string LogFileName = "scai.log";
    private const string ErrorLogFileName = "scai_error.log";
    public const string LogFilePattern = "scai*.log";

    /// <summary>
    /// The path comparison rule: ordinal on POSIX (case-sensitive), ordinal-ignore-case on Windows.
    /// </summary>
    public static StringComparison PlatformPathComparison => PathComparisonFor(OperatingSystem.IsWindows());

    internal static StringComparison PathComparisonFor(bool isWindows) =>
        isWindows ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

    /// <summary>
    /// Returns <c>true</c> if any path segment equals <c>..</c>.
    /// Accepts both <c>/</c> and <c>\</c> as separators for cross-platform input.
    /// </summary>
    public static bool ContainsParentTraversal(string path) =>
        path
            .Split(new[] { ForwardSlash, Backslash }, StringSplitOptions.RemoveEmptyEntries)
            .Contains("..");

    /// <summary>
    /// Returns <c>true</c> for any rooted path: POSIX (<c>/...</c>), Windows-slash (<c>\...</c>), or a fully-qualified
    /// Windows path (<c>C:\...</c>, possibly without a leading backslash). Callers that need a project-root-relative
    /// path can use this to detect absolute-path inputs from any host OS.
    /// </summary>
    public static bool IsRootedPath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }

        // Path.IsPathRooted alone misses "\x" on POSIX, and "/x" is not rooted on every OS, so
        // both leading separators are checked explicitly.
        return path.StartsWith(ForwardSlash)
               || path.StartsWith(Backslash)
               || (path.Length >= 2 && path[1] == ':'
                   && ((path[0] >= 'a' && path[0] <= 'z') || (path[0] >= 'A' && path[0] <= 'Z')))
               || Path.IsPathRooted(path);
    }

    /// <summary>
    /// Finds the project root directory by walking up from the given directory looking for .scai/config/project.yml.
    /// </summary>
    /// <param name="startDirectory">Directory to start searching from.</param>
    /// <returns>The project root directory, or null if not found.</returns>
    public static string? FindProjectRoot(string startDirectory)
    {
        var currentDir = startDirectory;
        while (!string.IsNullOrEmpty(currentDir))
        {
            // Unlike GetCandidateBasePaths, this walk has no depth limit and climbs to the
            // filesystem root.
            var projectYmlPath = Path.Combine(currentDir, ProjectPaths.ProjectYaml);
            if (File.Exists(projectYmlPath))
            {
                return currentDir;
            }

            var parentDir = Directory.GetParent(currentDir)?.FullName;
            // Stops if GetParent returns the same path, which prevents an endless loop. A null
            // parent ends the loop through the while condition.
            if (parentDir == currentDir)
            {
                break;
            }

            currentDir = parentDir;
        }

        return null;
    }

    /// <summary>
    /// Finds a subdirectory by name within a parent directory (case-insensitive).
    /// </summary>
    /// <param name="fileSystem">File system service for directory operations.</param>
    /// <param name="parentPath">Parent directory path to search in.</param>
    /// <param name="directoryName">Subdirectory name to find (case-insensitive).</param>
    /// <param name="logger">Optional logger for error diagnostics.</param>
    /// <returns>Full path to the subdirectory if found, null otherwise.</returns>
    public static string? FindSubdirectory(
        IFileSystemService fileSystem,
        string parentPath,
        string directoryName,
        ILogger? logger = null)
    {
        try
        {
            var subdirs = fileSystem.GetDirectories(parentPath);
            // Matching ignores case on every OS. If names differ only by case, the first one
            // returned wins.
            return subdirs.FirstOrDefault(d =>
                Path.GetFileName(d).Equals(directoryName, StringComparison.OrdinalIgnoreCase));
        }
        catch (Exception ex)
        {
            // Any listing failure, for example a missing directory or a denied read, is reported
            // as "not found" rather than thrown.
            logger?.LogWarning(ex, "Failed to search for directory '{DirectoryName}' in '{ParentPath}'", directoryName, parentPath);
            return null;
        }
    }

    /// <summary>
    /// Resolves the target directory path from command arguments, defaulting to current directory.
    /// </summary>
    /// <param name="pathArg">Optional path argument (null or empty uses current directory).</param>
    /// <returns>Resolved absolute path if successful, Failure if process working directory unavailable.</returns>
    public static Result<string> ResolveTargetDirectory(string? pathArg)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(pathArg))
            {
                // Working directory lookup can fail, for example when the directory was deleted.
                // That failure is returned as-is rather than thrown.
                var directoryResult = ProcessWorkingDirectory.TryGet().TryRead(out var currentDir, out var error);
                if (!directoryResult)
                {
                    return Result<string>.Failure(error!);
                }

                return Result<string>.Success(currentDir);
            }

            // Relative arguments are resolved against the process working directory. Whitespace in
            // the argument is kept.
            return Result<string>.Success(Path.GetFullPath(pathArg));
        }
        catch (Exception ex)
        {
            return Result<string>.Failure(
                "PRJ0002",
                ("Exception", ex.Message));
        }
    }

    /// <summary>
    /// Attempts to infer a project name from a directory path using last folder name.
    /// </summary>
    public static string? TryInferProjectNameFromDirectory(string directoryPath)
    {
        // Trailing separators are removed so that "a/b/" yields "b" rather than an empty name.
        var normalized = directoryPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        if (string.IsNullOrWhiteSpace(normalized))
        {
            return null;
        }

        var root = Path.GetPathRoot(normalized);
        if (!string.IsNullOrWhiteSpace(root))
        {
            var normalizedRoot = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // A bare root such as "C:\" or "/" has no folder name to use, so null is returned.
            if (string.Equals(normalized, normalizedRoot, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
        }

        var directoryName = Path.GetFileName(normalized);
        if (!string.IsNullOrWhiteSpace(directoryName))
        {
            return directoryName;
        }

        return null;
    }

    /// <summary>
    /// Converts a path to forward-slash-separated form for serialization.
    /// Accepts both \ and / separators and normalizes to /.
    /// Does NOT validate against parent traversal or rooted paths;
    /// those checks are the caller's responsibility (e.g. via ContainsParentTraversal).
    /// </summary>
    /// <param name="path">The path to normalize, e.g. "artifacts\sources" or "./artifacts/sources".</param>
    /// <returns>Normalized path with forward slash separators, e.g. "artifacts/sources".</returns>
    public static string ToPosixPath(string path)
    {
        var normalized = path.Trim().Replace('\\', '/');
        // Only a single leading "./" is removed. For example, "././a" gives "./a".
        return normalized.StartsWith("./") ? normalized[2..] : normalized;
    }

    /// <summary>
    /// Gets the path to the .scai directory within a project root.
    /// </summary>
    /// <param name="projectRoot">The project root directory.</param>
    /// <returns>Path to the .scai directory (may not exist on disk).</returns>
    public static string GetScaiConfigDirectory(string projectRoot)
    {
        return Path.Combine(projectRoot, ScaiConfigDir);
    }

    /// <summary>
    /// Validates that a directory exists on disk.
    /// </summary>
    /// <param name="path">Path to validate.</param>
    /// <returns>Success if the directory exists, Failure otherwise.</returns>
    public static Result ValidateDirectoryExists(string path)
    {
        if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
        {
            // A null path is shown as "(null)" in the error text.
            return Result.Failure("PRJ0010", ("Path", path ?? "(null)"));
        }

        return Result.Success();
    }

    /// <summary>
    /// Validates that a string is a project-root-relative path: rejects rooted paths in any POSIX or
    /// Windows form (<c>/etc</c>, <c>\Windows</c>, <c>C:\Windows</c>) and any path containing a <c>..</c> segment.
    /// </summary>
    /// <param name="path">Path to validate.</param>
    /// <param name="paramName">Parameter name for error display (defaults to "Path").</param>
    /// <returns>Success if path is valid relative path, Failure otherwise.</returns>
    public static Result ValidateRelativePath(string path, string? paramName = null)
    {
        var label = paramName ?? "Path";

        // Rooted check runs first, so "/a/../b" reports the rooted reason, not the traversal one.
        if (IsRootedPath(path))
        {
            return Result.Failure(
                "PRJ0014",
                ("Parameter", label + " must be project-root-relative"),
                ("Path", path));
        }

        if (ContainsParentTraversal(path))
        {
            return Result.Failure(
                "PRJ0014",
                ("Parameter", label + " must not contain '..' segments"),
                ("Path", path));
        }

        return Result.Success();
    }

    /// <summary>
    /// Asserts that an absolute path resolves to a location inside the project root,
    /// following symbolic links at the leaf node so the target must also resolve inside the project root.
    /// </summary>
    public static Result ValidateUnderProjectRoot(string absolutePath, string projectRoot)
    {
        string? reason = null;
        // Whitespace-only inputs fail here and never reach Path.GetFullPath.
        if (string.IsNullOrWhiteSpace(absolutePath) || string.IsNullOrWhiteSpace(projectRoot))
        {
            reason = "absolutePath and projectRoot must be non-empty";
        }
        else
        {
            try
            {
                var fullRoot = Path.GetFullPath(projectRoot);
                // Only the leaf link is followed. Links in parent directories are not resolved by
                // this step.
                var resolvedAbsolute = ResolveLeafLink(absolutePath);
                var fullTarget = Path.GetFullPath(resolvedAbsolute);
                // Trailing separator stops a sibling such as "/proj2" from matching root "/proj"
                // as a prefix.
                var rootWithSep = fullRoot.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                var comparison = PlatformPathComparison;

                // Accept the project root itself or any descendant, using platform-specific case sensitivity
                if (fullTarget.Equals(fullRoot, comparison) ||
                    fullTarget.StartsWith(rootWithSep, comparison))
                {
                    return Result.Success();
                }

                reason = "resolved path is outside project root";
            }
            catch (Exception ex)
            {
                reason = "path resolution failed: " + ex.Message;
            }
        }

        return Result.Failure(
            "PRJ0014",
            ("Path", absolutePath ?? "(null)"),
            ("ProjectRoot", projectRoot ?? "(null)"),
            ("Reason", reason!));
    }

    private static string ResolveLeafLink(string path)
    {
        try
        {
            // GetAttributes throws for a missing path, which is caught below. Any other exception,
            // such as a denied access, reaches the caller's catch.
            if (File.GetAttributes(path).HasFlag(FileAttributes.ReparsePoint))
            {
                // Follows the whole chain to the final target. If no target is returned, the
                // original path is used.
                return File.ResolveLinkTarget(path, returnFinalTarget: true)?.FullName ?? path;
            }
        }
        catch (FileNotFoundException)
        {
            // Path doesn't exist; return as-is for boundary check
        }
        catch (DirectoryNotFoundException)
        {
            // Path doesn't exist; return as-is for boundary check
        }

        return path;
    }

    /// <summary>
    /// Computes the project-root-relative path in forward-slash form and validates the result is under project root.
    /// </summary>
    public static Result<string> ToRelativePosixPath(string projectRoot, string absolutePath)
    {
        // A target outside the root, such as "/other", becomes "../other" and is rejected below.
        // On Windows, a different drive returns the absolute path unchanged, which has no ".."
        // segment.
        var relativePath = Path.GetRelativePath(projectRoot, absolutePath);

        if (ContainsParentTraversal(relativePath) || IsRootedPath(relativePath))
        {
            return Result<string>.Failure(
                "PRJ0014",
                ("Path", absolutePath),
                ("ProjectRoot", projectRoot)
            );
        }

        return Result<string>.Success(ToPosixPath(relativePath));
    }

    /// <summary>
    /// Resolves the log file path from startup options.
    /// The LogFilesDirectory option may contain an absolute directory path or be empty (falls back to user profile).
    /// </summary>
    /// <param name="options">Startup options containing LogFilesDirectory.</param>
    /// <returns>Absolute path to the scai.log file.</returns>
    public static string ResolveLogFilePath(StartupOptions options)
        => ResolveLogFilePathInternal(options, LogFileName);

    public static string ResolveErrorLogFilePath(StartupOptions options)
        => ResolveLogFilePathInternal(options, ErrorLogFileName);

    private static string ResolveLogFilePathInternal(StartupOptions options, string fileName)
    {
        var logDir = ResolveLogsDirectory(options);
        return Path.Combine(logDir, fileName);
    }

    /// <summary>
    /// Resolves the directory that holds the live log files (override or <c>.scai/logs</c>).
    /// Always a ROOT-level location; subdirs (<see cref="PipLogsSubDir"/>) live beneath it.
    /// </summary>
    /// <param name="options">Startup options containing LogFilesDirectory.</param>
    public static string ResolveLogsDirectory(StartupOptions options)
    {
        // Whitespace-only overrides count as unset. Any other value is returned without
        // normalization or validation.
        if (string.IsNullOrWhiteSpace(options.LogFilesDirectory))
        {
            return Path.Combine(EnvironmentUtils.GetScaiConfigDirectory(), LogsDir);
        }
        return options.LogFilesDirectory;
    }

    /// <summary>
    /// Resolves the directory that holds the pip subprocess output logs
    /// (<c>{logsDirectory}/pip/</c>). Created on demand by <see cref="CreatePipLogFilePath"/>.
    /// </summary>
    public static string ResolvePipLogsDirectory(StartupOptions options)
        => Path.Combine(ResolveLogsDirectory(options), PipLogsSubDir);

    /// <summary>
    /// Resolves the data-validation log subdirectory under the configured logs directory (<c>{logsDirectory}/data/</c>).
    /// The directory may not exist until first write.
    /// </summary>
    public static string ResolveDataLogsDirectory(StartupOptions options)
        => Path.Combine(ResolveLogsDirectory(options), DataLogsSubDir);

    /// <summary>
    /// Ensures the data-validation log subdirectory exists and returns its path.
    /// </summary>
    public static string EnsureDataLogsDirectory(StartupOptions options)
    {
        var dir = ResolveDataLogsDirectory(options);
        // CreateDirectory does nothing if the directory already exists, so repeated calls are
        // fine.
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Builds a unique per-subprocess pip log path (creates the parent directory if needed):
    /// <c>{logsDirectory}/pip/pip-{operation}-{packageSlug}-{UTC timestamp}.log</c>.
    /// </summary>
    /// <param name="options">Startup options containing LogFilesDirectory.</param>
    /// <param name="packageName">The package being operated on (e.g. <c>"pip"</c> for a self-upgrade, or a package name).</param>
    /// <param name="operation">Pip operation token (e.g. <c>"install"</c>).</param>
    /// <returns>Absolute path for the pip subprocess log file.</returns>
    public static string CreatePipLogFilePath(StartupOptions options, string packageName, string operation)
    {
        var pipLogsDirectory = ResolvePipLogsDirectory(options);
        Directory.CreateDirectory(pipLogsDirectory);

        var packageSlug = SanitizeFileNameSegment(packageName);
        var operationSlug = SanitizeFileNameSegment(operation);
        // Resolution is one second, so two runs of the same operation on the same package within
        // one second get the same path.
        var timestamp = DateTime.UtcNow.ToString("yyyyMMdd-HHmmss");

        return Path.Combine(pipLogsDirectory, $"pip-{operationSlug}-{packageSlug}-{timestamp}.log");
    }

    private static string SanitizeFileNameSegment(string value)
    {
        // Invalid characters depend on the OS. Windows forbids more, so one name may sanitize
        // differently on each platform.
        var invalid = Path.GetInvalidFileNameChars();
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            if (Array.IndexOf(invalid, chars[i]) >= 0)
            {
                chars[i] = '-';
            }
        }
        return new string(chars);
    }
}
