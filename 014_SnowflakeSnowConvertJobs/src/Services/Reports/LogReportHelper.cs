namespace Snowflake.SnowConvert.Jobs.Services.Reports;

using System.Globalization;
using System.IO.Abstractions;
using System.Text;

/// <summary>
/// Shared utilities for building run log files.
///
/// File name format: {PREFIX}.{yyyyMMdd.HHmmss}.log
///   e.g. SC_Assessment_Deployment.20260509.220722.log
///
/// Entry format: [M/d/yyyy h:mm:ss tt] Level: message
///   e.g. [5/9/2026 10:07:22 PM] Info: Log file created at /var/.../SC_Assessment_Deployment.20260509.220722.log
///
/// Levels: Info | Warn
/// </summary>
public static class LogReportHelper
{
    public const string Separator = "========================================";

    public const string LevelInfo = "Info";
    public const string LevelWarn = "Warn";

    public const string UnknownErrorFallback = "Unknown error";
    public const string LogFileExtension = ".log";
    public const string SkippedFileExistsReason = "File already exists (use --overwrite to replace)";

    /// <summary>
    /// The tt marker gives AM/PM, and invariant culture keeps entries the same on every machine.
    /// </summary>
    private const string TimestampFormat = "M/d/yyyy h:mm:ss tt";
    /// <summary>
    /// Lexical order of this format matches time order, which FindLatestFile relies on when it
    /// compares stamps as strings.
    /// </summary>
    private const string FileTimestampFormat = "yyyyMMdd.HHmmss";
    /// <summary>
    /// Upper bound for the collision suffix, so a directory that keeps clashing cannot loop
    /// forever.
    /// </summary>
    private const int MaxCollisionSuffix = 1000;

    /// <summary>
    /// Current UTC time formatted for use in run-specific file names.
    /// </summary>
    public static string GetFileTimestamp() =>
        DateTime.UtcNow.ToString(FileTimestampFormat, CultureInfo.InvariantCulture);

    /// <summary>
    /// Append an Info-level log line.
    /// </summary>
    public static void AppendInfo(StringBuilder sb, DateTime timestamp, string message)
    {
        AppendLine(sb, timestamp, LevelInfo, message);
    }

    /// <summary>
    /// Append a Warn-level log line.
    /// </summary>
    public static void AppendWarn(StringBuilder sb, DateTime timestamp, string message)
    {
        AppendLine(sb, timestamp, LevelWarn, message);
    }

    /// <summary>
    /// Append a log line at an arbitrary <paramref name="level"/>.
    /// </summary>
    public static void AppendLine(StringBuilder sb, DateTime timestamp, string level, string message)
    {
        // The timestamp is printed as given and is not converted, unlike the UTC file-name stamp.
        var formatted = timestamp.ToString(TimestampFormat, CultureInfo.InvariantCulture);
        sb.AppendLine($"[{formatted}] {level}: {message}");
    }

    /// <summary>
    /// Write the body to a run log file under <paramref name="logsDir"/> using the snowconvert
    /// naming convention. Returns the absolute file path. The directory is created on demand.
    /// </summary>
    public static string WriteLogFile(
        IFileSystem fileSystem,
        string logsDir,
        string filePrefix,
        string content)
    {
        // Each call makes a new file and never overwrites an earlier log.
        var (stream, filePath) = CreateTimestampedFile(fileSystem, logsDir, filePrefix, LogFileExtension);
        using (stream)
        using (var writer = new StreamWriter(stream))
        {
            writer.Write(content);
            return filePath;
        }
    }

    /// <summary>
    /// Create a new, uniquely named file under <paramref name="directory"/> with the
    /// <c>{prefix}.{yyyyMMdd.HHmmss}(.{n}){ext}</c> convention, opening it for writing. The
    /// directory is created on demand. The returned stream owns the file — the caller closes it.
    /// </summary>
    public static (FileSystemStream stream, string filePath) CreateTimestampedFile(
        IFileSystem fileSystem,
        string directory,
        string filePrefix,
        string extension)
    {
        // The stamp has one-second resolution, so two runs in the same second share a stem and
        // rely on the suffix.
        fileSystem.Directory.CreateDirectory(directory);
        return CreateNewFile(fileSystem, directory, filePrefix + "." + GetFileTimestamp(), extension);
    }

    /// <summary>
    /// Create a new, uniquely named file under <paramref name="directory"/> with the
    /// <c>{fileStem}(.{n}){ext}</c> naming used by run log files, opening it for writing.
    /// The returned stream owns the file — the caller closes it.
    /// </summary>
    public static (FileSystemStream stream, string filePath) CreateNewFile(
        IFileSystem fileSystem,
        string directory,
        string fileStem,
        string extension)
    {
        // The first try has no suffix, then comes .1, .2 and so on, e.g. X.20260509.220722.log,
        // then X.20260509.220722.1.log.
        for (var collisionSuffix = 0; ; collisionSuffix++)
        {
            // A numeric suffix comes before the extension, which is the three-part form
            // ParseNameKey reads.
            var fileName = collisionSuffix == 0
                ? fileStem + extension
                : $"{fileStem}.{collisionSuffix}{extension}";
            var filePath = fileSystem.Path.Combine(directory, fileName);
            try
            {
                // Exclusive creation: CreateNew fails on an existing file instead of truncating it,
                // and the next collision suffix is tried.
                return (
                    fileSystem.FileStream.New(filePath, FileMode.CreateNew, FileAccess.Write, FileShare.Read),
                    filePath);
            }
            // Retry only when the file really exists, up to MaxCollisionSuffix attempts;
            // any other failure propagates.
            catch (IOException)
                when (collisionSuffix < MaxCollisionSuffix && fileSystem.File.Exists(filePath))
            {
                // Name already taken — try the next suffix.
            }
        }
    }

    /// <summary>
    /// Find the most recent log file in <paramref name="directory"/>
    /// matching <c>{filePrefix}.*{extension}</c>. Files are ordered by
    /// timestamp first and sequence second (newest first), so run-specific
    /// filenames with a shared prefix always resolve to the most recent one.
    /// Returns the absolute file path, or
    /// <c>null</c> when the directory does not exist or contains no matches.
    /// </summary>
    public static string? FindLatestFile(
        IFileSystem fileSystem,
        string directory,
        string filePrefix,
        string extension)
    {
        // A missing directory means null, not an exception.
        if (!fileSystem.Directory.Exists(directory))
        {
            return null;
        }

        // The wildcard can also match names that do not follow the format; those sort by their
        // whole middle part with sequence 0.
        return fileSystem.Directory
            .GetFiles(directory, filePrefix + ".*" + extension, SearchOption.TopDirectoryOnly)
            .Where(path => path.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
            .Select(path => (path, Key: ParseNameKey(fileSystem.Path.GetFileName(path), filePrefix, extension)))
            .OrderByDescending(file => file.Key.Stamp, StringComparer.Ordinal)
            .ThenByDescending(file => file.Key.Sequence)
            .Select(file => file.path)
            .FirstOrDefault();
    }

    /// <summary>
    /// Parse <c>{prefix}.{yyyyMMdd.HHmmss}.log</c> or
    /// <c>{prefix}.{yyyyMMdd.HHmmss}.{sequence}.log</c> into a sort key: the
    /// timestamp plus an integer sequence (0 when absent or malformed).
    /// </summary>
    private static (string Stamp, int Sequence) ParseNameKey(string fileName, string filePrefix, string extension)
    {
        // This assumes the name starts with the prefix plus a dot and ends with the extension,
        // which the search pattern in FindLatestFile ensures.
        var middle = fileName[(filePrefix.Length + 1)..^extension.Length];
        var parts = middle.Split('.');
        // NumberStyles.None rejects signs and spaces, so "20260509.220722.-1" takes the fallback
        // branch.
        if (parts.Length != 3 ||
            !int.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out var sequence))
        {
            // A suffix-less name also lands here, e.g. "20260509.220722" gives stamp
            // "20260509.220722" and sequence 0.
            return (middle, 0);
        }

        return ($"{parts[0]}.{parts[1]}", sequence);
    }
}
