/*
 * Builds, stores and edits the SSIS part of an ETL assessment for a project. Generate reads the
 * code unit registry for SSIS packages and, when both CSVs are present, merges the elements and
 * issues CSVs onto those packages by resolved path. It then enriches the packages from the .dtsx
 * files under source/_etl and writes a timestamped assessment JSON plus a DAG model JSON with the
 * same stamp. Every other public method works on the newest assessment JSON in the project's
 * assessment directory, chosen by file name order. Read-only calls load that file directly, while
 * updates load, mutate and save it while holding an exclusive lock file, so concurrent commands
 * wait for each other.
 */
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Assessment.Models.Ssis.Dag;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// All collaborators are injected once and kept in readonly fields, and the service holds no
/// per-run state, so each public call rereads the registry or the JSON it needs.
/// </summary>
public sealed class SsisAssessmentService : ISsisAssessmentService
{
    /// <summary>
    /// Matches only the names Generate writes, which embed a yyyyMMdd_HHmmss stamp;
    /// ResolveLatestJsonPath depends on that stamp when it sorts by name.
    /// </summary>
    internal const string AssessmentJsonGlob = "etl_assessment_analysis_*.json";
    /// <summary>
    /// Starts with a dot and ends in .lock, so it never matches AssessmentJsonGlob and is never
    /// taken for an assessment report.
    /// </summary>
    internal const string AssessmentLockFileName = ".etl_assessment_analysis.lock";
    /// <summary>
    /// Pause between attempts to open the lock file, handed to ExclusiveFileLock together with
    /// AssessmentLockTimeout.
    /// </summary>
    private static readonly TimeSpan AssessmentLockRetryDelay = TimeSpan.FromMilliseconds(100);

    private readonly IFileSystemService _fs;
    private readonly ICodeUnitRegistryProvider _registry;
    private readonly ISsisElementsCsvLoader _elementsLoader;
    private readonly ISsisIssuesCsvLoader _issuesLoader;
    private readonly ISsisIssueAttacher _issueAttacher;
    private readonly ISsisComponentOrganizer _organizer;
    private readonly IDtsxSqlEnricher _enricher;
    private readonly ISsisJsonAssembler _assembler;
    private readonly ISsisPackageTracker _tracker;
    private readonly ISsisDagModelBuilder _dagModelBuilder;
    private readonly Etl.IEtlAnalysisValidator _validator;
    private readonly ILogger<SsisAssessmentService> _logger;

    /// <summary>
    /// Init-only, so it can be changed only in an object initializer; it is both the lock deadline
    /// and the figure in the timeout message, where the 0.# format prints the default as 5.
    /// </summary>
    internal TimeSpan AssessmentLockTimeout { get; init; } = TimeSpan.FromMinutes(5);

    public SsisAssessmentService(
        IFileSystemService fs,
        ICodeUnitRegistryProvider registry,
        ISsisElementsCsvLoader elementsLoader,
        ISsisIssuesCsvLoader issuesLoader,
        ISsisIssueAttacher issueAttacher,
        ISsisComponentOrganizer organizer,
        IDtsxSqlEnricher enricher,
        ISsisJsonAssembler assembler,
        ISsisPackageTracker tracker,
        ISsisDagModelBuilder dagModelBuilder,
        Etl.IEtlAnalysisValidator validator,
        ILogger<SsisAssessmentService> logger)
    {
        // Each dependency is checked here, so a missing one fails at construction rather than
        // partway through Generate.
        ArgumentNullException.ThrowIfNull(fs);
        ArgumentNullException.ThrowIfNull(registry);
        ArgumentNullException.ThrowIfNull(elementsLoader);
        ArgumentNullException.ThrowIfNull(issuesLoader);
        ArgumentNullException.ThrowIfNull(issueAttacher);
        ArgumentNullException.ThrowIfNull(organizer);
        ArgumentNullException.ThrowIfNull(enricher);
        ArgumentNullException.ThrowIfNull(assembler);
        ArgumentNullException.ThrowIfNull(tracker);
        ArgumentNullException.ThrowIfNull(dagModelBuilder);
        ArgumentNullException.ThrowIfNull(validator);
        ArgumentNullException.ThrowIfNull(logger);

        _fs = fs;
        _registry = registry;
        _elementsLoader = elementsLoader;
        _issuesLoader = issuesLoader;
        _issueAttacher = issueAttacher;
        _organizer = organizer;
        _enricher = enricher;
        _assembler = assembler;
        _tracker = tracker;
        _dagModelBuilder = dagModelBuilder;
        _validator = validator;
        _logger = logger;
    }

    /// <summary>
    /// Returns the path of the new assessment JSON. Each step that yields a Result stops the run on
    /// failure, and the catch below turns any exception into ASM0015, so callers see every failure
    /// as a Result. reviewMode is copied into the summary as given, null included.
    /// </summary>
    public Result<string> Generate(string projectRoot, string? reviewMode = null)
    {
        try
        {
            var unitsResult = _registry.FindAll(projectRoot);
            if (!unitsResult.Ok)
                return Result<string>.Failure("ASM0014", $"Failed to load code unit registry: {unitsResult.Error?.Message ?? "unknown error"}");

            // Only SSIS package units form the scope; a null registry payload counts as empty and
            // fails below as ASM0014.
            var packageUnits = SsisCurInventory.SsisPackages(unitsResult.Data ?? Array.Empty<CodeUnit>());
            if (packageUnits.Count == 0)
                return Result<string>.Failure("ASM0014", "The code unit registry lists no SSIS packages.");

            // Paths that differ only by case collapse into one, so Pkg.dtsx and pkg.DTSX give a
            // single package entry, spelled as first seen.
            var curPaths = packageUnits.Select(SsisCurInventory.PackagePath)
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            // Built from all registry units, not just the SSIS packages, and passed with curPaths
            // to ResolveCurPath when CSV rows are mapped.
            var knownPaths = SsisCurInventory.KnownPackagePaths(unitsResult.Data ?? Array.Empty<CodeUnit>());

            var optionsResult = Etl.EtlInputOptions.CreateFromProject(projectRoot, _fs);
            if (!optionsResult.Ok) return Result<string>.Failure(optionsResult.Error!);
            var options = optionsResult.Data!;

            // Yields both paths or neither, so a lone CSV never reaches the loaders.
            var (elementsCsvPath, issuesCsvPath) = CsvPairOrNone(options);

            IReadOnlyDictionary<(string PackagePath, string ComponentId), SsisComponent> csvComponents;
            // Without an elements CSV this is an empty map, and the packages then come only from
            // the seeding step below.
            if (!LoadCsvComponents(elementsCsvPath, curPaths, knownPaths).TryRead(out csvComponents!, out var loadElementsError))
                return Result<string>.Failure(loadElementsError!);

            IReadOnlyList<SsisIssueRow> issues;
            if (!LoadCsvIssues(issuesCsvPath, curPaths, knownPaths).TryRead(out issues!, out var loadIssuesError))
                return Result<string>.Failure(loadIssuesError!);

            // Both inputs already carry the CUR spelling of each path, because the two loaders
            // rewrite it, so issues and components are matched on the same keys.
            var attachResult = _issueAttacher.Attach(csvComponents, issues);
            if (!attachResult.Ok) return Result<string>.Failure(attachResult.Error!);

            // Organize sees only CSV data; SeedPackagesFromCur then restricts the package set to
            // curPaths and adds an empty package for each CUR path the CSVs lack.
            var organized = SeedPackagesFromCur(
                _organizer.Organize(attachResult.Data!.ComponentsWithIssues),
                curPaths);

            // No CUR cross-check on enrichment: an enrichment file may carry
            // statements for sub-units inside a package the CUR lists as one
            // unit (EmbeddedPackage, a parent package behind a Package#/CU#
            // entry node). The source tree is the extraction's own
            // inventory — every .dtsx it contains gets enriched.
            var etlDir = Path.Combine(options.ProjectRoot, "source", "_etl");
            // Only the Ok flag of the enrichment result is used; its data is not read before
            // organized goes to Assemble.
            var enrichResult = _enricher.Enrich(etlDir, organized);
            if (!enrichResult.Ok) return Result<string>.Failure(enrichResult.Error!);

            var assessment = _assembler.Assemble(organized, technology: "Ssis");
            // A with-expression on a record makes a copy, so both the summary and the assessment
            // are rebuilt with ReviewMode set rather than edited in place.
            assessment = assessment with { Summary = assessment.Summary with { ReviewMode = reviewMode } };

            // One UTC instant feeds both file names and the DAG generatedAt value, so the
            // assessment and DAG files of one run share the same yyyyMMdd_HHmmss stamp.
            var now = DateTime.UtcNow;
            var timestamp = now.ToString("yyyyMMdd_HHmmss");

            // Stamped before the save, so the saved JSON already names each package's control-flow
            // DAG file and each data flow's DAG file.
            assessment = StampDagLinks(assessment);
            var outPath = Path.Combine(options.OutputDirectory, $"etl_assessment_analysis_{timestamp}.json");
            // The assessment is written before the DAG model; if the DAG step then fails, Generate
            // returns a failure while this JSON is already on disk and counts as the latest.
            var saveResult = _tracker.Save(assessment, outPath, _fs);
            if (!saveResult.Ok) return Result<string>.Failure(saveResult.Error!);

            var dagResult = BuildAndSaveDagModel(assessment.Packages, options.OutputDirectory, timestamp, now);
            if (!dagResult.Ok) return Result<string>.Failure(dagResult.Error!);

            return Result<string>.Success(outPath);
        }
        catch (Exception ex)
        {
            // The exception is logged with its stack trace here, because the Result returned below
            // carries only its message.
            _logger.LogError(ex, "Unhandled exception during ETL assessment Generate");
            return Result<string>.Failure("ASM0015", $"ETL assessment generation failed: {ex.Message}");
        }
    }

    // The CSV pair is optional (D26): no CSVs at all is the primary CUR-only
    // path; one of the two without the other is operator error — name the
    // present one, warn, and ignore it rather than generating half a run.

    // Cross-checks the ETL CSVs against the CUR by path only; components and
    // issues that don't map to an in-scope SSIS unit are dropped and reported,
    // never assessed as out-of-scope packages (PRD §7 invariant 6).
    private Result<IReadOnlyDictionary<(string PackagePath, string ComponentId), SsisComponent>> LoadCsvComponents(
        string? elementsCsvPath, IReadOnlyList<string> curPaths, IReadOnlyList<string> knownPaths)
    {
        // A blank path means the CSV pair was absent or dropped by CsvPairOrNone; an empty map
        // keeps the CUR-only run going.
        if (string.IsNullOrWhiteSpace(elementsCsvPath))
            return Result<IReadOnlyDictionary<(string, string), SsisComponent>>.Success(
                new Dictionary<(string PackagePath, string ComponentId), SsisComponent>());

        if (!_elementsLoader.Load(elementsCsvPath).TryRead(out var loaded, out var loadError))
            return Result<IReadOnlyDictionary<(string, string), SsisComponent>>.Failure(loadError!);

        var kept = new Dictionary<(string PackagePath, string ComponentId), SsisComponent>();
        var dropped = 0;
        foreach (var ((packagePath, componentId), component) in loaded!.Components)
        {
            // Null means the CSV path maps to no in-scope SSIS unit; the row is counted for the
            // warning and skipped.
            var curPath = SsisCurInventory.ResolveCurPath(packagePath, curPaths, knownPaths);
            if (curPath is null)
            {
                dropped++;
                continue;
            }

            // The record is copied with the CUR spelling so FileName agrees with the dictionary
            // key; the check is ordinal, so a case-only difference also makes a copy, while an
            // exact match reuses the original.
            var normalized = component.FileName == curPath
                ? component
                : component with { FileName = curPath };
            // The indexer overwrites, so two rows that resolve to the same CUR path and component
            // id leave the later one, without error.
            kept[(curPath, componentId)] = normalized;
        }

        LogDroppedRows(dropped, "ETL.Elements.*.csv", elementsCsvPath);
        return Result<IReadOnlyDictionary<(string, string), SsisComponent>>.Success(kept);
    }

    /// <summary>
    /// Filters issues the same way LoadCsvComponents filters components, but SsisIssueRow is
    /// changed in place rather than copied, so the rows the loader returned carry the CUR path
    /// afterwards.
    /// </summary>
    private Result<IReadOnlyList<SsisIssueRow>> LoadCsvIssues(
        string? issuesCsvPath, IReadOnlyList<string> curPaths, IReadOnlyList<string> knownPaths)
    {
        if (string.IsNullOrWhiteSpace(issuesCsvPath))
            return Result<IReadOnlyList<SsisIssueRow>>.Success(Array.Empty<SsisIssueRow>());

        if (!_issuesLoader.Load(issuesCsvPath).TryRead(out var loaded, out var loadError))
            return Result<IReadOnlyList<SsisIssueRow>>.Failure(loadError!);

        var kept = new List<SsisIssueRow>();
        var dropped = 0;
        foreach (var issue in loaded!)
        {
            // Issues are keyed by their parent file name, resolved exactly as component paths are.
            var curPath = SsisCurInventory.ResolveCurPath(issue.ParentFileName, curPaths, knownPaths);
            if (curPath is null)
            {
                dropped++;
                continue;
            }

            if (issue.ParentFileName != curPath)
                issue.ParentFileName = curPath;
            kept.Add(issue);
        }

        LogDroppedRows(dropped, "ETL.Issues.*.csv", issuesCsvPath);
        return Result<IReadOnlyList<SsisIssueRow>>.Success(kept);
    }

    /// <summary>
    /// Returns both paths only when both are non-blank. With exactly one present it warns, naming
    /// that file and the glob of the missing one; with neither it logs at information level.
    /// </summary>
    private (string? ElementsCsv, string? IssuesCsv) CsvPairOrNone(Etl.EtlInputOptions options)
    {
        var hasElements = !string.IsNullOrWhiteSpace(options.ElementsCsvPath);
        var hasIssues = !string.IsNullOrWhiteSpace(options.IssuesCsvPath);

        if (hasElements && hasIssues)
            return (options.ElementsCsvPath, options.IssuesCsvPath);

        if (hasElements || hasIssues)
        {
            _logger.LogWarning(
                "Found {PresentCsv} but no {MissingGlob}; ignoring it and generating from the CUR only.",
                hasElements ? options.ElementsCsvPath : options.IssuesCsvPath,
                hasElements ? "ETL.Issues.*.csv" : "ETL.Elements.*.csv");
        }
        else
        {
            _logger.LogInformation(
                "No ETL CSVs; generating from the CUR only.");
        }

        return (null, null);
    }

    // One line for all dropped rows, not one per row: a packaging upgrade can orphan
    // thousands of components and the count is what the operator acts on.
    private void LogDroppedRows(int dropped, string report, string csvPath)
    {
        // A run with nothing dropped logs nothing.
        if (dropped <= 0) return;
        _logger.LogWarning(
            "Dropped {Count} rows of {Report} from {CsvPath}: their package is not an in-scope SSIS unit in the CUR.",
            dropped, report, csvPath);
    }

    // Every CUR unit gets a package entry even when the CSVs hold none for it:
    // grain 'ssis' components come from the CUR, so ETL is only an enrichment
    // onto CUR packages, never a second inventory.
    private static IReadOnlyDictionary<string, OrganizedSsisPackage> SeedPackagesFromCur(
        IReadOnlyDictionary<string, OrganizedSsisPackage> organized, IReadOnlyList<string> curPaths)
    {
        // Keys here ignore case, while the TryGetValue lookup uses whatever comparer organized was
        // built with.
        var seeded = new Dictionary<string, OrganizedSsisPackage>(StringComparer.OrdinalIgnoreCase);
        foreach (var curPath in curPaths)
            seeded[curPath] = organized.TryGetValue(curPath, out var pkg)
                ? pkg
                : new OrganizedSsisPackage { PackagePath = curPath };

        return seeded;
    }

    /// <summary>
    /// Fails with ASM0016 when no assessment JSON is found, which includes a missing or unlistable
    /// directory.
    /// </summary>
    public Result<SsisAssessmentResult> Load(string projectRoot)
    {
        var path = ResolveLatestJsonPath(projectRoot);
        if (path is null)
            return Result<SsisAssessmentResult>.Failure("ASM0016",
                $"No {AssessmentJsonGlob} found in '{ResolveOutputDirectory(projectRoot)}'. " +
                $"Run 'scai assessment etl generate' first.");

        return _tracker.Load(path, _fs);
    }

    /// <summary>
    /// Writes to whichever JSON is newest at call time, without taking the assessment lock.
    /// </summary>
    public Result Save(SsisAssessmentResult result, string projectRoot)
    {
        var path = ResolveLatestJsonPath(projectRoot);
        if (path is null)
            return Result.Failure("ASM0017",
                $"No {AssessmentJsonGlob} to save to in '{ResolveOutputDirectory(projectRoot)}'. " +
                $"Run 'scai assessment etl generate' first.");

        return _tracker.Save(result, path, _fs);
    }

    public Result<SsisPackage?> GetFirstPending(string projectRoot)
    {
        var loaded = Load(projectRoot);
        if (!loaded.Ok) return Result<SsisPackage?>.Failure(loaded.Error!);

        return _tracker.GetFirstPending(loaded.Data!);
    }

    /// <summary>
    /// Returns the plain-text scan built by BuildScanText; an unknown package fails with the
    /// tracker's error.
    /// </summary>
    public Result<string> ScanPackage(string projectRoot, string packagePath)
    {
        var loaded = Load(projectRoot);
        if (!loaded.Ok) return Result<string>.Failure(loaded.Error!);

        var pkgResult = _tracker.GetPackage(loaded.Data!, packagePath);
        if (!pkgResult.Ok) return Result<string>.Failure(pkgResult.Error!);

        return Result<string>.Success(BuildScanText(pkgResult.Data!));
    }

    /// <summary>
    /// The argument checks throw rather than return a Result, and they run before the lock is
    /// taken. On success it returns the path of the rewritten JSON; any failure inside the lambda,
    /// ASM0019 included, means MutateUnderLock does not save.
    /// </summary>
    public Result<string> UpdatePackageAnalysis(string projectRoot, SsisUpdateRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentException.ThrowIfNullOrWhiteSpace(request.PackagePath);

        return MutateUnderLock(projectRoot, loaded =>
        {
            var tracked = _tracker.UpdatePackageAnalysis(loaded, request.PackagePath, request.Status, request.Analysis, request.Classification);
            // Tracker failures, and a success with no data, are passed back unchanged.
            if (!tracked.Ok || tracked.Data is null) return tracked;

            // Placeholder check applies to every successful update (D17),
            // soft or hard — a placeholder never ships in the JSON.
            if (request.Status is null && request.Analysis is null)
                return tracked;

            // Looked up in the updated data, so the status and analysis checked are the values
            // after this request.
            var package = tracked.Data.Packages.FirstOrDefault(p =>
                string.Equals(p.Path, request.PackagePath, StringComparison.OrdinalIgnoreCase));
            if (package is null)
                return Result<SsisAssessmentResult>.Failure("ASM0018",
                    $"Package '{request.PackagePath}' not found in the updated assessment.");

            var analysis = package.AiAnalysis.Analysis;
            // Only a DONE package with non-blank analysis is validated; any other status is saved
            // without content checks.
            if (!string.Equals(package.AiAnalysis.Status, "DONE", StringComparison.OrdinalIgnoreCase)
                || string.IsNullOrWhiteSpace(analysis))
                return tracked;

            // ASM0019 when the analysis is a placeholder, or
            // sentence-level copied from another package's analysis (D25).
            var validation = _validator.Validate(analysis, package.Path);
            if (!validation.IsValid)
            {
                // Errors are joined so that each follows an indented dash, for example errors a
                // and b render as a, a newline, two spaces, a dash and b after the leading dash.
                var details = string.Join("\n  - ", validation.Errors);
                return Result<SsisAssessmentResult>.Failure(
                    "ASM0019",
                    $"Analysis validation failed for '{request.PackagePath}':\n  - {details}");
            }

            // Compared against loaded, the data before this update; the package itself is excluded
            // by path, so only other DONE packages count.
            var copyError = DescribeCopiedAnalysis(loaded, package.Path, analysis);
            if (copyError is not null)
                return Result<SsisAssessmentResult>.Failure("ASM0019", copyError);

            return tracked;
        });
    }

    /// <summary>
    /// On success it returns htmlPath rather than the JSON path; failures pass through from the
    /// locked mutation.
    /// </summary>
    public Result<string> SetAiSummary(string projectRoot, string htmlPath)
    {
        var save = MutateUnderLock(projectRoot, loaded => _tracker.SetAiSummary(loaded, htmlPath));
        return save.Ok ? Result<string>.Success(htmlPath) : save;
    }

    // Every scai command that read-modify-writes the ETL assessment JSON holds
    // this exclusive lock across the whole read, mutation, and save, so
    // concurrent invocations serialize instead of overwriting one another
    // (PRD §13.2). The lock file is never deleted (a probe instead of a lock
    // already raced unpredictably in CORE-34678): the OS
    // lock held on the handle decides ownership. It lives under
    // SnowConvert/etl_assessment_analysis/.etl_assessment_analysis.lock, which
    // no command treats as an assessment output.
    private Result<string> UnderAssessmentLock(string projectRoot, Func<Result<string>> readModifyWrite)
    {
        // The lock file sits beside the assessment JSONs in the same output directory.
        var lockPath = Path.Combine(ResolveOutputDirectory(projectRoot), AssessmentLockFileName);
        // The async acquire is waited on synchronously, so the calling thread blocks for up to
        // AssessmentLockTimeout; onFirstWait writes the waiting message.
        var attempt = ExclusiveFileLock.TryAcquireAsync(
            () => _fs.OpenExclusive(lockPath),
            AssessmentLockTimeout,
            AssessmentLockRetryDelay,
            onFirstWait: () => _logger.LogInformation(
                "Another scai command is updating the ETL assessment JSON; waiting for it to finish")).GetAwaiter().GetResult();

        if (attempt.Outcome == ExclusiveFileLockOutcome.TimedOut)
        {
            return Result<string>.Failure(
                "ASM0017",
                $"Timed out after {AssessmentLockTimeout.TotalMinutes:0.#} minutes waiting for another " +
                $"'scai assessment etl' command to finish updating the assessment JSON. Run 'scai assessment etl update' one package at a time, never in parallel.");
        }

        if (attempt.Stream is null)
        {
            // The gate could not open the lock file at all (AV interference,
            // a denied ACL). Mutating unguarded would bring back the
            // concurrent-writer race the lock prevents — refuse instead, as
            // the removed cooperative guard did.
            _logger.LogWarning(attempt.Error, "Cannot open the ETL assessment lock {LockPath}", lockPath);
            // Load is tried first, so when no assessment exists the caller gets its ASM0016 error
            // instead of the lock message.
            var before = Load(projectRoot);
            if (!before.Ok)
                return Result<string>.Failure(before.Error!);
            return Result<string>.Failure(
                "ASM0017",
                $"Cannot open the ETL assessment lock file '{lockPath}' ({attempt.Error?.Message}), so the " +
                $"assessment JSON was not changed. Make the file writable, or delete it while no " +
                $"'scai assessment etl' command is running, then retry.");
        }

        // Disposed when this method returns, after readModifyWrite has saved, which releases the
        // OS lock for the next waiting command.
        using var lockStream = attempt.Stream;
        return readModifyWrite();
    }

    public Result<string> Summary(string projectRoot)
    {
        var loaded = Load(projectRoot);
        if (!loaded.Ok) return Result<string>.Failure(loaded.Error!);

        var text = _tracker.BuildSummaryText(loaded.Data!);
        return Result<string>.Success(text);
    }

    public Result<SsisStats> Stats(string projectRoot)
    {
        var loaded = Load(projectRoot);
        if (!loaded.Ok) return Result<SsisStats>.Failure(loaded.Error!);

        var stats = _tracker.ComputeStats(loaded.Data!);
        return Result<SsisStats>.Success(stats);
    }

    // Load → mutate → save, all under the exclusive assessment lock so
    // concurrent invocations serialize instead of overwriting one another
    // (PRD §13.2). The JSON is always the latest one in the run directory;
    // command arguments cannot redirect a mutation to another run's file.
    private Result<string> MutateUnderLock(
        string projectRoot,
        Func<SsisAssessmentResult, Result<SsisAssessmentResult>> mutate)
    {
        // The JSON is located and read only after the lock is held.
        return UnderAssessmentLock(projectRoot, () =>
        {
            // Resolved inside the lock, so a generate run that finished while this command waited
            // supplies the file read here.
            var jsonPath = ResolveLatestJsonPath(projectRoot);
            // With no file, Load is called only to produce its ASM0016 failure, which returns at
            // the next check.
            var loaded = jsonPath is null ? Load(projectRoot) : _tracker.Load(jsonPath, _fs);
            if (!loaded.Ok) return Result<string>.Failure(loaded.Error!);

            var mutated = mutate(loaded.Data!);
            if (!mutated.Ok) return Result<string>.Failure(mutated.Error!);

            // The save target is the same file that was loaded, so a newer report that a generate
            // run wrote meanwhile is left as it is. A missing file already failed the load above.
            if (jsonPath is null)
                return Result<string>.Failure("ASM0017",
                    $"No {AssessmentJsonGlob} to update in '{ResolveOutputDirectory(projectRoot)}'. " +
                    $"Run 'scai assessment etl generate' first.");

            var save = _tracker.Save(mutated.Data!, jsonPath, _fs);
            return save.Ok ? Result<string>.Success(jsonPath) : Result<string>.Failure(save.Error!);
        });
    }

    /// <summary>
    /// Returns null when no other DONE package shares copied sentences; otherwise a message that
    /// shows at most three of the shared sentences and reports their full count. A null analysis on
    /// another package is compared as empty text.
    /// </summary>
    private static string? DescribeCopiedAnalysis(SsisAssessmentResult loaded, string packagePath, string analysis)
    {
        var others = loaded.Packages
            .Where(p => !string.Equals(p.Path, packagePath, StringComparison.OrdinalIgnoreCase)
                     && string.Equals(p.AiAnalysis.Status, "DONE", StringComparison.OrdinalIgnoreCase))
            .Select(p => (p.Path, Analysis: p.AiAnalysis.Analysis ?? string.Empty));

        var copy = Etl.EtlAnalysisCopyCheck.FindCopy(analysis, others);
        if (copy is null) return null;

        var sample = string.Join("\n  - ", copy.SharedSentences.Take(3));
        return $"Analysis for '{packagePath}' repeats {copy.SharedSentences.Count} sentences word for word " +
               $"from the analysis of '{copy.PackagePath}':\n  - {sample}\n" +
               $"Run scai assessment etl scan-package '{packagePath}' and write the analysis from this " +
               $"package's own scan output. The package stays PENDING until then.";
    }

    private static string ResolveOutputDirectory(string projectRoot)
        => ProjectPaths.GetEtlAssessmentDirectory(projectRoot);

    /// <summary>
    /// Returns a new result; with-expressions leave the input records unchanged.
    /// </summary>
    private static SsisAssessmentResult StampDagLinks(SsisAssessmentResult result)
    {
        var packages = result.Packages.Select(pkg => pkg with
        {
            ControlFlowDagFile = SsisDagModelBuilder.ControlFlowOutputFile(pkg.Path),
            DataFlows = pkg.DataFlows.Select(df => df with
            {
                DagFile = SsisDagModelBuilder.DataFlowOutputFile(pkg.Path, df.FullPath)
            }).ToList()
        }).ToList();
        return result with { Packages = packages };
    }

    private Result BuildAndSaveDagModel(
        IReadOnlyList<SsisPackage> packages,
        string outputDirectory,
        string timestamp,
        DateTime nowUtc)
    {
        // The T and Z are literal text in this format, and the Z is correct because the value
        // comes from DateTime.UtcNow.
        var generatedAt = nowUtc.ToString("yyyy-MM-ddTHH:mm:ssZ");
        var dagResult = _dagModelBuilder.Build(packages, generatedAt);
        if (!dagResult.Ok)
            return Result.Failure(dagResult.Error!);

        var dagPath = Path.Combine(outputDirectory, $"dag_model_{timestamp}.json");

        try
        {
            // The directory is created if needed, since the DAG file may be the first write into
            // it.
            if (!_fs.DirectoryExists(outputDirectory))
                _fs.CreateDirectory(outputDirectory);

            // The name carries this run's stamp, so two generate runs in the same second produce
            // the same DAG file path.
            using var stream = _fs.OpenWrite(dagPath);
            JsonSerializer.Serialize(stream, dagResult.Data!, SsisJsonOptions.Default);
            return Result.Success();
        }
        catch (Exception ex)
        {
            // Uses the same code, ASM0017, as the other write and lock failures in this class.
            return Result.Failure("ASM0017", $"Failed to write ETL DAG model JSON: {ex.Message}");
        }
    }

    // Resolves which assessment JSON the scai commands operate on: the
    // latest etl_assessment_analysis_*.json in the project-level
    // SnowConvert/etl_assessment_analysis/ directory (D24). Load, save, and
    // mutations all use it; the lexically greatest file name is the newest
    // because the filenames embed a sortable yyyyMMdd_HHmmss timestamp.
    private string? ResolveLatestJsonPath(string projectRoot)
    {
        var outputDir = ResolveOutputDirectory(projectRoot);
        if (!_fs.DirectoryExists(outputDir)) return null;

        string[] files;
        // A listing error is treated as no file, so callers report their own not-found error.
        try { files = _fs.GetFiles(outputDir, AssessmentJsonGlob, SearchOption.TopDirectoryOnly); }
        catch { return null; }

        if (files.Length == 0) return null;
        // All names share the glob prefix, so this descending name sort is decided by the
        // timestamp and the newest file comes first.
        return files.OrderByDescending(Path.GetFileName, StringComparer.OrdinalIgnoreCase).First();
    }

    // Builds the per-package text that an agent reads in scan mode (FR-4.4).
    // Sections: PACKAGE INFO, CONTROL FLOW, DATA FLOWS, CONNECTION
    // MANAGERS, SQL STATEMENTS. Intentionally NOT part of the public interface.
    private static string BuildScanText(SsisPackage pkg)
    {
        // The text is built from the stored package only; no source file is read here.
        var sb = new StringBuilder();

        sb.AppendLine("PACKAGE INFO");
        sb.AppendLine(new string('=', 60));
        sb.AppendLine($"Name: {pkg.Name}");
        sb.AppendLine($"Path: {pkg.Path}");
        sb.AppendLine($"Technology: {pkg.Technology}");
        sb.AppendLine($"Complexity: {pkg.Metrics.PackageComplexity.Complexity}");
        sb.AppendLine();

        sb.AppendLine("CONTROL FLOW");
        sb.AppendLine(new string('=', 60));
        // SubType is left-aligned in 30 columns, and a null status prints as a question mark.
        foreach (var c in pkg.ControlFlowComponents)
            sb.AppendLine($"  {c.SubType,-30}  {c.FullName}  [{c.Status ?? "?"}]");
        sb.AppendLine();

        foreach (var df in pkg.DataFlows)
        {
            sb.AppendLine($"DATA FLOW: {df.Name}");
            sb.AppendLine(new string('=', 60));
            foreach (var c in df.Components)
                sb.AppendLine($"  {c.SubType,-30}  {c.FullName}  [{c.Status ?? "?"}]");
            sb.AppendLine();
        }

        sb.AppendLine("CONNECTION MANAGERS");
        sb.AppendLine(new string('=', 60));
        foreach (var cm in pkg.ConnectionManagers)
            sb.AppendLine($"  {cm.FullName}  ({cm.CreationName ?? "?"})");
        sb.AppendLine();

        sb.AppendLine("SQL STATEMENTS");
        sb.AppendLine(new string('=', 60));
        // Control-flow components come first, then each data flow's, and only those with
        // SqlTaskDetails are kept.
        var allComponents = pkg.ControlFlowComponents
            .Concat(pkg.DataFlows.SelectMany(df => df.Components))
            .Where(c => c.SqlTaskDetails is not null);
        foreach (var c in allComponents)
        {
            sb.AppendLine($"  [{c.FullName}]");
            sb.AppendLine($"    Type:   {c.SqlTaskDetails!.SqlStatementSourceType ?? "?"}");
            if (!string.IsNullOrEmpty(c.SqlTaskDetails.VariableReference))
                sb.AppendLine($"    Var:    {c.SqlTaskDetails.VariableReference}");
            // Capped by Truncate at 500 characters, so long statements show only their start.
            sb.AppendLine($"    Source: {Truncate(c.SqlTaskDetails.SqlStatementSource)}");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Null or empty gives a question mark. A 600-character string returns its first 500 characters
    /// plus three dots, 503 in all, while a string of exactly 500 characters comes back unchanged.
    /// </summary>
    internal static string Truncate(string? s, int max = 500)
    {
        if (string.IsNullOrEmpty(s)) return "?";
        return s.Length > max ? s[..max] + "..." : s;
    }
}
