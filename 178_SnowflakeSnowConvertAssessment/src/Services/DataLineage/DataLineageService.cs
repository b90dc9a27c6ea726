using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.DataLineage;
using Snowflake.SnowConvert.Assessment.Services.PowerBi;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using System.Collections.Generic;
using System.Text.Json;

namespace Snowflake.SnowConvert.Assessment.Services.DataLineage;

/// <summary>
/// Builds <see cref="DataLineageInput"/>, <see cref="DataLineageOutput"/>.
/// </summary>
public sealed class DataLineageService : IDataLineageService
{
    /// <summary>
    /// Kind tag for the synthetic missing-input entry that asks for reporting-layer exports; it is
    /// the only entry with Count 0 and no sample paths.
    /// </summary>
    private const string LandingWithoutReportingLayerKind = "LandingWithoutReportingLayer";
    /// <summary>
    /// Lane value of canvas nodes that pipelines write to; the reporting ask is raised only when at
    /// least one node has this lane.
    /// </summary>
    private const string TargetLane = "target";

    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<DataLineageService> _logger;
    public DataLineageService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        ILogger<DataLineageService> logger)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);

        _registryProvider = registryProvider;
        _fileSystem = fileSystem;
        _logger = logger;
    }

    /// <summary>
    /// Any exception after argument checks becomes an ASM0036 failure instead of escaping;
    /// validation and registry problems return ASM0035 before any file is written.
    /// </summary>
    public Result<DataLineageOutput> Generate(DataLineageInput input)
    {
        ArgumentNullException.ThrowIfNull(input);

        try
        {
            var validation = ValidateInputs(input);
            if (!validation.Ok)
            {
                return Result<DataLineageOutput>.Failure(validation.Error!);
            }

            var loadResult = LoadCodeUnits(input.ProjectRoot, out var codeUnits);
            if (!loadResult.Ok)
            {
                return Result<DataLineageOutput>.Failure(loadResult.Error!);
            }

            _logger.LogInformation("Loaded {Count} code units from registry.", codeUnits.Count);

            var scanRoots = ResolveScanRoots(input);
            // Taken before the scan so the landing ask can be suppressed when the registry already
            // holds extracted report units, even if no scan root contains them.
            var hasExtractedReports = codeUnits.Any(PowerBiIdentity.IsReportUnit);
            var extractedReportFiles = ResolveExtractedReportFiles(input.ProjectRoot, codeUnits);
            var inputScan = DataLineageInputScanner.Scan(_fileSystem, scanRoots, extractedReportFiles);

            // Project stored paths relative to the project root so resolution does not depend on where
            // the user's cwd happens to be when running the tool.
            var sourceMap = DatabaseBindingsCarryOver.ReadSourceMap(_fileSystem, input.ProjectRoot);
            // The false flag is passed positionally; the projector's contract defines its meaning.
            var scanResult = DataLineageProjector.Project(
                codeUnits,
                input.GeneratedAtUtc,
                false,
                ToProjectRelative(input.ProjectRoot, scanRoots),
                inputScan,
                sourceMap);
            // Runs after projection because the ask depends on the canvas having target-lane
            // nodes.
            var missingInputs = AppendLandingAskIfNeeded(inputScan, scanResult.Canvas, hasExtractedReports);

            // Preserve the user-authored narrative and findings across regenerations. Facts are
            // always rewritten; a malformed or unreadable previous artifact is logged and
            // replaced — it's a lost narrative, not a failed generation.
            var outputPath = ProjectPaths.GetDataLineageAssessmentPath(input.ProjectRoot);
            var (narrative, findings) = ReadPreviousNarrative(outputPath);
            // Facts come from this run's scan; only narrative and findings are copied from the
            // previous artifact.
            var result = scanResult with
            {
                MissingInputs = missingInputs,
                Narrative = narrative,
                Findings = findings
            };

            // Overwrites the previous artifact, so reading the old narrative must happen first.
            WriteOutputJson(outputPath, result);

            return Result<DataLineageOutput>.Success(new DataLineageOutput
            {
                OutputPath = outputPath,
                Result = result
            });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Data lineage generation failed.");
            return Result<DataLineageOutput>.Failure("ASM0036", $"Data lineage generation failed: {ex.Message}");
        }
    }

    private Result ValidateInputs(DataLineageInput input)
    {
        if (string.IsNullOrWhiteSpace(input.ProjectRoot))
        {
            return Result.Failure("ASM0035", "ProjectRoot must not be empty.");
        }

        if (!_fileSystem.DirectoryExists(input.ProjectRoot))
        {
            return Result.Failure("ASM0035", $"Project root '{input.ProjectRoot}' does not exist.");
        }

        if (!_registryProvider.IsRegistryInitialized(input.ProjectRoot))
        {
            return Result.Failure(
                "ASM0035",
                $"Registry is not initialized under '{input.ProjectRoot}'.");
        }

        return Result.Success();
    }

    /// <summary>
    /// On failure the out value is an empty list, never null, so callers can count it safely.
    /// </summary>
    private Result LoadCodeUnits(string projectRoot, out IReadOnlyList<CodeUnit> codeUnits)
    {
        codeUnits = Array.Empty<CodeUnit>();
        var loadResult = _registryProvider.FindAll(projectRoot);
        if (!loadResult.Ok)
        {
            return Result.Failure(
                "ASM0035",
                $"Failed to load code unit registry: {loadResult.Error?.Message ?? "unknown error"}");
        }
        // A successful load with null data is treated as an empty registry.
        codeUnits = loadResult.Data ?? codeUnits;
        return Result.Success();
    }

    private static IReadOnlyList<string> ResolveScanRoots(DataLineageInput input)
    {
        // Caller-supplied roots replace the default entirely; with none, only the project's
        // current Source folder is scanned.
        if (input.ScanRoots.Count > 0)
        {
            return input.ScanRoots;
        }

        return [ProjectPaths.GetCurrentProjectPaths(input.ProjectRoot).Source];
    }

    /// <summary>
    /// Absolute paths of the extracted report files recorded in the registry. A scan root may
    /// only contain the extracted <c>.json</c> while the unit's <c>.pbix</c> lives outside it,
    /// so subsumption has to match on identity rather than on the root's enumeration alone.
    /// Paths resolve against <paramref name="projectRoot"/> because the registry stores them
    /// project-relative.
    /// </summary>
    private static IReadOnlySet<string> ResolveExtractedReportFiles(string projectRoot, IReadOnlyList<CodeUnit> codeUnits)
    {
        // Set comparison follows the platform's path rules, so on case-insensitive systems
        // "A.json" and "a.json" count as one file.
        var files = new HashSet<string>(
            ProjectPathUtils.PlatformPathComparison == StringComparison.OrdinalIgnoreCase
                ? StringComparer.OrdinalIgnoreCase
                : StringComparer.Ordinal);

        foreach (var unit in codeUnits.Where(PowerBiIdentity.IsReportUnit))
        {
            var path = unit.Files?.Source?.Path;
            // Report units without a recorded source path are skipped rather than resolved against
            // the root alone.
            if (string.IsNullOrWhiteSpace(path))
            {
                continue;
            }

            try
            {
                // GetFullPath normalises ".." and separators so entries match the scanner's
                // absolute paths.
                files.Add(Path.GetFullPath(Path.IsPathRooted(path)
                    ? path
                    : Path.Combine(projectRoot, path)));
            }
            catch (ArgumentException)
            {
            }
        }

        return files;
    }

    /// <summary>
    /// Order and count of the input list are kept, one output per root.
    /// </summary>
    private static IReadOnlyList<string> ToProjectRelative(string projectRoot, IReadOnlyList<string> scanRoots)
    {
        var relative = new List<string>(scanRoots.Count);
        relative.AddRange(scanRoots.Select(root => ToProjectRelative(projectRoot, root)));
        return relative;
    }

    private static string ToProjectRelative(string projectRoot, string root)
    {
        // Blank roots pass through unchanged so the result still lines up with the input.
        if (string.IsNullOrWhiteSpace(root))
        {
            return root;
        }

        try
        {
            var relative = Path.GetRelativePath(projectRoot, root);

            // Roots outside the project keep their absolute form — a leading ".." or root token
            // would turn a diagnostic into something worse than the original path.
            return relative.StartsWith("..", StringComparison.Ordinal) || Path.IsPathRooted(relative)
                ? root
                : relative;
        }
        catch (ArgumentException)
        {
            return root;
        }
    }

    private static IReadOnlyList<DataLineageMissingInput> AppendLandingAskIfNeeded(
        IReadOnlyList<DataLineageMissingInput> seenNotExtracted,
        DataLineageCanvas canvas,
        bool hasExtractedReports)
    {
        var hasLandingTargets = canvas.Nodes.Any(n => n.Lane == TargetLane);
        // The ask is added only when nothing else explains the missing reports: already-listed
        // missing inputs or extracted units both suppress it.
        if (!hasLandingTargets || hasExtractedReports || seenNotExtracted.Count > 0)
        {
            return seenNotExtracted;
        }

        // No reporting-layer files were seen or extracted while pipelines write to landing targets:
        // ask the user to share the reports.
        var askOnly = new DataLineageMissingInput
        {
            Kind = LandingWithoutReportingLayerKind,
            Technology = "Reporting",
            Count = 0,
            SamplePaths = [],
            Ask = "Pipelines write to landing targets, but no reporting-layer files (Power BI, Seldavex, Qlik) were " +
                  "found in this run's scan roots. Share these reports so lineage can include the reporting layer."
        };

        // Appended after existing entries, so earlier missing inputs keep their position.
        return [.. seenNotExtracted, askOnly];
    }

    /// <summary>
    /// Narrative and findings from the previous artifact are carried over. A missing file is the
    /// normal first-run case; a corrupt or unreadable one degrades to “no narrative” with a warning
    /// rather than failing the run over history that was already gone.
    /// </summary>
    private (string? Narrative, IReadOnlyList<DataLineageFinding> Findings) ReadPreviousNarrative(string outputPath)
    {
        if (!_fileSystem.FileExists(outputPath))
        {
            return (null, []);
        }

        try
        {
            // Lines are rejoined with the platform newline; JSON ignores the line-ending
            // difference.
            var json = string.Join(Environment.NewLine, _fileSystem.ReadAllLines(outputPath));
            var previous = JsonSerializer.Deserialize<DataLineageResult>(json, DataLineageJsonOptions.Instance);
            // A JSON literal null deserialises to null and is treated like a missing file.
            return previous is null ? (null, []) : (previous.Narrative, previous.Findings ?? []);
        }
        catch (JsonException ex)
        {
            _logger.LogWarning(ex, "Previous data-lineage artifact at {Path} is malformed; writing fresh facts without narrative.", outputPath);
            return (null, []);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            _logger.LogWarning(ex, "Previous data-lineage artifact at {Path} could not be read; writing fresh facts without narrative.", outputPath);
            return (null, []);
        }
    }

    private void WriteOutputJson(string outputPath, DataLineageResult result)
    {
        // outputPath always comes from ProjectPaths and has a directory part, hence the
        // null-forgiving operator.
        var directory = Path.GetDirectoryName(outputPath)!;
        if (!_fileSystem.DirectoryExists(directory))
        {
            _fileSystem.CreateDirectory(directory);
        }

        var json = JsonSerializer.Serialize(result, DataLineageJsonOptions.Instance);
        _fileSystem.WriteAllText(outputPath, json);
        // Length counts UTF-16 characters, not encoded bytes, so the logged size is approximate
        // for non-ASCII text.
        _logger.LogInformation("Data lineage written to {Path} ({Bytes} bytes).", outputPath, json.Length);
    }
}
