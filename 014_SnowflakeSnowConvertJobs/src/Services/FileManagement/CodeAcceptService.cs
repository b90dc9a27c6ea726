using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.FileManagement;

/// <summary>
/// Represents a successfully accepted entry, pairing the artifact identity
/// with its destination path.
/// </summary>
public record AcceptedEntry(string ObjectIdentity, string DestinationPath);

/// <summary>
/// Represents an error that occurred while accepting a specific object.
/// </summary>
public class ObjectAcceptError
{
    /// <summary>
    /// The artifact identity of the object that failed.
    /// </summary>
    public required string ObjectIdentity { get; set; }

    /// <summary>
    /// The error message describing why the accept failed.
    /// </summary>
    public required string ErrorMessage { get; set; }
}

/// <summary>
/// Service for accepting converted artifact files from the Jobs output
/// and copying them into the Snowflake project directory.
/// </summary>
public partial class CodeAcceptService : ICodeAcceptService
{
    /// <inheritdoc />
    public Result<CodeAcceptResult> AcceptLatestArtifacts(
        string artifactsPath,
        string snowflakePath,
        IReadOnlySet<string> reportFileNames)
    {
        if (!Directory.Exists(artifactsPath))
        {
            return Result<CodeAcceptResult>.Failure("CAC0001", ("ArtifactsPath", artifactsPath));
        }

        if (!ResolveLatestArtifactFiles(artifactsPath)
            .TryRead(out var allLatestFiles, out var error))
        {
            return Result<CodeAcceptResult>.Failure(error);
        }

        var latestFiles = FilterByReport(allLatestFiles, reportFileNames);
        // If nothing survives the report filter, this counts as a failure and no files are copied.
        if (latestFiles.Count == 0)
        {
            return Result<CodeAcceptResult>.Failure("CAC0002", ("ArtifactsPath", artifactsPath));
        }

        var result = CopyFilesToSnowflake(latestFiles, snowflakePath);
        return Result<CodeAcceptResult>.Success(result);
    }

    /// <summary>
    /// Filters the latest artifact file mapping so only objects whose current name
    /// appears in the report's ReportFilesImported are included.
    /// If an object was renamed (e.g. cloned proc with a new name), it won't be in
    /// ReportFilesImported and will be skipped.
    /// </summary>
    internal static IReadOnlyDictionary<string, string> FilterByReport(
        IReadOnlyDictionary<string, string> latestFiles,
        IReadOnlySet<string> reportFileNames)
    {
        Dictionary<string, string> filtered = new(StringComparer.OrdinalIgnoreCase);
        foreach (var (objectIdentity, sourceFile) in latestFiles)
        {
            // Paths are normalized to forward slashes before the lookup, so Windows paths still
            // match the report entries.
            string relativePath = NormalizePath(BuildSnowflakeRelativePath(objectIdentity, sourceFile));
            // Whether this match ignores case depends on the comparer of the set the caller passes
            // in.
            if (reportFileNames.Contains(relativePath))
            {
                filtered[objectIdentity] = sourceFile;
            }
        }
        return filtered;
    }

    /// <summary>
    /// Walks the artifacts directory tree and resolves the latest converted
    /// source output file per object identity.
    /// </summary>
    internal static Result<IReadOnlyDictionary<string, string>> ResolveLatestArtifactFiles(string artifactsPath)
    {
        try
        {
            Dictionary<string, string> latestFileByObject = new(StringComparer.OrdinalIgnoreCase);
            foreach (var timestampDir in FindTimestampDirectories(artifactsPath))
            {
                string relativePath = Path.GetRelativePath(artifactsPath, timestampDir);
                // Both separator kinds are split so the layout is read the same way whether the
                // path uses backslashes or forward slashes.
                string[] segments = relativePath.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

                // An object needs at least one identity segment ahead of the artifact folder and
                // the timestamp, so paths with fewer than three segments are skipped.
                if (IsExcludedPath(segments) || segments.Length < 3)
                    continue;

                // The last two segments are dropped, leaving the identity. For example
                // "Db/Schema/Proc/run1/20240101.120000" gives identity "Db/Schema/Proc".
                string objectIdentity = Path.Combine(segments[..^2]);

                foreach (var file in Directory.EnumerateFiles(timestampDir, "*.sql"))
                {
                    // The timestamp has a fixed width of eight digits, a dot and six digits, so
                    // ordinal string order is also chronological order.
                    string fileTimestamp = segments[^1];
                    if (!latestFileByObject.TryGetValue(objectIdentity, out var existing))
                    {
                        latestFileByObject[objectIdentity] = file;
                        continue;
                    }

                    // The stored timestamp is recovered from the stored file's own path because
                    // the dictionary keeps only the file, not its timestamp.
                    string existingTimestamp = ExtractTimestamp(existing, artifactsPath);
                    // A file wins only when its timestamp is strictly later. On a tie, the file
                    // that was enumerated first is kept.
                    if (string.Compare(fileTimestamp, existingTimestamp, StringComparison.Ordinal) > 0)
                        latestFileByObject[objectIdentity] = file;
                }
            }

            return Result<IReadOnlyDictionary<string, string>>.Success(latestFileByObject);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return Result<IReadOnlyDictionary<string, string>>.Failure("CAC0004", ("Error", ex.Message));
        }
    }

    /// <summary>
    /// Copies the resolved SQL files from artifacts into the Snowflake output directory
    /// with a flat structure (Database/Schema/CodeFile.sql). Per-object failures are
    /// captured in the result instead of aborting the entire operation.
    /// </summary>
    private static CodeAcceptResult CopyFilesToSnowflake(
        IReadOnlyDictionary<string, string> latestFiles,
        string snowflakePath)
    {
        CodeAcceptResult acceptResult = new();

        foreach (var (objectIdentity, sourceFile) in latestFiles)
        {
            try
            {
                string relativePath = BuildSnowflakeRelativePath(objectIdentity, sourceFile);
                string destPath = Path.Combine(snowflakePath, relativePath);

                string? destDir = Path.GetDirectoryName(destPath);
                if (destDir is not null)
                {
                    Directory.CreateDirectory(destDir);
                }

                // An existing file at the destination is replaced. When two objects map to the
                // same file name, the one copied last wins.
                File.Copy(sourceFile, destPath, overwrite: true);
                acceptResult.Accepted++;
                acceptResult.AcceptedEntries.Add(new AcceptedEntry(objectIdentity, relativePath));
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                acceptResult.Failed++;
                acceptResult.Errors.Add(new ObjectAcceptError
                {
                    ObjectIdentity = objectIdentity,
                    ErrorMessage = ex.Message
                });
            }
        }

        return acceptResult;
    }

    /// <summary>
    /// Builds the Snowflake relative path (Database/Schema/FileName.sql) from the
    /// object identity and source file.
    /// </summary>
    internal static string BuildSnowflakeRelativePath(string objectIdentity, string sourceFile)
    {
        // The last identity segment is dropped, and the source file name takes its place. For
        // example "Db/Schema/Proc" with "x.sql" gives "Db/Schema/x.sql".
        string[] parts = objectIdentity.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        // With a one-segment identity, this combines nothing and returns an empty string, so the
        // file lands at the root of the target.
        string dirPath = Path.Combine(parts[..^1]);
        string fileName = Path.GetFileName(sourceFile);
        return Path.Combine(dirPath, fileName);
    }

    private static IEnumerable<string> FindTimestampDirectories(string artifactsPath) =>
        Directory.EnumerateDirectories(artifactsPath, "*", SearchOption.AllDirectories)
            .Where(dir => TimestampPattern().IsMatch(Path.GetFileName(dir)));

    private static string ExtractTimestamp(string filePath, string artifactsPath)
    {
        string relativePath = Path.GetRelativePath(artifactsPath, filePath);
        string[] segments = relativePath.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        return segments.Length >= 2 ? segments[^2] : string.Empty;
    }

    private static readonly string[] ExcludedDirectories = ["source_raw", "source_raw_Processed"];

    /// <summary>
    /// Only the first segment is checked against the raw source folders, while the ignored names
    /// are checked in every segment.
    /// </summary>
    private static bool IsExcludedPath(string[] segments) =>
        segments.Length > 0 &&
        (ExcludedDirectories.Any(excluded => segments[0].Equals(excluded, StringComparison.OrdinalIgnoreCase)) ||
         segments.Any(s => Project.ProjectPaths.IgnoredNames.Contains(s)));

    /// <summary>
    /// Normalizes a filesystem path to use forward slashes so it matches
    /// artifact relative paths in <c>_report.json</c>.
    /// </summary>
    internal static string NormalizePath(string path) => path.Replace('\\', '/');

    [GeneratedRegex(@"^\d{8}\.\d{6}$")]
    private static partial Regex TimestampPattern();
}
