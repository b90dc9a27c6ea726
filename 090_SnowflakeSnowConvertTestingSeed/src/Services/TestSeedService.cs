/*
 * Runs one test-seed operation from start to finish. It checks the options, loads code units into
 * the registry, builds a generation context, optionally matches an execution log, builds and
 * writes per-procedure test YAMLs and ETL stubs, and finally writes the runner's test_config.yaml.
 * A single TestSeedResult gathers counts, diagnostic lists and errors across every step. Input
 * problems return early with an error, while any exception is caught and reported under the step
 * name held in currentStep. One BteqSeedCollector and the global binding plan derived from it link
 * config building, file writing and runner config generation, so those calls must stay in that
 * order.
 */
using System.IO.Abstractions;
using System.Collections.Concurrent;
using Microsoft.Extensions.DependencyInjection;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Etl;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Utils;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Common.TelemetryMonitor.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Orchestrates test seeding across multiple source languages
/// </summary>
internal class TestSeedService : ITestSeedService, IDisposable
{
    private readonly IScaiLogger _logger;
    private readonly LanguageServiceFactoryRegistry _languageFactoryRegistry;
    private readonly IExecutionMatcher _executionMatcher;
    /// <summary>
    /// This service disposes the registry service when it is itself disposed, so the registry's
    /// lifetime is tied to this object.
    /// </summary>
    private readonly ICodeUnitRegistryService _codeUnitRegistryService;
    private readonly EtlTestSeedEmitter _etlEmitter;
    private readonly ITestFileGenerator _testFileGenerator;
    private readonly IShellBindingsReader _shellBindingsReader;
    private readonly IExecLogCoverageReader _coverageReader;
    private readonly IFileSystem _fileSystem;
    private readonly ITelemetryService _telemetry;
    /// <summary>
    /// Set once by Dispose(bool) so that repeated Dispose calls release the registry only once.
    /// </summary>
    private bool disposed;

    public TestSeedService(
        IScaiLogger logger,
        LanguageServiceFactoryRegistry languageFactoryRegistry,
        IExecutionMatcher executionMatcher,
        ICodeUnitRegistryService codeUnitRegistryService,
        EtlTestSeedEmitter etlEmitter,
        ITestFileGenerator testFileGenerator,
        IShellBindingsReader shellBindingsReader,
        IExecLogCoverageReader coverageReader,
        IFileSystem fileSystem,
        ITelemetryService telemetry)
    {
        _logger = logger;
        _languageFactoryRegistry = languageFactoryRegistry;
        _executionMatcher = executionMatcher;
        _codeUnitRegistryService = codeUnitRegistryService;
        _etlEmitter = etlEmitter;
        _testFileGenerator = testFileGenerator;
        _shellBindingsReader = shellBindingsReader;
        _coverageReader = coverageReader;
        _fileSystem = fileSystem;
        _telemetry = telemetry;
    }

    /// <summary>
    /// Gets the list of supported source dialects.
    /// </summary>
    public IEnumerable<SourceDialect> SupportedLanguages => _languageFactoryRegistry.SupportedDialects;

    /// <summary>
    /// Builds its result step by step and returns it rather than throwing. Validation failures
    /// return early with an entry in Errors. Exceptions from any later step are turned into an
    /// error entry plus Success = false. The completion telemetry in the finally block fires on
    /// every path, including the early returns.
    /// </summary>
    public async Task<TestSeedResult> ExecuteAsync(SeedOptions options)
    {
        var result = new TestSeedResult();
        // Names the step being run; the catch block prefixes the error with it, so it has to be
        // reassigned before each step's work starts or failures would be reported against the
        // previous step.
        var currentStep = "input validation";
        // Declared outside the try so its elapsed time is still available to the catch and finally
        // blocks for DurationMs.
        using var totalTimer = new TimingScope(_logger, "total seed operation");

        // Top-level telemetry envelope.
        _telemetry.TrackEvent("testSeedStarted", new
        {
            options.Language,
            ProjectName = Path.GetFileName(Path.TrimEndingDirectorySeparator(options.ProjectRoot)),
            HasExecutionLog = !string.IsNullOrWhiteSpace(options.ExecutionLogFilePath)
        });

        try
        {
            // Step 1: Input Validation
            var sourceDialect = options.Language.ParseDialect();
            // A dialect string that does not parse is rejected before any registry lookup; the
            // message lists the registered dialects to help the caller correct the option.
            if(sourceDialect == SourceDialect.Unknown)
            {
                result.Errors.Add($"Unknown source dialect '{options.Language}'. Supported: {string.Join(", ", _languageFactoryRegistry.SupportedDialects)}");
                return result;
            }

            var languageServiceFactory = _languageFactoryRegistry.GetFactory(sourceDialect);
            // Parsing can succeed for a dialect that has no registered factory, so this second
            // check is needed before the factory is used in every later step.
            if(languageServiceFactory == null)
            {
                result.Errors.Add($"Source dialect '{sourceDialect}' is not supported. Supported: {string.Join(", ", _languageFactoryRegistry.SupportedDialects)}");
                return result;
            }

            // The execution log is optional: a null, empty or whitespace path counts as absent and
            // skips both this existence check and step 4 entirely.
            var hasExecutionLog = !string.IsNullOrWhiteSpace(options.ExecutionLogFilePath);
            if(hasExecutionLog && !_fileSystem.File.Exists(options.ExecutionLogFilePath))
            {
                result.Errors.Add($"Log file not found: {options.ExecutionLogFilePath}");
                return result;
            }

            if (!_fileSystem.Directory.Exists(options.ProjectRoot))
            {
                result.Errors.Add($"Project root not found: {options.ProjectRoot}");
                return result;
            }

            // The target names are sorted ordinally so the error message lists them in the same
            // order on every run.
            if (!_etlEmitter.HasTarget(options.EtlTarget))
            {
                result.Errors.Add(
                    $"Unknown ETL seed target '{options.EtlTarget}'. " +
                    $"Registered: {string.Join(", ", _etlEmitter.TargetNames.Order(StringComparer.Ordinal))}");
                return result;
            }

            // This only warns; append mode still goes ahead.
            if (options.Append)
            {
                _logger.Warning("--append: comments inside the YAML body of existing test files will not be preserved.");
            }

            // Step 2: Load Code Units from Registry
            currentStep = "step 2 / load code units";
            using (new TimingScope(_logger, currentStep))
            {
                _logger.Info("Loading Code Units", new Dictionary<string, object?> { ["path"] = options.ProjectRoot });
                // Populates the code-unit registry from the project using the dialect's factory;
                // every later step runs after this call.
                _codeUnitRegistryService.Load(options, languageServiceFactory);
            }

            currentStep = "step 3 / build context";
            TestGenerationContext context;
            using (new TimingScope(_logger, currentStep))
            {
                // The context built here is what the execution matcher reads in step 4.
                context = TestGenerationContext.Create(options, languageServiceFactory);
            }

            // Step 4: Parse Execution Log (optional — when absent every code unit gets a
            // stub YAML and the capture phase discovers the executions from the database)
            currentStep = "step 4 / parse + match execution log";
            using (new TimingScope(_logger, currentStep))
            {
                if (hasExecutionLog)
                {
                    _logger.Info("Parsing execution log", new Dictionary<string, object?> { ["logFile"] = options.ExecutionLogFilePath });
                    // Runs only when a log path was supplied and verified to exist above.
                    var matchResult = await _executionMatcher.MatchExecutionsAsync(context);

                    // Counts both matched and unmatched executions; for example, 12 matched and 3
                    // unmatched gives 15.
                    result.TotalExecutionsFound = matchResult.MatchedCount + matchResult.UnmatchedCount;
                    result.UnmatchedCodeUnits = matchResult.UnmatchedCodeUnits.ToList();
                    result.UnparsedStatementCount = matchResult.UnparsedStatementCount;

                    _logger.Info("Found procedure executions", new Dictionary<string, object?>
                    {
                        ["total"] = result.TotalExecutionsFound,
                        ["matched"] = matchResult.MatchedCount,
                        ["unmatched"] = matchResult.UnmatchedCount
                    });
                }
                else
                {
                    _logger.Info("No execution log provided; generating stub YAML files for every code unit.");
                }
            }

            // Step 5: Generate Test YAMLs
            GlobalBindingPlan globalBindingPlan;
            using (new TimingScope(_logger, "step 5+5b / YAML generation"))
            {
                currentStep = "step 5 / generate test YAMLs";
                // The parsed shell bindings supply both the substitution values and the
                // positional-argument references that are checked next.
                var shellBindings = _shellBindingsReader.Read(options);
                // Shell values stay as raw substitution text: YAML-quoting belongs at
                // the config-YAML serialization boundary, not inside the generators.
                var origins = shellBindings.Values;
                // Records any missing positional args on the result and warns, but does not stop
                // generation.
                WarnOnMissingBindingArgs(options, shellBindings, result);

                // A path that is an existing directory is kept as is; any other path is replaced
                // by its parent directory. Null or empty parents are dropped: a bare file name
                // such as "run.sh" has an empty directory name. Duplicates are then removed
                // ordinally, so "scripts/run.sh" and "scripts" both yield a single "scripts" root.
                var bindingSourceRoots = options.BindingsSources
                    .Select(p => _fileSystem.Directory.Exists(p) ? p : Path.GetDirectoryName(p))
                    .Where(root => !string.IsNullOrEmpty(root))
                    .Select(root => root!)
                    .Distinct(StringComparer.Ordinal)
                    .ToList();
                // The collector gathers missing fixtures, unresolved bindings and unreadable
                // scripts while configs are built; those lists are read into the result only after
                // building and writing finish.
                var collector = new BteqSeedCollector(
                    _fileSystem,
                    options.ProjectRoot,
                    bindingSourceRoots,
                    origins,
                    options.SourceBindingWrappers);

                IReadOnlyList<BuiltTestConfig> builtConfigs;
                using (var buildScope = new TimingScope(_logger, "step 5 / build configs"))
                {
                    // Warm (or load) the capture coverage index so building TestCase.Opaque per
                    // procedure is a lookup, not parsing each exec artifact once per procedure.
                    var coverageIndex = _coverageReader.Load(options.ExecutionLogFilePath);
                    // Builds every config in memory first, limited to MaxCases per unit, passing
                    // the shared collector and coverage index so they are filled or consulted in
                    // this single pass.
                    var buildResult = await _testFileGenerator.BuildConfigsAsync(
                        languageServiceFactory, options.ProjectRoot, options.MaxCases, collector, origins,
                        coverageIndex);
                    builtConfigs = buildResult.Configs;
                    ReportSkippedCodeUnits(buildResult.Skipped, result);
                    // The global plan is taken from the collector only after all configs are
                    // built, so it reflects bindings seen across every unit; its hoisted names are
                    // passed both to the writer and to the runner config in step 6.
                    globalBindingPlan = collector.BuildGlobalPlan();
                    result.HoistedBindingCount = globalBindingPlan.HoistedNames.Count;
                    if (globalBindingPlan.HoistedNames.Count > 0)
                    {
                        _logger.Info("Hoisting shared BTEQ bindings to global test_config",
                            new Dictionary<string, object?> { ["count"] = globalBindingPlan.HoistedNames.Count });
                    }
                    _telemetry.TrackEvent("testConfigBuildCompleted", new
                    {
                        ElapsedMs = buildScope.ElapsedMilliseconds,
                        HoistedBindings = globalBindingPlan.HoistedNames.Count,
                        MissingFixtures = collector.MissingFixtures.Count,
                        UnresolvedBindings = collector.UnresolvedBindings.Count,
                        UnreadableScripts = collector.UnreadableScripts.Count
                    });
                }

                using (var buildScope = new TimingScope(_logger, "step 5 / write configs"))
                {
                    // Write from the already-built configs: one BTEQ scan total instead of a
                    // second per-procedure pass inside the writer.
                    var testFiles = await _testFileGenerator.WriteConfigsAsync(
                        languageServiceFactory, builtConfigs, options.Append, globalBindingPlan.HoistedNames);
                    result.TestFiles = testFiles;
                    // The total case count sums the per-file case counts; stub and not-testable
                    // files are counted by their flags.
                    result.TotalTestCases = testFiles.Sum(file => file.TestCaseCount);
                    result.TestFilesCreated = testFiles.Count;
                    result.StubFilesCreated = testFiles.Count(file => file.IsStub);
                    var notTestableFiles = testFiles.Where(file => file.IsNotTestable).ToList();
                    result.NotTestableFilesCreated = notTestableFiles.Count;
                    // Assumes every file flagged IsNotTestable carries a reason. Sorting by name
                    // and then by reason keeps the reported order the same from run to run.
                    result.NotTestableUnits = notTestableFiles
                        .Select(file => new NotTestableUnit(file.ProcedureName, file.NotTestableReason!))
                        .OrderBy(unit => unit.Name, StringComparer.Ordinal)
                        .ThenBy(unit => unit.Reason, StringComparer.Ordinal)
                        .ToList();
                    _telemetry.TrackEvent("testFileWriteCompleted", new
                    {
                        ElapsedMs = buildScope.ElapsedMilliseconds,
                        result.TestFilesCreated,
                        result.StubFilesCreated,
                        result.NotTestableFilesCreated,
                        result.PopulatedFiles,
                        result.TotalTestCases
                    });

                    if (notTestableFiles.Count > 0)
                    {
                        _logger.Warning("Objects classified as not testable by baseline comparison; routed to manual validation",
                            new Dictionary<string, object?> { ["count"] = notTestableFiles.Count });
                        _telemetry.TrackEvent("testNotTestableClassified", new
                        {
                            Count = notTestableFiles.Count,
                            // Reason counts only, never the object names.
                            ReasonCounts = notTestableFiles
                                .GroupBy(file => file.NotTestableReason!)
                                .OrderByDescending(group => group.Count())
                                .ThenBy(group => group.Key, StringComparer.Ordinal)
                                .ToDictionary(group => group.Key, group => group.Count())
                        });
                    }
                }

                // Each entry is formatted as "unit: importPath -> fixturePath".
                result.MissingFixtures = collector.MissingFixtures
                    .Select(m => $"{m.UnitName}: {m.ImportPath} -> {m.FixturePath}")
                    .ToList();
                if (collector.MissingFixtures.Count > 0)
                {
                    _logger.Warning("Import fixtures must be staged manually before capture",
                        new Dictionary<string, object?> { ["count"] = collector.MissingFixtures.Count });
                }

                // Each unresolved binding is also listed in the warning so the user knows which
                // YAML values to fill in.
                result.UnresolvedBindings = collector.UnresolvedBindings.ToList();
                if (result.UnresolvedBindings.Count > 0)
                {
                    _logger.Warning(
                        $"{result.UnresolvedBindings.Count} BTEQ binding(s) could not be resolved from " +
                        $"the shell script and need values before `scai test capture` (the runner refuses to load with any __REPLACE_ME__ left): " +
                        $"{string.Join(", ", result.UnresolvedBindings)}. Fill their source/target names in the generated test YAML / test_config.yaml.",
                        new Dictionary<string, object?> { ["bindings"] = result.UnresolvedBindings });
                }

                // Skipped script reads mean the affected unit got no wrapper value —
                // surface them explicitly.
                result.UnreadableScripts = collector.UnreadableScripts.ToList();
                if (result.UnreadableScripts.Count > 0)
                {
                    _logger.Warning(
                        $"{result.UnreadableScripts.Count} source script(s) could not be read while " +
                        $"discovering wrapper bindings; their @PARAM@/<param> placeholders were skipped: " +
                        $"{string.Join(", ", result.UnreadableScripts)}.",
                        new Dictionary<string, object?> { ["scripts"] = result.UnreadableScripts });
                }

                // Synthesize ETL/datapipeline stub YAMLs.
                currentStep = "step 5b / generate ETL stubs";
                // ETL stubs are emitted after the procedure test files, using the same project
                // root and append setting; the target was checked as registered during validation.
                var etlResult = await _etlEmitter.EmitAsync(options.ProjectRoot, options.Append, options.SourceQueryRunner, options.TargetDatabase, options.EtlTarget);
                result.EtlStubFilesCreated = etlResult.Written.Count;
                result.EtlSkippedCount = etlResult.Skipped.Count;
                // A per-reason summary of the skips goes on the result and into the log entry
                // below; each skip is also logged separately.
                result.EtlSkipReasons = etlResult.Skipped.SummarizeByReason();
                foreach (var (id, path, reason) in etlResult.Skipped)
                {
                    _logger.Info("[skip]", new Dictionary<string, object?>
                    {
                        ["path"] = path,
                        ["unitId"] = id,
                        ["reason"] = reason.ToReasonCode(),
                    });
                }
                _logger.Info("Created ETL stub YAMLs", new Dictionary<string, object?>
                {
                    ["written"] = etlResult.Written.Count,
                    ["skipped"] = etlResult.Skipped.Count,
                    ["skip_counts"] = result.EtlSkipReasons,
                    ["etlTarget"] = options.EtlTarget,
                });
                // Warns only when append mode actually wrote ETL files.
                if (options.Append && etlResult.Written.Count > 0)
                {
                    _logger.Warning("--append: comments inside the YAML body of existing ETL test files will not be preserved.");
                }
            }

            // Set before step 6 runs; if writing the runner config throws, the catch block sets it
            // back to false.
            result.Success = true;

            // Write test_config.yaml for the capture/validation phases
            using (var configScope = new TimingScope(_logger, "step 6 / generate test_config.yaml"))
            {
                currentStep = "step 6 / generate test_config.yaml";
                // Uses the same global binding plan as the file writer, so hoisted names end up in
                // the runner config.
                await _testFileGenerator.GenerateTestRunnerConfigAsync(languageServiceFactory, options.SettingsDirectory, globalBindingPlan, options.SourceBindingWrappers);
                _telemetry.TrackEvent("runnerConfigGenerated", new
                {
                    ElapsedMs = configScope.ElapsedMilliseconds,
                    HoistedBindings = globalBindingPlan.HoistedNames.Count
                });
            }

            _logger.Info("Created test files", new Dictionary<string, object?>
            {
                ["total"] = result.TestFilesCreated,
                ["populated"] = result.PopulatedFiles,
                ["stubs"] = result.StubFilesCreated,
                ["notTestable"] = result.NotTestableFilesCreated,
                ["testCases"] = result.TotalTestCases
            });
            // This list is only filled when an execution log was matched in step 4.
            if (result.UnmatchedCodeUnits.Count > 0)
            {
                _logger.Warning("Code units could not be matched to the registry", new Dictionary<string, object?>
                {
                    ["count"] = result.UnmatchedCodeUnits.Count
                });
            }
        }
        catch (Exception ex)
        {
            // Carries the same language and project-name fields as the start event, plus the
            // elapsed time up to the failure.
            _telemetry.TrackException(ex, new
            {
                options.Language,
                ProjectName = Path.GetFileName(Path.TrimEndingDirectorySeparator(options.ProjectRoot)),
                DurationMs = totalTimer.ElapsedMilliseconds
            });
            // Describes the whole cause chain rather than only the outer exception's message.
            var causeChain = ExceptionChain.Describe(ex);
            // The full chain rides on the structured error so each cause is recorded,
            // not only the outer message.
            _logger.Error($"Error during seed operation at {currentStep}: {causeChain}", ex,
                ExceptionChain.LogContext(ex));
            // The error reads as "<step>: <cause chain>", for example "step 5b / generate ETL
            // stubs: ...".
            result.Errors.Add($"{currentStep}: {causeChain}");
            result.Success = false;
        }
        finally
        {
            // Runs on success, on failure and on the validation early returns, so every start
            // event is paired with a completion event.
            _telemetry.TrackEvent("testSeedCompleted", new
            {
                DurationMs = totalTimer.ElapsedMilliseconds,
                result.Success,
                Counts = SeedCounts.From(result)
            });
        }

        return result;
    }

    /// <summary>
    /// Promotes the call-level skipped-code-unit summary onto the structured result and logs
    /// one warning per skip.
    /// </summary>
    private void ReportSkippedCodeUnits(
        IReadOnlyList<SkippedCodeUnitInfo> skipped,
        TestSeedResult result)
    {
        // Copies the summary into a list on the result, then logs one warning per skipped unit.
        result.SkippedCodeUnits = skipped.ToList();
        foreach (var info in skipped)
        {
            SkippedCodeUnitLog.Warn(_logger, info);
        }
    }

    /// <summary>
    /// Warns when shell scripts reference positional arguments beyond what
    /// --bindings-args supplied: values depending on that arg stay __REPLACE_ME__,
    /// so tell the user exactly which args to re-run with.
    /// Stores the missing positions on the result.
    /// </summary>
    private void WarnOnMissingBindingArgs(
        SeedOptions options,
        ShellBindingsParse parse,
        TestSeedResult result)
    {
        // A referenced position counts as missing when it is greater than the number of supplied
        // args. With two args supplied and references to $1, $3 and $5, the missing list is [3, 5]
        // and the message shows "$3, $5".
        var supplied = options.BindingsArgs.Count;
        var missing = parse.ReferencedArgPositions
            .Where(position => position > supplied)
            .OrderBy(position => position)
            .ToList();
        // When nothing is missing, MissingBindingArgs on the result is left untouched and no
        // warning is logged.
        if (missing.Count == 0) return;

        result.MissingBindingArgs = missing;
        var detail = string.Join(", ", missing.Select(position => $"${position}"));
        _logger.Warning(
            $"--bindings-from shell scripts reference positional args {detail} but only {supplied} --bindings-args were supplied; values depending on them are left " +
            "as __REPLACE_ME__. Re-run with the missing args to resolve them.");
    }

    /// <summary>
    /// Public dispose path: releases managed resources and suppresses finalization.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Follows the standard dispose pattern. The registry service is disposed only when disposing
    /// is true, and the flag is set in either case so later calls do nothing.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        if (disposed)
        {
            return;
        }

        if (disposing)
        {
            _codeUnitRegistryService.Dispose();
        }
        disposed = true;
    }
}
