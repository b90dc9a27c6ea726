using System.Collections.Concurrent;
using System.Threading.Channels;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Services.CodeDeployment;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Cli.Services.Testing;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;
using SpectreConsoleProgress = Spectre.Console.Progress;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen;

/// <summary>
/// Abstract base class for test generation commands that provides shared infrastructure
/// including progress reporting, live output streaming, and result handling.
/// </summary>
/// <typeparam name="TOptions">The job options type for the specific command.</typeparam>
/// <typeparam name="TSettings">The command settings type.</typeparam>
public abstract class TestGenerationCommandBase<TOptions, TSettings>
    : JobCommandBase<TOptions, TestGenerationStateData, TestGenerationResult, TSettings>
    where TOptions : class
    where TSettings : CommandSettings
{
    private TaskCompletionSource? _jobCompletion;
    private readonly IPlatformUtils _platformUtils;
    protected readonly ICodeUnitRegistryProvider RegistryProvider;

    /// <summary>Gets the progress label shown while running (e.g., "Generating", "Comparing", "Comparing schemas").</summary>
    protected abstract string ProgressLabel { get; }

    /// <summary>Gets the progress verb shown during execution (e.g., "Generating", "Comparing", "Comparing Schemas").</summary>
    protected abstract string ProgressVerb { get; }

    protected override IReadOnlySet<SourceDialect> SupportedLanguages =>
        DatabaseCapabilities.TestGenerationDialects;

    protected override string UnsupportedLanguageError => "TST0003";

    protected override string SupportedLanguagesDisplayString =>
        DatabaseCapabilities.TestGenerationDialectsDisplayString;

    protected override Task<Result> PrepareExecutionAsync(TSettings settings)
    {
        // The source database is resolved from the project's configured dialect (PRJ0009 if absent/invalid),
        // not a CLI flag.
        if (this.ProjectMetadata?.SourceDialect.ToDbType() is null)
        {
            return Task.FromResult(Result.Failure("PRJ0009"));
        }

        if (RequiresSourceBindings)
        {
            // The source schema comes from a source:<iface> connection in database-bindings.json, so the
            // command fails fast here, before any connection, validation or test-data step.
            var preflight = SourceBindingsPreflight.Check(ProjectService, ProjectRoot);
            if (!preflight.Ok) return Task.FromResult(preflight);
        }

        // Bindings are loaded even when the preflight check is skipped, so subclasses always get a
        // dictionary, possibly empty.
        SourceDatabaseBindings = SourceBindingsPreflight.LoadSourceBindings(ProjectRoot, Logger);
        return Task.FromResult(Result.Success());
    }

    /// <summary>
    /// Whether this command requires a source: interface binding in database-bindings.json. True by
    /// default.
    /// </summary>
    protected virtual bool RequiresSourceBindings => true;

    /// <summary>
    /// Source:&lt;iface&gt; → resolved connection string from database-bindings.json.
    /// Populated in PrepareExecutionAsync for use by concrete subclasses.
    /// </summary>
    protected IReadOnlyDictionary<string, string> SourceDatabaseBindings { get; private set; } =
        new Dictionary<string, string>();

    /// <summary>
    /// Queue used to relay output lines from the background execution thread to the main display thread.
    /// </summary>
    private readonly ConcurrentQueue<string> _outputQueue = new();

    protected TestGenerationCommandBase(
        IJobOrchestrator<TOptions, TestGenerationResult, TestGenerationStateData> orchestrator,
        IResultWriter<TOptions, TestGenerationResult> writer,
        ICodeUnitRegistryProvider registryProvider,
        ISourceDriverResolver driverResolver,
        IDriverLoaderCache driverLoaderCache,
        IDatabaseBindingsFileReader databaseBindingsFileReader,
        IPlatformUtils platformUtils,
        CommandDependencies dependencies
    ) : base(orchestrator, writer, dependencies)
    {
        RegistryProvider = registryProvider;
        _platformUtils = platformUtils;
        DriverResolver = driverResolver;
        DriverLoaderCache = driverLoaderCache;
        DatabaseBindingsFileReader = databaseBindingsFileReader;
    }

    protected IDatabaseBindingsFileReader DatabaseBindingsFileReader { get; }

    /// <summary>
    /// Executes test generation in background while showing progress, streaming last executed test output.
    /// Uses a ConcurrentQueue to communicate between the thread (which runs the test generation) and the display thread (which renders output).
    /// </summary>
    protected override async Task<JobResult<TestGenerationResult>> ExecuteWithProgressAsync(TOptions jobOptions)
    {
        // Initialize TaskCompletionSource for this execution
        _jobCompletion = new TaskCompletionSource();
        string? jobId = null;
        JobResult<TestGenerationResult>? earlyFailure = null;

        await Console.Progress()
            .AutoClear(true)
            .Columns(InfiniteProgressColumns)
            .StartAsync(async ctx =>
            {
                var mainTask = ctx.AddTask($"[green]{ProgressLabel}...[/]");
                mainTask.IsIndeterminate = true;
                mainTask.StartTask();

                // Start async test generation
                var startResult = await Orchestrator.StartJob(ProjectMetadata!.ProjectId, jobOptions, OnBackgroundStateChanged);

                // A job that never started has no id and will never reach a terminal state, so the
                // failure is captured here and returned before the render loop, which would
                // otherwise wait forever.
                if (!startResult.TryGetData(out jobId))
                {
                    // Job failed to start - capture error and set result
                    earlyFailure = JobResult<TestGenerationResult>.Failure(
                        startResult.Error?.Kind ?? JobErrorKind.Unspecified,
                        startResult.Error?.Message ?? "Job failed to start",
                        startResult.Error?.Details
                    );
                }
                else
                {
                    // Keep the spinner until the job finishes or the first output line arrives
                    while (!_jobCompletion.Task.IsCompleted && _outputQueue.IsEmpty)
                    {
                        // Polling every 100 ms as well as waiting on completion keeps the loop
                        // responsive when the first output line arrives, because enqueuing a line
                        // does not signal the completion source.
                        await Task.WhenAny(_jobCompletion.Task, Task.Delay(100));
                    }

                    // Stopping the indeterminate task with AutoClear removes the spinner, so
                    // streamed lines print below a cleared progress area instead of fighting the
                    // live display.
                    mainTask.IsIndeterminate = false;
                    mainTask.Value = 100;
                    mainTask.StopTask();
                }
            });

        if (earlyFailure is not null)
        {
            return earlyFailure;
        }

        // Main thread render loop: render the items until completion is signaled
        while (!_jobCompletion.Task.IsCompleted)
        {
            DrainOutputQueue();
            // The 50 ms delay bounds how long a queued line waits before it is shown; completion
            // wakes the loop at once.
            await Task.WhenAny(_jobCompletion.Task, Task.Delay(50));
        }
        // One more drain after completion prints lines enqueued between the last drain and the
        // terminal state.
        DrainOutputQueue();

        return Orchestrator.GetJobResult(ProjectMetadata!.ProjectId, jobId!);
    }

    private void OnBackgroundStateChanged(JobState<TestGenerationStateData> state)
    {
        // Terminal states only signal completion; any output line carried by a terminal state is
        // not enqueued.
        if (state.Status.IsTerminal())
        {
            // TrySetResult tolerates repeated terminal notifications, and the null check covers
            // callbacks arriving before a run has set up the completion source.
            _jobCompletion?.TrySetResult();
            return;
        }

        if (state.Data is { } data && data.LastOutputLine is not null)
        {
            // Enqueue each line separately for proper markup rendering
            _outputQueue.Enqueue(data.LastOutputLine);
        }
    }

    /// <summary>
    /// Called from OnStateChanged (background thread) to handle state updates.
    /// Base implementation is a no-op — output streaming is handled via OnBackgroundStateChanged.
    /// </summary>
    protected override void ProcessStateChanged(JobState<TestGenerationStateData> state)
    {
        // No-op: output streaming is handled via OnBackgroundStateChanged -> _outputQueue
    }

    protected override int HandleJobResult(JobResult<TestGenerationResult> result)
    {
        if (!result.Ok)
        {
            var errorMsg = OdbcOpenSslLoadFailure.WithHint(
                result.Error?.Message ?? "Unknown error occurred", _platformUtils);
            DisplayAndLogError($"{Writer.JobTitle} failed: {errorMsg}", Writer.JobTitle, null);
            return 1;
        }

        if (result.Data is not { } data)
        {
            DisplayAndLogError($"{Writer.JobTitle} completed but returned no result data.", Writer.JobTitle, null);
            return 1;
        }

        if (data.UserFriendlyError is { } userFriendlyError)
        {
            // The hint is applied to the stored error so both the early error path and the repeat
            // after results show the same text.
            data.UserFriendlyError = OdbcOpenSslLoadFailure.WithHint(userFriendlyError, _platformUtils);
        }

        // An error with no case outcome at all is reported alone and exits 1; if any cases, counts
        // or baseline files exist, the results are written first so partial work stays visible.
        if (!string.IsNullOrWhiteSpace(data.UserFriendlyError) && !HasCaseOutcome(data))
        {
            DisplayAndLogError(
                data.UserFriendlyError,
                Writer.JobTitle);
            return 1;
        }

        Writer.WriteResults(data);
        // Show the error again after the results, which matters for long-running operations/in CI environments
        DisplayErrorWithoutCapture(data.UserFriendlyError, Writer.JobTitle);

        // Exit code is 1 on any failure counted by HasFailures or any user-facing error, even when
        // results were written, so CI treats partial runs as failed.
        return HasFailures(data) || !string.IsNullOrWhiteSpace(data.UserFriendlyError) ? 1 : 0;
    }

    /// <summary>
    /// Only Failed counts by default; errors and missing baselines do not fail the exit code unless
    /// a subclass overrides this.
    /// </summary>
    protected virtual bool HasFailures(TestGenerationResult result) => result.Failed > 0;

    /// <summary>
    /// True if anything at all was produced, e.g. TotalCases = 0 with one baseline file still
    /// counts as an outcome.
    /// </summary>
    protected static bool HasCaseOutcome(TestGenerationResult result) =>
        result.TotalCases > 0 ||
        result.Passed > 0 ||
        result.Failed > 0 ||
        result.Errors > 0 ||
        result.NoBaseline > 0 ||
        result.BaselineFiles.Count > 0;

    /// <summary>
    /// Drains the output queue, rendering each line with markup escaping on the main display thread.
    /// Empty lines are rendered as blank space (not as literal markup).
    /// </summary>
    private void DrainOutputQueue()
    {
        while (_outputQueue.TryDequeue(out var line))
        {
            if (line.Length == 0)
            {
                Console.WriteLine();
            }
            else
            {
                // Escaping keeps brackets in test output from being parsed as Spectre markup;
                // literal "\n" sequences are turned into real line breaks before printing.
                Console.MarkupLine(Markup.Escape(line.Replace("\\n", "\n")));
            }
        }
    }

    /// <summary>
    /// Populates telemetry with updated code unit counts from the registry.
    /// </summary>
    protected override void PopulateCodeUnitTelemetry(CodeUnitTelemetryEmitter emitter, JobResult<TestGenerationResult> result)
    {
        // Re-populate using Testing status (testing command updates testing status)
        emitter.PopulateFromRegistry(RegistryProvider,
            cu => cu.CloudStatus?.Testing?.Status?.ToString() ?? "Unknown");
    }
}
