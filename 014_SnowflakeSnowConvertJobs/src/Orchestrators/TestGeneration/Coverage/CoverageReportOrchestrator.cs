using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testing.Coverage.Abstractions;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using Snowflake.SnowConvert.Testing.Coverage.Report;
using Snowflake.SnowConvert.Testing.Coverage.Runtime;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Coverage;

/// <summary>
/// Runs the coverage step of a test generation run: builds the procedure inventory for the project, collects the
/// captured traces against it, and writes the coverage report under the inventory directory. The report summary
/// lines are logged for the run, and the coverage view follows the project's source dialect. The run still fails
/// when it cannot make sense of what it was asked to measure.
/// </summary>
internal sealed class CoverageReportOrchestrator : ICoverageReportOrchestrator
{
    private readonly IInventoryBuilder _inventoryBuilder;
    private readonly IInventoryLoader _inventoryLoader;
    private readonly CoverageCollector _collector;
    private readonly ICoverageReportWriter _reportWriter;
    private readonly IProjectService _projectService;
    private readonly ILogger<CoverageReportOrchestrator>? _logger;

    internal const string InventoryDirName = "coverage";
    internal const string ReportDirName = "report";

    public CoverageReportOrchestrator(
        IInventoryBuilder inventoryBuilder,
        IInventoryLoader inventoryLoader,
        CoverageCollector collector,
        ICoverageReportWriter reportWriter,
        IProjectService projectService,
        ILogger<CoverageReportOrchestrator>? logger = null)
    {
        _inventoryBuilder = inventoryBuilder;
        _inventoryLoader = inventoryLoader;
        _collector = collector;
        _reportWriter = reportWriter;
        _projectService = projectService;
        _logger = logger;
    }

    public async Task<Result<CoverageOutcome>> GenerateAsync(
        string projectRoot,
        CoveragePayload payload,
        bool debug,
        IReadOnlyCollection<string> pinnedProcedureIds,
        CancellationToken ct)
    {
        // The inventory lives under the project's .scai/coverage folder and the report under
        // .scai/coverage/report; the empty-index check and the report write both rely on these two
        // paths.
        var inventoryDir = Path.Combine(projectRoot, ".scai", InventoryDirName);
        var reportDir = Path.Combine(inventoryDir, ReportDirName);
        try
        {
            // The capture payload names the procedures the capture run actually covered, so the inventory
            // build is limited to exactly those.
            var build = await _inventoryBuilder.BuildAsync(
                new InventoryOptions
                {
                    ProjectRoot = projectRoot,
                    SourceDialect = ResolveSourceDialect(projectRoot),
                    ProcedureIds = payload.Procedures
                        .Select(p => p.ProcedureId)
                        .Distinct(System.StringComparer.Ordinal)
                        .ToList(),
                    PinnedProcedureIds = pinnedProcedureIds
                },
                ct);

            // A procedure whose rebuild failed in THIS run may still have an old entry on disk. Drop those
            // stale entries for the run so the report does not treat them as validated.
            var inventories = DropStaleInventories(_inventoryLoader.LoadIndex(inventoryDir), build.FailedIds);
            // After stale entries are dropped the index can be empty even when the build wrote
            // files, so this also fails when every built procedure was rebuilt unsuccessfully in
            // this run.
            if (inventories.Count == 0)
            {
                _logger?.LogError("No procedure inventory found under {InventoryDir}", inventoryDir);
                return Result<CoverageOutcome>.Failure(
                    "TST0011",
                    "the inventory build produced no *.inventory.json files",
                    ("InventoryDirectory", inventoryDir));
            }

            // The collector is passed the filtered index, so traces for procedures dropped above
            // are measured without an inventory entry.
            var result = _collector.Collect(payload, inventories, DateTimeOffset.UtcNow, debug);
            // Example: 10 requested entries with 7 written gives 3 unbuilt, and the report is
            // stamped incomplete with "3 of 10 procedures".
            var unbuilt = build.TotalEntries - build.Written;
            if (unbuilt > 0)
            {
                _logger?.LogWarning(
                    "Coverage inventory covers {Written}/{Total} procedures; the report excludes the rest",
                    build.Written,
                    build.TotalEntries);
                // Records are copied with "with", so the collector's result stays unchanged and
                // only the outcome and written report carry the incomplete flag.
                result = result with { Report = MarkIncomplete(result.Report, unbuilt, build.TotalEntries) };
            }

            // Only file-system errors from the write get their own code (TST0010); any other
            // failure falls through to the outer catch as TST0009.
            try
            {
                await _reportWriter.WriteAsync(
                    result,
                    new CoverageReportOptions { ProjectRoot = projectRoot, OutputDirectory = reportDir, Debug = debug },
                    ct);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                // The report directory is attached to the failure so the caller can see which path
                // could not be written.
                _logger?.LogError(ex, "Coverage report write failed for {ReportDir}", reportDir);
                return Result<CoverageOutcome>.Failure(
                    "TST0010",
                    ex.Message,
                    ("ReportDirectory", reportDir));
            }

            // The summary lines are logged for the run; the per-view detail also goes to the on-disk report.
            foreach (var coverageLine in CoverageConsoleSummary.BuildLines(result.Report))
            {
                // Each line goes out as a single structured value so the summary text is logged
                // without being parsed as a template.
                _logger?.LogInformation("{CoverageSummaryLine}", coverageLine);
            }

            _logger?.LogInformation("COVERAGE report written to {ReportDir}", reportDir);
            // The outcome is built from the possibly incomplete report, so its procedure counts
            // match what was written to disk.
            var summary = result.Report.Summary;
            return Result<CoverageOutcome>.Success(
                new CoverageOutcome
                {
                    Succeeded = true,
                    Converted = ToViewNumbers(summary.Converted),
                    Source = ToViewNumbers(summary.Source),
                    CountedProcedures = summary.CountedProcedures,
                    TotalProcedures = summary.TotalProcedures,
                    UnbuiltProcedures = unbuilt,
                    ReportDirectory = reportDir
                });
        }
        catch (OperationCanceledException)
        {
            // Cancellation is rethrown so the general catch below does not turn it into a TST0009
            // failure result.
            throw;
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Coverage report generation failed for {ProjectRoot}", projectRoot);
            return Result<CoverageOutcome>.Failure(
                "TST0009",
                ex.Message,
                ("ProjectRoot", projectRoot));
        }
    }

    /// <summary>
    /// Removes inventory entries for procedures whose rebuild FAILED in this run. Left in the index, such an
    /// entry would make the report treat the procedure as validated. Without the failures, the index is
    /// returned untouched.
    /// </summary>
    private static IReadOnlyDictionary<string, ProcedureInventory> DropStaleInventories(
        IReadOnlyDictionary<string, ProcedureInventory> inventories,
        IReadOnlyList<string> failedIds)
    {
        // No failures means nothing to drop, and the index the loader returned is passed on as it
        // is.
        if (failedIds.Count == 0)
        {
            return inventories;
        }

        // Ordinal comparison matches the Distinct used for the requested procedure ids, so ids
        // that differ only by case are kept apart.
        var failed = failedIds.ToHashSet(System.StringComparer.Ordinal);
        return inventories
            .Where(entry => !failed.Contains(entry.Key))
            .ToDictionary(entry => entry.Key, entry => entry.Value, System.StringComparer.Ordinal);
    }

    /// <summary>
    /// Stamps the report incomplete and appends the reason why some procedures are missing from it.
    /// </summary>
    private static RunReport MarkIncomplete(RunReport report, int unbuilt, int total)
    {
        // Existing incomplete reasons are kept and this one is appended after them.
        return report with
        {
            Complete = false,
            IncompleteReasons = report.IncompleteReasons.Concat(new[]
            {
                $"{unbuilt} of {total} procedures could not be added to the coverage inventory; "
                + "the report covers the rest."
            }).ToList()
        };
    }

    /// <summary>
    /// The scope goes through CoverageFormat so the outcome shows it the same way the report does.
    /// </summary>
    internal static CoverageViewNumbers ToViewNumbers(CoverageView view) => new()
    {
        ScopeDisplay = CoverageFormat.Scope(view.Scope),
        MetricBasis = view.MetricBasis,
        Pct = view.CoveragePct,
        Covered = view.CoveredNodes,
        Measurable = view.MeasurableNodes,
        MeasurableProcedures = view.MeasurableProcedures
    };

    /// <summary>
    /// Reads the project's source dialect for the coverage report's view selection. A dialect the coverage
    /// package does not know falls back to <see cref="SourceDialect.SqlServer"/>, and the warning points at
    /// the mismatch.
    /// </summary>
    private SourceDialect ResolveSourceDialect(string projectRoot)
    {
        // The project's metadata is the source of truth; an unreadable one falls back to the SQL Server view.
        var metadata = _projectService.LoadSharedProjectMetadata(projectRoot);
        // A failed read or missing data is not fatal: coverage still runs under the SQL Server
        // view.
        if (!metadata.Ok || metadata.Data == null)
        {
            _logger?.LogWarning(
                "COVERAGE: could not read the project source dialect ({Error}); reporting the converted view only.",
                metadata.Error?.Message ?? "unknown error");
            return SourceDialect.SqlServer;
        }

        var projectDialect = metadata.Data.SourceDialect;
        var resolved = ToCoverageDialect(projectDialect);
        // A fallback to SQL Server is only warned about when the project dialect is not SQL Server
        // itself, since SQL Server maps to itself.
        if (resolved == SourceDialect.SqlServer && projectDialect != Databases.Abstractions.SourceDialect.SqlServer)
        {
            _logger?.LogWarning(
                "COVERAGE: source dialect {Dialect} is not known to the coverage package; reporting the converted view only.",
                projectDialect);
        }

        return resolved;
    }

    /// <summary>
    /// Maps the project's source dialect onto the coverage package's view selection. Dialects without a mapping
    /// collapse to <see cref="SourceDialect.SqlServer"/>.
    /// </summary>
    internal static SourceDialect ToCoverageDialect(Databases.Abstractions.SourceDialect dialect) => dialect switch
    {
        Databases.Abstractions.SourceDialect.SqlServer => SourceDialect.SqlServer,
        Databases.Abstractions.SourceDialect.BigQuery => SourceDialect.BigQuery,
        Databases.Abstractions.SourceDialect.Hive => SourceDialect.Hive,
        Databases.Abstractions.SourceDialect.Netezza => SourceDialect.Netezza,
        Databases.Abstractions.SourceDialect.Oracle => SourceDialect.Oracle,
        Databases.Abstractions.SourceDialect.Redshift => SourceDialect.Redshift,
        Databases.Abstractions.SourceDialect.Spark => SourceDialect.Spark,
        Databases.Abstractions.SourceDialect.Teradata => SourceDialect.Teradata,
        Databases.Abstractions.SourceDialect.Snowflake => SourceDialect.Snowflake,
        Databases.Abstractions.SourceDialect.AzureSynapse => SourceDialect.AzureSynapse,
        Databases.Abstractions.SourceDialect.Db2 => SourceDialect.Db2,
        Databases.Abstractions.SourceDialect.Greenplum => SourceDialect.Greenplum,
        Databases.Abstractions.SourceDialect.Postgresql => SourceDialect.Postgresql,
        Databases.Abstractions.SourceDialect.Sybase => SourceDialect.Sybase,
        _ => SourceDialect.SqlServer
    };
}
