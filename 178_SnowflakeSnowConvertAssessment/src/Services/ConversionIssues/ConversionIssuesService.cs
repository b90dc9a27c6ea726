/*
 * Builds the conversion-issues dataset for a project by reading the code unit registry, pairing
 * each in-scope unit with its source SQL and converted files, and handing them to the aggregator.
 * Reviewer updates from an optional JSON file are applied to the aggregated rows before anything
 * is written. The JSON dataset is always written under artifacts/assessment. The Jira CSV and a
 * zip holding the CSV plus any referenced package files are written only when at least one
 * distinct pair exists. Every resolved path is checked against the project root, and all failures
 * come back as Result values rather than exceptions.
 */
using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.ConversionIssues;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// Generates the conversion-issues artifact bundle from the registry and the converted output.
/// </summary>
public sealed class ConversionIssuesService : IConversionIssuesService
{
    /// <summary>Model file name.</summary>
    public const string JsonFileName = "conversion-issues.json";

    /// <summary>Jira CSV file name.</summary>
    public const string CsvFileName = "conversion_issues.csv";

    /// <summary>Archive file name.</summary>
    public const string ZipFileName = "conversion_issues.zip";

    /// <summary>Optional updates file name, placed beside the model.</summary>
    public const string UpdatesFileName = "updates.json";

    /// <summary>Archive path relative to the project root.</summary>
    public const string RelativeZipPath = "artifacts/assessment/conversion-issues/conversion_issues.zip";

    private const string ArtifactsDirectoryName = "artifacts";
    private const string AssessmentDirectoryName = "assessment";
    private const string BundleDirectoryName = "conversion-issues";
    /// <summary>
    /// Message templates for structured logging, where {Id} is filled with the code unit id. They
    /// are shared by the collection and ETL resolution steps.
    /// </summary>
    private const string PathOutsideProject = "Skipping code unit {Id} because a file path is outside the project.";
    private const string SymbolicLinkSkipped = "Skipping a SQL file of code unit {Id} because it is a symbolic link.";

    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };
    /// <summary>
    /// Computed once per process: Linux compares paths case-sensitively, other systems ignore case.
    /// This affects both the project-root prefix check and duplicate detection of converted files.
    /// </summary>
    private static readonly StringComparison PathComparison = PathComparisonFor(OperatingSystem.IsLinux());
    private readonly ICodeUnitRegistryProvider _registry;
    private readonly IFileSystemService _fileSystem;
    private readonly IIssueCatalog _catalog;
    private readonly ILogger<ConversionIssuesService> _logger;

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    public ConversionIssuesService(
        ICodeUnitRegistryProvider registry,
        IFileSystemService fileSystem,
        IIssueCatalog catalog,
        ILogger<ConversionIssuesService> logger)
    {
        ArgumentNullException.ThrowIfNull(registry);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(catalog);
        ArgumentNullException.ThrowIfNull(logger);
        _registry = registry;
        _fileSystem = fileSystem;
        _catalog = catalog;
        _logger = logger;
    }

    /// <inheritdoc />
    public Result<string> Generate(ConversionIssuesInput input)
    {
        ArgumentNullException.ThrowIfNull(input);
        try
        {
            // A blank root is rejected before any file-system call, so Path.Combine and
            // GetFullPath never see an empty root.
            if (string.IsNullOrWhiteSpace(input.ProjectRoot))
            {
                return Result<string>.Failure("ASM0045", "Project root is missing.");
            }

            if (!_fileSystem.DirectoryExists(input.ProjectRoot) || !_registry.IsRegistryInitialized(input.ProjectRoot))
            {
                return Result<string>.Failure("ASM0045", "The project registry is missing or unreadable.");
            }

            // The catalog lookup must succeed before any work is done, and its own error is passed
            // through unchanged. The found entry itself is not used further here.
            var catalogEntry = _catalog.Find("SSC-EWI-0001");
            if (!catalogEntry.Ok)
            {
                return Result<string>.Failure(catalogEntry.Error!);
            }

            var loaded = _registry.FindAll(input.ProjectRoot);
            if (!loaded.Ok)
            {
                return Result<string>.Failure(
                    "ASM0045",
                    "Failed to load code unit registry: " + (loaded.Error?.Message ?? "unknown error"));
            }

            var selected = new List<SelectedUnit>();
            var missingConverted = 0;
            // A registry that loads with no data counts as an empty project, which yields a model
            // with zero pairs rather than a failure.
            foreach (var unit in loaded.Data ?? [])
            {
                Collect(unit, input.ProjectRoot, selected, ref missingConverted);
            }

            var model = ConversionIssueAggregator.Build(selected, _catalog);
            // Updates change rows in the model in place. A failed update aborts the run before the
            // dataset is written, so no partial output reflects a rejected updates file.
            var applied = ApplyUpdates(input.ProjectRoot, UpdatesPathFor(input), model);
            if (!applied.Ok)
            {
                return Result<string>.Failure(applied.Error!);
            }

            // Only this count decides whether the bundle exists. With zero pairs, ZipPath is null
            // and neither the CSV nor the zip is produced, but the JSON dataset is still written.
            var hasIssues = model.DistinctPairs > 0;
            var artifact = new ConversionIssuesArtifact
            {
                Customer = input.Customer,
                SourceLanguage = input.SourceLanguage,
                ShareUrl = "https://forms.example/conversion-issues/share",
                ZipPath = hasIssues ? RelativeZipPath : null,
                TotalInstances = model.TotalInstances,
                DistinctPairs = model.DistinctPairs,
                UnitsMissingConverted = missingConverted,
                CountMismatches = model.CountMismatches,
                Panels = model.Panels
            };

            var artifactsDir = Path.Combine(input.ProjectRoot, ArtifactsDirectoryName, AssessmentDirectoryName);
            var datasetPath = Path.Combine(artifactsDir, JsonFileName);
            // The dataset is serialized before AttachPackages sets PackageEntry on the summary
            // rows, so those entry names are not part of this JSON.
            WriteText(datasetPath, JsonSerializer.Serialize(artifact, JsonOptions));

            if (hasIssues)
            {
                var bundleDir = Path.Combine(artifactsDir, BundleDirectoryName);
                // First throws if the aggregator produced no panel with id "summary". That
                // exception is caught below and reported as ASM0046.
                var summaryRows = model.Panels.First(panel => panel.Id == "summary").Rows;
                // This runs before the CSV writer so the summary rows already carry their package
                // entry names. It also returns the entry-to-file map that the zip needs.
                var packages = AttachPackages(input.ProjectRoot, summaryRows);
                var csv = JiraCsvWriter.Write(summaryRows, input.SourceLanguage, input.Customer, input.EngineVersion, input.EtlTarget, input.EtlScriptingPlatforms);
                WriteText(Path.Combine(bundleDir, CsvFileName), csv);
                WriteZip(Path.Combine(bundleDir, ZipFileName), csv, packages);
            }

            _logger.LogInformation(
                "Conversion issues written to {Path} ({Pairs} pairs, {Instances} instances).",
                datasetPath,
                model.DistinctPairs,
                model.TotalInstances);
            return Result<string>.Success(datasetPath);
        }
        catch (Exception ex)
        {
            // Any unexpected exception, including I/O and serialization errors, becomes an ASM0046
            // failure. Because of this, callers see only Result values.
            _logger.LogError(ex, "Conversion issue generation failed.");
            return Result<string>.Failure(
                "ASM0046",
                "Conversion issue generation failed: " + ex.Message);
        }
    }

    /// <summary>
    /// An explicit UpdatesPath wins even if the file does not exist, and ApplyUpdates then reports
    /// it as missing. The conventional updates.json beside the bundle is used only when it exists,
    /// so its absence just means no updates.
    /// </summary>
    private string? UpdatesPathFor(ConversionIssuesInput input)
    {
        if (!string.IsNullOrWhiteSpace(input.UpdatesPath))
        {
            return input.UpdatesPath;
        }

        var conventional = Path.Combine(input.ProjectRoot, ArtifactsDirectoryName, AssessmentDirectoryName, BundleDirectoryName, UpdatesFileName);
        return _fileSystem.FileExists(conventional) ? conventional : null;
    }

    private Result ApplyUpdates(string projectRoot, string? updatesPath, ConversionIssuesModel model)
    {
        if (string.IsNullOrWhiteSpace(updatesPath))
        {
            return Result.Success();
        }

        // Relative paths are taken from the project root, not the working directory. For example,
        // with root /p, "review/u.json" becomes /p/review/u.json before the containment check.
        var full = Path.IsPathRooted(updatesPath) ? updatesPath : Path.Combine(projectRoot, updatesPath);
        if (EscapesProject(projectRoot, full))
        {
            return Result.Failure("ASM0045", $"Updates file '{updatesPath}' is outside the project.");
        }
        if (!_fileSystem.FileExists(full))
        {
            return Result.Failure("ASM0045", $"Updates file '{updatesPath}' does not exist.");
        }

        List<ConversionIssueUpdate>? updates;
        try
        {
            // Lines are rejoined with '\n' so the JSON parser sees the whole file. A file holding
            // the JSON literal null deserializes to null and is treated as an empty list below.
            updates = JsonSerializer.Deserialize<List<ConversionIssueUpdate>>(string.Join('\n', _fileSystem.ReadAllLines(full)), JsonOptions);
        }
        catch (Exception ex)
        {
            return Result.Failure("ASM0046", $"Updates file '{updatesPath}' could not be read: {ex.Message}");
        }

        var unmatched = new List<string>();
        // Each update may match several rows, across all panels and in every panel where the same
        // code and description appear. Entries with an empty code are skipped silently, not
        // reported as unmatched.
        foreach (var update in updates ?? [])
        {
            if (string.IsNullOrEmpty(update.Code))
            {
                continue;
            }

            var matched = false;
            foreach (var panel in model.Panels)
            {
                foreach (var row in panel.Rows)
                {
                    if (!string.Equals(row.Code, update.Code, StringComparison.Ordinal))
                    {
                        continue;
                    }
                    // A null description in the update matches only rows whose description is
                    // empty, because of the ?? string.Empty. Matching is exact and case-sensitive.
                    if (!string.Equals(row.Description, update.Description ?? string.Empty, StringComparison.Ordinal))
                    {
                        continue;
                    }
                    matched = true;
                    // An update with a null problem_description still counts as a match but leaves
                    // the row unchanged. Such an entry only checks that the row exists.
                    if (update.ProblemDescription != null)
                    {
                        row.ProblemDescription = update.ProblemDescription;
                    }
                }
            }
            if (!matched)
            {
                unmatched.Add($"{update.Code} / {update.Description}");
            }
        }

        // Rows touched by matched entries stay modified even when this failure is returned.
        // Generate stops here, so those changes are never written.
        if (unmatched.Count > 0)
        {
            return Result.Failure("ASM0045", "Updates entry did not match a row: " + string.Join("; ", unmatched));
        }

        return Result.Success();
    }

    /// <summary>
    /// Creates the parent directory on demand, so the first run can write into a project that has
    /// no artifacts folder yet.
    /// </summary>
    private void WriteText(string path, string contents)
    {
        var directory = _fileSystem.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory) && !_fileSystem.DirectoryExists(directory))
        {
            _fileSystem.CreateDirectory(directory);
        }

        _fileSystem.WriteAllText(path, contents);
    }

    /// <summary>
    /// Keys use the forward-slash form of the path relative to the root. For example, with root /p
    /// and source /p/etl/a.dtsx the entry is "packages/etl/a.dtsx". Rows that share a source file
    /// map to one key, so the zip stores that file once.
    /// </summary>
    private Dictionary<string, string> AttachPackages(string projectRoot, IEnumerable<ConversionIssueRow> rows)
    {
        var packages = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var row in rows)
        {
            var sourcePath = row.Sample.SourcePath;
            if (!EtlPackageSample.IsPackagePath(sourcePath) || !_fileSystem.FileExists(sourcePath))
            {
                continue;
            }
            var relative = Path.GetRelativePath(projectRoot, sourcePath).Replace('\\', '/');
            var entry = "packages/" + relative;
            row.Sample.PackageEntry = entry;
            packages[entry] = sourcePath;
        }

        return packages;
    }

    private void WriteZip(string zipPath, string csv, IReadOnlyDictionary<string, string> packages)
    {
        // Any earlier archive is removed so the new archive is written into a fresh file.
        if (_fileSystem.FileExists(zipPath))
        {
            _fileSystem.DeleteFile(zipPath);
        }

        using var buffer = new MemoryStream();
        // leaveOpen keeps the MemoryStream alive after the archive is disposed. Disposing the
        // archive writes the zip central directory, which must happen before the buffer is rewound
        // and copied out.
        using (var archive = new ZipArchive(buffer, ZipArchiveMode.Create, leaveOpen: true))
        {
            WriteEntry(archive, CsvFileName, csv);
            // Entries are added in ordinal key order, so the same inputs always produce the same
            // entry order in the archive.
            foreach (var pair in packages.OrderBy(pair => pair.Key, StringComparer.Ordinal))
            {
                WriteEntry(archive, pair.Key, string.Join('\n', _fileSystem.ReadAllLines(pair.Value)));
            }
        }

        buffer.Position = 0;
        using var output = _fileSystem.OpenWrite(zipPath);
        buffer.CopyTo(output);
    }

    private static void WriteEntry(ZipArchive archive, string name, string contents)
    {
        // StreamWriter with no encoding argument writes UTF-8 without a byte-order mark. Disposing
        // it flushes the text into the entry.
        using var stream = archive.CreateEntry(name).Open();
        using var writer = new StreamWriter(stream);
        writer.Write(contents);
    }

    /// <summary>
    /// A unit whose source path leaves the project, or that has no converted file on disk, counts
    /// toward missingConverted and adds nothing. Otherwise each converted file becomes its own
    /// SelectedUnit, sharing the unit's source SQL and expected counts.
    /// </summary>
    private void Collect(CodeUnit unit, string projectRoot, List<SelectedUnit> selected, ref int missingConverted)
    {
        if (!EwiSelector.IsInScope(unit))
        {
            return;
        }

        var sourcePath = Resolve(projectRoot, unit.Files?.Source?.Path);
        if (EscapesProject(projectRoot, sourcePath))
        {
            _logger.LogWarning(PathOutsideProject, unit.Id);
            missingConverted++;
            return;
        }
        // A missing or unset source file gives empty source SQL rather than skipping the unit.
        // Only the converted side is required.
        var sourceSql = !string.IsNullOrEmpty(sourcePath) && _fileSystem.FileExists(sourcePath)
            ? string.Join('\n', _fileSystem.ReadAllLines(sourcePath))
            : string.Empty;
        var expected = ExpectedCounts(unit);
        var isEtl = unit.Kind == CodeUnitKind.ETL;
        var convertedFiles = isEtl ? EtlConvertedFiles(projectRoot, unit) : SqlConvertedFile(projectRoot, unit);
        if (convertedFiles.Count == 0)
        {
            missingConverted++;
            return;
        }

        var objectType = ObjectTypeFor(unit);
        foreach (var convertedPath in convertedFiles)
        {
            selected.Add(new SelectedUnit(
                unit.Id ?? string.Empty,
                objectType,
                sourcePath,
                convertedPath,
                sourceSql,
                string.Join('\n', _fileSystem.ReadAllLines(convertedPath)),
                expected,
                isEtl));
        }
    }

    private List<string> SqlConvertedFile(string projectRoot, CodeUnit unit)
    {
        var path = Resolve(projectRoot, unit.Files?.Converted?.Path);
        if (EscapesProject(projectRoot, path))
        {
            _logger.LogWarning(PathOutsideProject, unit.Id);
            return [];
        }
        return string.IsNullOrEmpty(path) || !_fileSystem.FileExists(path) ? [] : [path];
    }

    private List<string> EtlConvertedFiles(string projectRoot, CodeUnit unit)
    {
        var found = new List<string>();
        // The set uses the same case rule as EscapesProject, so on Windows "A.sql" and "a.sql"
        // count as one file.
        var seen = new HashSet<string>(PathComparer(OperatingSystem.IsLinux()));

        // The unit-level converted path is accepted only as a single file. Part targets may also
        // name a directory that is searched for SQL files.
        AddConverted(projectRoot, unit.Files?.Converted?.Path, found, seen, unit.Id, globDirectory: false);
        foreach (var part in unit.Parts ?? [])
        {
            AddConverted(projectRoot, part.Target?.Path, found, seen, unit.Id, globDirectory: true);
        }

        return found;
    }

    private void AddConverted(
        string projectRoot,
        string relativePath,
        List<string> found,
        HashSet<string> seen,
        string? unitId,
        bool globDirectory)
    {
        var resolved = ResolveEtlConverted(projectRoot, relativePath);
        if (string.IsNullOrEmpty(resolved))
        {
            return;
        }
        if (EscapesProject(projectRoot, resolved))
        {
            _logger.LogWarning(PathOutsideProject, unitId);
            return;
        }

        if (globDirectory && _fileSystem.DirectoryExists(resolved))
        {
            // Recursive matches are sorted ordinally for a stable order. Each file is checked on
            // its own because a directory inside the project can still contain entries that
            // resolve outside it or are links.
            foreach (var file in _fileSystem.GetFiles(resolved, "*.sql", SearchOption.AllDirectories).OrderBy(path => path, StringComparer.Ordinal))
            {
                if (EscapesProject(projectRoot, file))
                {
                    _logger.LogWarning(PathOutsideProject, unitId);
                    continue;
                }
                if (IsSymbolicLink(file))
                {
                    _logger.LogWarning(SymbolicLinkSkipped, unitId);
                    continue;
                }
                AddFile(file, found, seen);
            }

            return;
        }

        // A directory that is not being globbed, or a path that does not exist, adds nothing.
        if (_fileSystem.FileExists(resolved))
        {
            AddFile(resolved, found, seen);
        }
    }

    private string ResolveEtlConverted(string projectRoot, string relativePath)
    {
        var resolved = Resolve(projectRoot, relativePath);
        // Empty or rooted inputs, and paths that already exist, are returned as resolved. The
        // fallback below applies only to missing relative paths.
        if (string.IsNullOrEmpty(resolved) || string.IsNullOrEmpty(relativePath) || Path.IsPathRooted(relativePath))
        {
            return resolved;
        }

        if (_fileSystem.FileExists(resolved) || _fileSystem.DirectoryExists(resolved))
        {
            return resolved;
        }

        var segments = relativePath.Split(['/', '\\'], StringSplitOptions.RemoveEmptyEntries);
        // The fallback applies only to paths that start with "snowflake" but not already with
        // "snowflake/_etl". For example, "snowflake/pkg/a.sql" is retried as
        // root/snowflake/_etl/pkg/a.sql and used only if that exists. Otherwise the plain resolved
        // path is kept.
        if (segments.Length < 2 || !segments[0].Equals("snowflake", StringComparison.OrdinalIgnoreCase) || segments[1].Equals("_etl", StringComparison.OrdinalIgnoreCase))
        {
            return resolved;
        }

        var candidate = Path.Combine(Path.Combine(projectRoot, "snowflake", "_etl"), Path.Combine(segments[1..]));
        return _fileSystem.FileExists(candidate) || _fileSystem.DirectoryExists(candidate)
            ? candidate
            : resolved;
    }

    private static void AddFile(string path, List<string> found, HashSet<string> seen)
    {
        // HashSet.Add returns false for a path already seen, which keeps the first occurrence and
        // its position in found.
        if (seen.Add(path))
        {
            found.Add(path);
        }
    }

    private static string ObjectTypeFor(CodeUnit unit)
    {
        if (unit.Kind == CodeUnitKind.Database)
        {
            var sqlFlavour = unit.Source?.Format?.ToString();
            if (string.IsNullOrWhiteSpace(sqlFlavour))
            {
                return "Script";
            }

            // Database units use their source format name uppercased, with "btq" mapped to "BTEQ".
            // For example, a format of "tsql" yields "TSQL", and a blank format yields "Script".
            return sqlFlavour.Equals("btq", StringComparison.OrdinalIgnoreCase) ? "BTEQ" : sqlFlavour.ToUpperInvariant();
        }
        if (unit.Kind == CodeUnitKind.ETL)
        {
            if (unit.Source?.Platform == SourcePlatform.SSIS)
            {
                return "SSIS";
            }

            if (unit.Source?.Platform == SourcePlatform.Informatica)
            {
                return "Informatica";
            }

            // Platforms other than SSIS and Informatica fall back to the enum name, and "ETL" is
            // used only when Source is null.
            return unit.Source?.Platform.ToString() ?? "ETL";
        }

        return unit.Source?.ObjectType.ToString() ?? "Unknown";
    }

    private static Dictionary<string, int> ExpectedCounts(CodeUnit unit)
    {
        var expected = new Dictionary<string, int>(StringComparer.Ordinal);
        // Counts are summed per EWI code across the unit and, for ETL units, all of its parts. For
        // example, code X with count 2 on the unit and 3 on one part gives X = 5.
        AddExpected(expected, unit.Issues);
        if (unit.Kind == CodeUnitKind.ETL)
        {
            foreach (var part in unit.Parts ?? [])
            {
                AddExpected(expected, part.Issues);
            }
        }

        return expected;
    }

    private static void AddExpected(Dictionary<string, int> expected, IEnumerable<Issue>? issues)
    {
        if (issues is null)
        {
            return;
        }
        foreach (var issue in issues)
        {
            if (!EwiSelector.IsEwiCode(issue.Code) || issue.Code is null)
            {
                continue;
            }

            // A missing count adds 0, so a code listed without a count still gets a key with value
            // 0 when it is first seen.
            expected[issue.Code] = expected.GetValueOrDefault(issue.Code) + (issue.Count ?? 0);
        }
    }

    private static bool IsSymbolicLink(string path)
    {
        // FileInfo.LinkTarget is non-null only for a link, so ordinary files and missing paths
        // both return false.
        return new FileInfo(path).LinkTarget is not null;
    }

    private static bool EscapesProject(string projectRoot, string path)
    {
        // Blank paths are not treated as escaping; callers handle empty paths separately as
        // missing files.
        if (string.IsNullOrWhiteSpace(path))
        {
            return false;
        }
        // A separator is appended so sibling folders do not pass as a prefix match. With root
        // /proj, the path /proj2/x is compared against "/proj/" and is reported as escaping.
        // GetFullPath also collapses ".." segments, so /proj/../etc/x escapes too.
        var root = Path.GetFullPath(projectRoot).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

        return !Path.GetFullPath(path).StartsWith(root, PathComparison);
    }

    internal static StringComparison PathComparisonFor(bool isLinux) => isLinux ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

    internal static StringComparer PathComparer(bool isLinux) => StringComparer.FromComparison(PathComparisonFor(isLinux));

    private static string Resolve(string projectRoot, string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return string.Empty;
        }

        // Rooted paths are returned unchanged, so containment is left entirely to EscapesProject.
        return Path.IsPathRooted(path) ? path : Path.Combine(projectRoot, path);
    }

    /// <summary>
    /// A reviewer-authored update applied to the model, matched by <c>code</c> and <c>description</c>.
    /// </summary>
    private sealed class ConversionIssueUpdate
    {
        /// <summary>EWI code that selects the row to update.</summary>
        [JsonPropertyName("code")]
        public string? Code { get; set; }

        /// <summary>Description of the row to update.</summary>
        [JsonPropertyName("description")]
        public string? Description { get; set; }

        /// <summary>Replacement problem description.</summary>
        [JsonPropertyName("problem_description")]
        public string? ProblemDescription { get; set; }
    }
}
