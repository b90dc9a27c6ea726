using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Assessment.Models.Etl;
using Snowflake.SnowConvert.Assessment.Models.Informatica;
using Snowflake.SnowConvert.Assessment.Models.Ssis.Dag;
using Snowflake.SnowConvert.Assessment.Services.Ssis;
using Snowflake.SnowConvert.Assessment.Services.Etl;
using System.IO;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica;

/// <summary>
/// Generates the Informatica CUR ETL assessment.
///
/// The workflows and mappings are read from the code unit registry. When both ETL CSVs are present their element
/// rows and issues are attached; when either is missing the assessment is generated from the CUR alone.
///
/// Drives the review workflow: the newest <c>informatica_assessment_analysis_*.json</c> carries per-workflow
/// AiAnalysis and the summary's ReviewMode, and <see cref="UpdateWorkflowAnalysis"/> rewrites it in place. Every
/// mutation runs under the output-directory lock so it cannot interleave with a concurrent
/// <see cref="Generate(string)"/>, which serializes on the same directory lockfile.
/// </summary>
public sealed partial class InformaticaAssessmentService : IInformaticaAssessmentService
{
    private const string WorkflowPathRequired = "A workflow path is required.";

    private readonly IFileSystemService _fs;
    private readonly ICodeUnitRegistryProvider _registry;
    private readonly InformaticaCsvLoader _csvLoader;
    private readonly InformaticaIssueAttacher _issueAttacher;
    private readonly InformaticaComponentOrganizer _organizer;
    private readonly ILogger<InformaticaAssessmentService> _logger;

    /// <summary>How long <see cref="Generate(string)"/> or a JSON mutator may wait for another scai command's directory lock.</summary>
    internal TimeSpan LockTimeout { get; init; } = TimeSpan.FromMinutes(5);

    private static readonly TimeSpan LockPollInterval = TimeSpan.FromMilliseconds(100);

    /// <summary>
    /// How long an atomic replace waits before retrying after a transient <see cref="IOException"/>.
    /// </summary>
    internal TimeSpan ReplaceRetryDelay { get; init; } = TimeSpan.FromMilliseconds(100);

    internal Func<string, string, string> ReadPluginSetting { get; init; } = ProjectPluginSetting.Read;

    public InformaticaAssessmentService(
        IFileSystemService fs,
        ICodeUnitRegistryProvider registry,
        IListReaderService csvReader,
        IIssueSeverityLookupService severityLookup,
        ILogger<InformaticaAssessmentService> logger)
    {
        ArgumentNullException.ThrowIfNull(fs);
        ArgumentNullException.ThrowIfNull(registry);
        ArgumentNullException.ThrowIfNull(csvReader);
        ArgumentNullException.ThrowIfNull(severityLookup);
        ArgumentNullException.ThrowIfNull(logger);
        _fs = fs;
        _registry = registry;
        _csvLoader = new InformaticaCsvLoader(csvReader, logger);
        _issueAttacher = new InformaticaIssueAttacher(severityLookup, logger);
        _organizer = new InformaticaComponentOrganizer(fs, logger);
        _logger = logger;
    }

    public Result<string> Generate(string projectRoot)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);
        if (!_registry.FindAll(projectRoot).TryRead(out var units, out var unitError))
            return Result<string>.Failure(
                "ASM0014",
                $"Failed to load code unit registry: {unitError.Details ?? unitError.Message}");
        return Generate(projectRoot, units, null);
    }

    /// <param name="reviewMode">"initial" for a first generation, "refresh" for a regeneration that preserves
    /// per-workflow analysis, "fresh" for a regeneration that discards it, or <see langword="null"/> for a plain
    /// generation. It is stored in the summary as given.</param>
    /// <returns>The path of the newly written <c>informatica_assessment_analysis_*.json</c>.</returns>
    public Result<string> Generate(
        string projectRoot,
        IReadOnlyList<CodeUnit> units,
        string? reviewMode)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);
        ArgumentNullException.ThrowIfNull(units);

        try
        {
            // Duplicate package paths differing only in case are collapsed. The first unit wins,
            // along with its IsMapping flag.
            var inventoryUnits = InformaticaCurInventory.Units(units)
                .Select(unit => (Path: SsisCurInventory.PackagePath(unit), IsMapping: InformaticaCurInventory.IsMapping(unit)))
                .DistinctBy(unit => unit.Path, StringComparer.OrdinalIgnoreCase)
                .ToList();
            // With no Informatica units there is nothing to assess, so generation stops before
            // reading the project options or any CSV.
            if (inventoryUnits.Count == 0)
                return Result<string>.Failure(
                    "ASM0014",
                    "The code unit registry lists no Informatica workflows or mappings.");

            if (!EtlInputOptions.CreateFromProject(projectRoot, _fs).TryRead(out var options, out var optionsError))
                return Result<string>.Failure(optionsError);

            var inventoryPaths = inventoryUnits.Select(unit => unit.Path).ToList();
            var knownPaths = InformaticaCurInventory.KnownPaths(units);
            if (!LoadComponents(options, inventoryPaths, knownPaths).TryRead(out var fileComponents, out var loadError))
                return Result<string>.Failure(loadError);

            // Build the file analyses outside the lock.
            var files = _organizer.Organize(fileComponents, inventoryUnits, options.ProjectRoot);
            var conversionMode = ConversionMode(options.ProjectRoot);

            if (!UnderLock(options.OutputDirectory, () =>
            {
                // Names must be picked under the lock. Otherwise two concurrent runs could both
                // see the same stamp as free.
                var (utc, analysisPath, dagPath) =
                    FreshArtifactPaths(options.OutputDirectory, DateTime.UtcNow);
                var generatedAt = utc.ToString("yyyy-MM-ddTHH:mm:ssZ");
                var result = InformaticaJsonAssembler.Assemble(files, conversionMode, generatedAt);
                // The review mode is stored exactly as passed, including null, overriding whatever
                // the assembler put there.
                result = result with { Summary = result.Summary with { ReviewMode = reviewMode } };
                WritePair(options.OutputDirectory, dagPath, InformaticaDagModelBuilder.Build(result, generatedAt),
                    analysisPath, result);
                return (JsonPath: analysisPath, result.Summary);
            }).TryRead(out var written, out var writeError))
                return Result<string>.Failure(writeError);
            _logger.LogInformation(
                "Informatica assessment: {Workflows} workflows, {Mappings} mappings, {Files} files.",
                written.Summary.TotalWorkflows, written.Summary.TotalMappings, written.Summary.TotalFiles);

            return Result<string>.Success(written.JsonPath);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Unhandled exception during Informatica assessment Generate");
            return Result<string>.Failure(
                "ASM0015",
                $"Informatica assessment generation failed: {ex.Message}");
        }
    }

    // ── Review workflow (read side) ─────────────────────────────────────

    /// <summary>
    /// Loads the newest <c>informatica_assessment_analysis_*.json</c> in the ETL assessment directory.
    /// </summary>
    public Result<InformaticaAssessmentResult> Load(string projectRoot)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);
        if (!NewestAnalysisPath(projectRoot).TryRead(out var path, out var pathError))
            return Result<InformaticaAssessmentResult>.Failure(pathError);
        return LoadFrom(path);
    }

    /// <summary>The first workflow that still needs review, in the JSON's own workflow order.</summary>
    public Result<InformaticaWorkflow> GetFirstPending(string projectRoot)
    {
        if (!Load(projectRoot).TryRead(out var result, out var error))
            return Result<InformaticaWorkflow>.Failure(error);
        return InformaticaWorkflowTracker.FirstPending(result);
    }

    /// <summary>
    /// The source files a review of one workflow reads, in one pass so the agent needs no separate lookup: the
    /// workflow's own source XML, the files of the mappings it links to, the components of each mapping, the
    /// workflow tasks, and the source and target definitions. A source XML that cannot be found is written as the
    /// path as given, with a note.
    /// </summary>
    public Result<string> ScanWorkflow(string projectRoot, string workflowPath)
    {
        if (string.IsNullOrWhiteSpace(workflowPath))
            return Result<string>.Failure("ASM0018", WorkflowPathRequired);
        if (!Load(projectRoot).TryRead(out var result, out var loadError))
            return Result<string>.Failure(loadError);
        if (!InformaticaWorkflowTracker.Find(result, workflowPath).TryRead(out var workflow, out var findError))
            return Result<string>.Failure(findError);
        if (!LinkedMappingFiles(projectRoot, workflow).TryRead(out var linked, out var fileError))
            return Result<string>.Failure(fileError);
        return Result<string>.Success(ScanText(projectRoot, workflow, linked));
    }

    // ── Review workflow (write side) ────────────────────────────────────

    /// <summary>
    /// Applies an agent's AiAnalysis (and optional review status) to one workflow of the newest analysis JSON, and
    /// returns that file's path. The write is rejected when it leaves the workflow done with an analysis whose text
    /// fails <see cref="InformaticaAnalysisValidator"/>.
    /// </summary>
    public Result<string> UpdateWorkflowAnalysis(string projectRoot, InformaticaUpdateRequest request)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);
        ArgumentNullException.ThrowIfNull(request);
        if (string.IsNullOrWhiteSpace(request.WorkflowPath))
            return Result<string>.Failure("ASM0018", WorkflowPathRequired);
        if (!string.IsNullOrEmpty(request.Classification))
        {
            var badClassification = InformaticaAnalysisValidator.ClassificationViolation(request.Classification);
            if (badClassification != null)
                return Result<string>.Failure("ASM0019", badClassification);
        }

        return MutateUnderLock(
            projectRoot,
            loaded =>
            {
                if (!InformaticaWorkflowTracker.Apply(loaded, request).TryRead(out var applied, out var applyError))
                    return Result<InformaticaAssessmentResult>.Failure(applyError);
                // With neither a status nor an analysis in the request there is no text to
                // validate, so only the applied change is kept.
                if (string.IsNullOrEmpty(request.Status) && string.IsNullOrEmpty(request.Analysis))
                    return Result<InformaticaAssessmentResult>.Success(applied);

                // The analysis text is checked only once the workflow reads as done.
                var updated = InformaticaWorkflowTracker.Find(applied, request.WorkflowPath).Data;
                // An empty or missing analysis is not validated, even for a done workflow.
                if (updated?.AiAnalysis is { Analysis: { Length: > 0 } analysis }
                    && InformaticaWorkflowTracker.IsDone(updated))
                {
                    var violation = InformaticaAnalysisValidator.FirstViolation(analysis);
                    if (violation != null)
                        return Result<InformaticaAssessmentResult>.Failure(
                            "ASM0019",
                            InformaticaAnalysisValidator.Guidance(request.WorkflowPath, violation));
                }

                return Result<InformaticaAssessmentResult>.Success(applied);
            });
    }

    // AI summary storage.

    /// <summary>
    /// Records the htmlPath an agent wrote into <c>Summary.AiSummary</c>, as a path relative to the artifact so the
    /// UI resolves it next to the JSON. The returned path is the one recorded.
    /// </summary>
    public Result<string> SetAiSummary(string projectRoot, string htmlPath)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(projectRoot);
        ArgumentException.ThrowIfNullOrWhiteSpace(htmlPath);

        // recorded is captured from inside the lambda. It stays null if the lock or the load fails
        // before the mutation runs.
        string? recorded = null;
        var written = MutateUnderLock(
            projectRoot,
            (loaded, jsonPath) =>
            {
                recorded = RelativeToArtifact(jsonPath, htmlPath);
                return Result<InformaticaAssessmentResult>.Success(
                    loaded with { Summary = loaded.Summary with { AiSummary = recorded } });
            });
        // On failure the result is returned as is. The null check guards against success without
        // the lambda having set the path.
        if (!written.Ok || recorded == null)
            return written;
        return Result<string>.Success(recorded);
    }

    public Result<string> Summary(string projectRoot)
    {
        if (!Load(projectRoot).TryRead(out var result, out var error))
            return Result<string>.Failure(error);
        return Result<string>.Success(InformaticaWorkflowTracker.SummaryText(result));
    }

    public Result<InformaticaStats> Stats(string projectRoot)
    {
        if (!Load(projectRoot).TryRead(out var result, out var error))
            return Result<InformaticaStats>.Failure(error);
        return Result<InformaticaStats>.Success(InformaticaWorkflowTracker.Stats(result));
    }

    private Result<string> NewestAnalysisPath(string projectRoot)
    {
        var directory = ProjectPaths.GetEtlAssessmentDirectory(projectRoot);
        var path = InformaticaArtifactFiles.NewestAnalysis(_fs, directory, _logger);
        if (path == null)
            return Result<string>.Failure(
                "ASM0016",
                $"No informatica_assessment_analysis_*.json found in '{directory}'. Run 'scai assessment etl generate' first.");
        return Result<string>.Success(path);
    }

    private Result<InformaticaAssessmentResult> LoadFrom(string path)
    {
        try
        {
            using var stream = _fs.OpenRead(path);
            var result = System.Text.Json.JsonSerializer.Deserialize<InformaticaAssessmentResult>(stream, SsisJsonOptions.Default);
            // Deserialize returns null for the JSON literal null, and that case is reported as an
            // empty file.
            return result != null
                ? Result<InformaticaAssessmentResult>.Success(result)
                : Result<InformaticaAssessmentResult>.Failure(
                    "ASM0016",
                    $"The Informatica assessment JSON '{path}' is empty.");
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or
                                   System.Text.Json.JsonException or NotSupportedException)
        {
            return Result<InformaticaAssessmentResult>.Failure(
                "ASM0016",
                $"Failed to load the Informatica assessment JSON '{path}': {ex.Message}");
        }
    }

    private Result<string> MutateUnderLock(
        string projectRoot,
        Func<InformaticaAssessmentResult, Result<InformaticaAssessmentResult>> mutate)
    {
        return MutateUnderLock(projectRoot, (loaded, _) => mutate(loaded));
    }

    /// <summary>
    /// Re-reads the newest analysis JSON under the directory lock, applies <paramref name="mutate"/> and writes the
    /// result back to the same file, returning its path.
    /// </summary>
    private Result<string> MutateUnderLock(
        string projectRoot,
        Func<InformaticaAssessmentResult, string, Result<InformaticaAssessmentResult>> mutate)
    {
        // This check runs outside the lock only so that an early failure avoids creating the
        // directory and the lockfile. The path is looked up again under the lock, because another
        // command may have written a newer file in the meantime.
        if (!NewestAnalysisPath(projectRoot).TryRead(out _, out var pathError))
            return Result<string>.Failure(pathError);
        var directory = ProjectPaths.GetEtlAssessmentDirectory(projectRoot);
        if (!UnderLock(directory, () =>
        {
            // This lookup under the lock decides which file is re-read and rewritten. Reusing the
            // path from outside the lock could rewrite a file that is no longer the newest.
            if (!NewestAnalysisPath(projectRoot).TryRead(out var jsonPath, out var newestError))
                return Result<string>.Failure(newestError);
            if (!LoadFrom(jsonPath).TryRead(out var loaded, out var loadError))
                return Result<string>.Failure(loadError);
            if (!mutate(loaded, jsonPath).TryRead(out var mutated, out var mutateError))
                return Result<string>.Failure(mutateError);
            // Writes back to the same file in place, so per-workflow analysis recorded here stays
            // in the file that Load later picks as newest.
            WriteAtomically(directory, jsonPath, mutated);
            return Result<string>.Success(jsonPath);
        }).TryRead(out var written, out var lockError))
            return Result<string>.Failure(lockError);
        return written;
    }

    /// <param name="htmlPath">The htmlPath as given. An absolute path is made relative to the JSON's directory; a
    /// relative one is kept as given. Backslashes become forward slashes.</param>
    private static string RelativeToArtifact(string jsonPath, string htmlPath)
    {
        // Path.GetDirectoryName returns null for a root path. In that case "." is used, so
        // GetRelativePath gets a base path.
        var result = Path.IsPathRooted(htmlPath)
            ? Path.GetRelativePath(Path.GetDirectoryName(jsonPath) ?? ".", htmlPath)
            : htmlPath;
        // Forward slashes keep the stored path the same on every platform, so the UI can resolve
        // it as a relative link.
        return result.Replace('\\', '/');
    }

    /// <summary>
    /// The files of the mappings a workflow links to, resolved in the CUR through the Mapping rows of the elements
    /// CSV. Mappings that live in the workflow's own file and paths that do not resolve are left out.
    /// </summary>
    private Result<IReadOnlyList<(string MappingFullPath, string CurPath)>> LinkedMappingFiles(
        string projectRoot,
        InformaticaWorkflow workflow)
    {
        var mappingPaths = workflow.Mappings.Select(m => m.FullPath).ToHashSet(StringComparer.Ordinal);
        // A workflow with no mappings needs neither the registry nor the CSV.
        if (mappingPaths.Count == 0)
            return Result<IReadOnlyList<(string, string)>>.Success(Array.Empty<(string, string)>());
        if (!_registry.FindAll(projectRoot).TryRead(out var units, out var unitError))
            return Result<IReadOnlyList<(string, string)>>.Failure(
                "ASM0014",
                $"Failed to load code unit registry: {unitError.Details ?? unitError.Message}");
        if (!EtlInputOptions.CreateFromProject(projectRoot, _fs).TryRead(out var options, out var optionsError))
            return Result<IReadOnlyList<(string, string)>>.Failure(optionsError);
        var elementsCsvPath = options.ElementsCsvPath;
        // Without an elements CSV no mapping file can be resolved, so the result is an empty list
        // rather than a failure.
        if (string.IsNullOrEmpty(elementsCsvPath))
            return Result<IReadOnlyList<(string, string)>>.Success(Array.Empty<(string, string)>());
        if (!_csvLoader.LoadElements(elementsCsvPath).TryRead(out var components, out var csvError))
            return Result<IReadOnlyList<(string, string)>>.Failure(csvError);

        var packagePaths = InformaticaCurInventory.Units(units).Select(SsisCurInventory.PackagePath).ToList();
        var knownPaths = InformaticaCurInventory.KnownPaths(units);
        // The SortedSet removes duplicate pairs and gives a stable order sorted by mapping path,
        // then CUR path.
        var resolved = new SortedSet<(string, string)>();
        foreach (var component in components)
        {
            if (component.Category != "Mapping")
                continue;
            var mappingPath = InformaticaComponentOrganizer.MappingPathOf(component);
            if (mappingPath == null || !mappingPaths.Contains(mappingPath))
                continue;
            var curPath = SsisCurInventory.ResolveCurPath(component.FileName, packagePaths, knownPaths);
            // A mapping in the workflow's own file (compared case-insensitively) is left out,
            // because the workflow's own source XML is already listed.
            if (curPath != null && !string.Equals(curPath, workflow.Path, StringComparison.OrdinalIgnoreCase))
                resolved.Add((mappingPath, curPath));
        }
        return Result<IReadOnlyList<(string, string)>>.Success(resolved.ToList());
    }

    private string ScanText(
        string projectRoot,
        InformaticaWorkflow workflow,
        IReadOnlyList<(string MappingFullPath, string CurPath)> linked)
    {
        var rule = new string('=', 60);
        var text = new System.Text.StringBuilder()
            .AppendLine("WORKFLOW INFO").AppendLine(rule)
            .AppendLine($"Name: {workflow.Name}")
            .AppendLine($"Path: {workflow.Path}")
            .AppendLine($"Kind: {workflow.Kind}")
            .AppendLine($"Complexity: {workflow.Metrics.WorkflowComplexity.Complexity}")
            .AppendLine($"Source XML: {SourceXml(projectRoot, workflow.Path)
                ?? $"{workflow.Path} (not found under the project root, source/ or source/_etl/)"}")
            .AppendLine();

        text.AppendLine("LINKED MAPPING FILES").AppendLine(rule);
        if (linked.Count == 0)
            text.AppendLine("  (none: every mapping is in the workflow's own XML)");
        foreach (var (mappingPath, curPath) in linked)
        {
            text.AppendLine($"  {mappingPath}  {SourceXml(projectRoot, curPath)
                ?? $"{curPath} (not found under the project root, source/ or source/_etl/)"}");
        }

        text.AppendLine();
        foreach (var mapping in workflow.Mappings)
        {
            text.AppendLine($"MAPPING: {mapping.FullPath}").AppendLine(rule);
            AppendComponentLines(text, mapping.Components);
            text.AppendLine();
        }

        text.AppendLine("WORKFLOW TASKS").AppendLine(rule);
        AppendComponentLines(text, workflow.WorkflowTasks);
        text.AppendLine();

        text.AppendLine("SOURCE DEFINITIONS").AppendLine(rule);
        AppendComponentLines(text, workflow.SourceDefinitions);
        text.AppendLine();

        text.AppendLine("TARGET DEFINITIONS").AppendLine(rule);
        AppendComponentLines(text, workflow.TargetDefinitions);

        return text.ToString();
    }

    /// <summary>One line per component: its sub-type padded to 30 characters, its full name and its status.</summary>
    internal static void AppendComponentLines(System.Text.StringBuilder text, IReadOnlyList<InformaticaComponent> components)
    {
        foreach (var component in components)
        {
            // A missing status is printed as "?" so that the bracket column never comes out empty.
            var status = string.IsNullOrEmpty(component.Status) ? "?" : component.Status;
            text.AppendLine($"  {component.SubType,-30}  {component.FullName}  [{status}]");
        }
    }

    private Result<IReadOnlyList<InformaticaComponent>> LoadComponents(
        EtlInputOptions options,
        IReadOnlyList<string> inventoryPaths,
        IReadOnlyList<string> knownPaths)
    {
        var elementsCsvPath = options.ElementsCsvPath;
        var issuesCsvPath = options.IssuesCsvPath;
        if (string.IsNullOrEmpty(elementsCsvPath) || string.IsNullOrEmpty(issuesCsvPath))
        {
            // A lone CSV is ignored rather than half-used: issues need their component rows to attach to.
            var presentCsv = elementsCsvPath ?? issuesCsvPath;
            if (!string.IsNullOrWhiteSpace(presentCsv))
            {
                _logger.LogWarning(
                    "Found {PresentCsv} but no {MissingGlob}; ignoring it and generating from the CUR only.",
                    presentCsv,
                    elementsCsvPath == null ? "ETL.Elements.*.csv" : "ETL.Issues.*.csv");
            }
            else
            {
                _logger.LogInformation("No ETL CSVs; generating from the CUR only.");
            }
            // An empty component list is a success, not a failure: the assessment is then built
            // from the CUR inventory alone.
            return Result<IReadOnlyList<InformaticaComponent>>.Success(Array.Empty<InformaticaComponent>());
        }

        if (!_csvLoader.LoadElements(elementsCsvPath).TryRead(out var components, out var elementsError))
            return Result<IReadOnlyList<InformaticaComponent>>.Failure(elementsError);
        if (!_csvLoader.LoadIssues(issuesCsvPath).TryRead(out var issues, out var issuesError))
            return Result<IReadOnlyList<InformaticaComponent>>.Failure(issuesError);

        // CSV file names are resolved to CUR paths. Rows whose file is no in-scope unit of the inventory are dropped
        // and counted. Resolutions are memoized because a file name repeats across many rows.
        var resolved = new Dictionary<string, string?>(StringComparer.OrdinalIgnoreCase);
        // Memoizes by case-insensitive file name, including null results, so an unresolvable name
        // is looked up only once. Resolutions are shared between the elements and issues loops.
        string? Resolve(string fileName) =>
            resolved.TryGetValue(fileName, out var cached)
                ? cached
                : resolved[fileName] = SsisCurInventory.ResolveCurPath(fileName, inventoryPaths, knownPaths);

        var elementsByKey = new OrderedDictionary<(string File, string Full), InformaticaComponent>(
            InformaticaIssueAttacher.KeyComparer.Instance);
        var keptWorkflowRows = 0;
        foreach (var component in components)
        {
            var curPath = Resolve(component.FileName);
            if (curPath == null)
            {
                // Counts element rows whose file does not resolve to an in-scope inventory unit.
                // These rows are dropped here and reported by LogDropped below.
                keptWorkflowRows++;
                continue;
            }
            // A later row with the same (file, full name) key overwrites the value at the first
            // key's position, so duplicates collapse to the last row. FileName is rewritten to the
            // CUR path so issues can match it.
            elementsByKey[(curPath, component.FullName)] = component with { FileName = curPath };
        }

        var keptIssueRows = new List<InformaticaIssueRow>();
        var strayIssueRows = 0;
        foreach (var issue in issues)
        {
            // ParentFileName is trimmed before resolving, while element FileName is not, so issue
            // rows tolerate surrounding whitespace.
            var curPath = Resolve(issue.ParentFileName.Trim());
            if (curPath == null)
            {
                strayIssueRows++;
                continue;
            }
            keptIssueRows.Add(new InformaticaIssueRow
            {
                Code = issue.Code,
                Name = issue.Name,
                Description = issue.Description,
                ParentFileName = curPath,
                ComponentFullName = issue.ComponentFullName,
            });
        }

        LogDropped(keptWorkflowRows, elementsCsvPath);
        LogDropped(strayIssueRows, issuesCsvPath);

        // Components come out in first-seen CSV order, because OrderedDictionary keeps insertion
        // order.
        return _issueAttacher.Attach(elementsByKey.Values.ToList(), keptIssueRows);
    }

    private void LogDropped(int dropped, string csvPath)
    {
        if (dropped > 0)
            _logger.LogWarning(
                "Dropped {Count} Informatica rows of {CsvPath}: their file is not an in-scope Informatica unit in the CUR.",
                dropped,
                csvPath);
    }

    /// <summary>
    /// The conversion mode <see cref="InformaticaJsonAssembler"/> bakes into the effort estimates: the plugin
    /// setting when it names a known mode, otherwise dbt.
    /// </summary>
    private string ConversionMode(string projectRoot)
    {
        var override_ = ReadPluginSetting(projectRoot, "etl_informatica_target");
        if (override_ == null)
            return "dbt";
        // ConversionModes.Contains decides which spellings are accepted. The stored mode is always
        // lower-cased.
        if (InformaticaConstants.ConversionModes.Contains(override_))
            return override_.ToLowerInvariant();
        _logger.LogWarning(
            "Ignoring {Setting} '{Value}' in plugin.yml: expected dbt or scripting; using {Default}.",
            "etl_informatica_target",
            override_,
            "dbt");
        return "dbt";
    }

    private Result<T> UnderLock<T>(string outputDirectory, Func<T> write)
    {
        // The lockfile lives in the output directory, so the directory is created before the lock
        // is taken, on a first run as well.
        if (!_fs.DirectoryExists(outputDirectory))
            _fs.CreateDirectory(outputDirectory);
        var lockPath = Path.Combine(outputDirectory, ".informatica_assessment_analysis.lock");
        var attempt = ExclusiveFileLock.TryAcquireAsync(
            () => _fs.OpenExclusive(lockPath),
            LockTimeout,
            LockPollInterval,
            () => _logger.LogInformation(
                "Another scai command is writing the Informatica assessment; waiting for it to finish"))
            .GetAwaiter().GetResult();
        // A null stream means the lock was not taken: either it timed out or opening the lockfile
        // failed. Nothing is written in that case.
        if (attempt.Stream == null)
        {
            var reason = attempt.Outcome == ExclusiveFileLockOutcome.TimedOut
                ? $"timed out after {LockTimeout.TotalMinutes:0.#} minutes waiting for another 'scai assessment etl' command"
                : attempt.Error?.Message ?? "unknown error";
            return Result<T>.Failure(
                "ASM0017",
                $"Cannot take the Informatica assessment lock '{lockPath}' ({reason}), so nothing was written.");
        }
        // Disposing the stream releases the lock even when write throws an exception that the
        // filter below does not catch.
        using (attempt.Stream)
        {
            try
            {
                return Result<T>.Success(write());
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or
                                       System.Text.Json.JsonException)
            {
                return Result<T>.Failure("ASM0017", $"Failed to write the Informatica assessment: {ex.Message}");
            }
        }
    }

    /// <summary>
    /// Fresh artifact names, picked under the directory lock. The stamp is truncated to second precision and
    /// <b>advances past a name that is already on disk</b> one second at a time, so neither an existing analysis
    /// JSON nor an existing DAG model JSON is ever overwritten.
    /// </summary>
    private (DateTime Utc, string AnalysisPath, string DagPath) FreshArtifactPaths(string directory, DateTime nowUtc)
    {
        // Truncates to whole seconds because the file stamp has second precision. For example,
        // 12:00:05.730 becomes 12:00:05, so the stamp and the returned Utc that feeds generatedAt
        // describe the same instant.
        var utc = nowUtc.AddTicks(-(nowUtc.Ticks % TimeSpan.TicksPerSecond));
        while (true)
        {
            var stamp = utc.ToString("yyyyMMdd_HHmmss");
            var analysisPath = Path.Combine(directory, "informatica_assessment_analysis_" + stamp + ".json");
            var dagPath = Path.Combine(directory, "informatica_dag_model_" + stamp + ".json");
            // Both names are checked together so the analysis and its DAG model always share one
            // stamp. If either already exists, the pair moves on.
            if (!_fs.FileExists(analysisPath) && !_fs.FileExists(dagPath))
                return (utc, analysisPath, dagPath);
            // This loop ends only when both names are free. A second Generate in the same second
            // gets the next second's stamp, so the summary's generatedAt can run ahead of the wall
            // clock.
            utc = utc.AddSeconds(1);
        }
    }

    /// <summary>
    /// Writes the DAG model first, then the analysis. When the analysis write fails the DAG model just written is
    /// removed again, so a failed run does not leave half a pair behind.
    /// </summary>
    private void WritePair<TDag, TAnalysis>(
        string directory, string dagPath, TDag dagModel, string analysisPath, TAnalysis analysis)
    {
        // The DAG model goes first and the analysis last. The analysis is the file that Load and
        // NewestAnalysisPath look for, so it appears only once its DAG partner already exists.
        WriteAtomically(directory, dagPath, dagModel);
        try
        {
            WriteAtomically(directory, analysisPath, analysis);
        }
        catch
        {
            // Only the DAG model is removed. The analysis write failed, so there is no analysis
            // file of this stamp to pair with it. The original exception is rethrown after
            // cleanup.
            TryDelete(dagPath);
            throw;
        }
    }

    private void TryDelete(string path)
    {
        try
        {
            if (_fs.FileExists(path))
                _fs.DeleteFile(path);
        }
        catch (Exception cleanupError) when (cleanupError is IOException or UnauthorizedAccessException)
        {
            _logger.LogWarning(cleanupError, "Could not delete {Path}", path);
        }
    }
}
