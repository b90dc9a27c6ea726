/*
 * Drives the Rust conversion engine, scrat, as a child process for the worker pipeline.
 * StartConnection runs a version handshake that checks the message format and picks the requested
 * language. ValidateParameters asks scrat for a plan of the input and caches it for
 * GetCodeDescriptor. Execute runs the conversion, feeding progress messages into the progress tree
 * and exporting reports on success. Every engine call goes through RunChildAsync, which starts one
 * child under a lock and records it as the active child so Disconnect, Cancel and disposal can
 * kill it. StartConnection must succeed first, because LanguageName throws until a language has
 * been chosen.
 */
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Model;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Miberia.Product.Licensing.Manager;
using Miberia.Product.Licensing.Manager.DTOs;
using Snowflake.SnowConvert.Jobs.Controller.Utils;
using Snowflake.SnowConvertDesktop.Common.Utils;
using System.Globalization;
using System.IO.Abstractions;
using CodeDescriptorModel = Miberia.Common.Contracts.CodeProcessor.CodeDescriptor;
using FileDescriptorModel = Miberia.Common.Contracts.CodeProcessor.FileDescriptor;

namespace Snowflake.SnowConvert.Jobs.Controller.Rust;

/// <summary>
/// The code processor that uses the Rust engine (<c>scrat</c>) instead of the .NET CSnakes engine.
/// </summary>
/// <remarks>
/// This one does not embed the engine: it drives <c>scrat</c> as a managed child process.
/// </remarks>
public class RustCodeProcessor : IIsolatedCodeProcessor
{
    /// <summary>
    /// Key under which Execute writes the application version into the caller's additional
    /// parameters before it builds scrat's arguments.
    /// </summary>
    private const string AppVersionKey = "AppVersion";
    /// <summary>
    /// Month and day without leading zeros and a 12-hour clock with AM/PM; formatted with the
    /// invariant culture, so the stamp does not depend on the machine's locale.
    /// </summary>
    private const string LogStampFormat = "M/d/yyyy h:mm:ss tt";

    /// <summary>
    /// Limit for the version handshake only; it can be replaced per instance through
    /// VersionTimeout, and plan and execute calls pass no timeout.
    /// </summary>
    internal static readonly TimeSpan DefaultVersionTimeout = TimeSpan.FromSeconds(60);
    /// <summary>
    /// How long Disconnect waits for a killed child before it logs a warning; it returns after that
    /// either way.
    /// </summary>
    internal static readonly TimeSpan DisconnectGracePeriod = TimeSpan.FromSeconds(10);

    private readonly bool ignoreLicense;
    private readonly Action<string>? postProcessor;
    /// <summary>
    /// Null means StartConnection asks RustChildLocator for the path.
    /// </summary>
    private readonly string? injectedChildPath;
    /// <summary>
    /// Receives every message from an Execute run except the summary and the error, and is finished
    /// once per run.
    /// </summary>
    private readonly RustProgressTree progress = new();
    private readonly VersionInfoProvider versionInfoProvider = new();
    /// <summary>
    /// Guards activeChild and disposed. A child is started and recorded under this lock, so
    /// disposal cannot slip in between the disposed check and the recording.
    /// </summary>
    private readonly object gate = new();

    /// <summary>
    /// Empty until StartConnection succeeds; then it holds the extensions the engine reported for
    /// the chosen language.
    /// </summary>
    private List<string> supportedExtensions = new();
    private string? childPath;
    /// <summary>
    /// Null until a handshake succeeds; StartConnection's early return and LanguageName both rely
    /// on it.
    /// </summary>
    private RustLanguageInfo? language;
    private ILogger? logger;

    /// <summary>The child scrat is running now, when there is one; the run waits for its end.</summary>
    private RustChildProcess? activeChild;

    /// <summary>The plan asked by validation, so the code descriptor needs no second call to the engine.</summary>
    private PlanOfInput? cachedPlan;

    /// <summary>Set while <see cref="Execute"/> runs, so disconnecting cannot end a run that is going on.</summary>
    private volatile bool executing;
    /// <summary>
    /// Set once, under gate, by DisposeAsync.
    /// </summary>
    private bool disposed;

    /// <param name="isolatedCodeProcessorType">The language the Rust engine is asked to convert.</param>
    /// <param name="childExecutablePath">
    /// The scrat this code processor starts. <c>null</c> looks it up where the product places it; a value lets a
    /// caller point straight at a <c>scrat</c> it built itself.
    /// </param>
    public RustCodeProcessor(
        IsolatedCodeProcessorType isolatedCodeProcessorType,
        LicenseSettings? licenseSettings,
        bool ignoreLicense,
        Action<string>? postProcessor = null,
        string? childExecutablePath = null)
    {
        IsolatedCodeProcessorType = isolatedCodeProcessorType;
        LicenseSettings = licenseSettings;
        this.ignoreLicense = ignoreLicense;
        this.postProcessor = postProcessor;
        injectedChildPath = childExecutablePath;
    }

    internal TimeSpan VersionTimeout { get; init; } = DefaultVersionTimeout;

    public IsolatedCodeProcessorType IsolatedCodeProcessorType { get; }
    public string Name => "SnowConvert";
    /// <summary>
    /// Both logger properties share one field, and the null-forgiving getter returns null until a
    /// logger has been set.
    /// </summary>
    ILogger ICodeProcessorProduct.Logger { get => logger!; set => logger = value; }
    ILogger ICodeProcessorWorker.Logger { get => logger!; set => logger = value; }
    public bool RequiresLicense => !ignoreLicense;
    /// <summary>
    /// Always true; the setter throws NotSupportedException.
    /// </summary>
    public bool IsAssessmentAutomaticallyUploaded { get => true; set => throw new NotSupportedException(); }
    public LicenseSettings? LicenseSettings { get; }
    public bool Disposed => disposed;
    public Guid ExecutionId { get; set; }
    /// <summary>
    /// Set only by a successful StartConnection, from the Hello message.
    /// </summary>
    internal string EngineVersion { get; private set; }
    public IEnumerable<string> SupportedExtensions => supportedExtensions;
    public IProgressDescriptor ProgressDescriptor => progress.Progress;
    public IProgressDescriptor ScopeValidationProgressDescriptor => progress.ScopeValidation;

    /// <summary>
    /// False, and ValidateScope throws NotSupportedException if called anyway.
    /// </summary>
    public bool MustValidateScope => false;

    public IScopeValidationResult ValidateScope(WorkerExecutionParameters workerExecutionParameters)
        => throw new NotSupportedException();

    /// <summary>The language asked for, in Rust's spelling. Set once the engine has answered about languages.</summary>
    private string LanguageName
        => language?.Name ?? throw new InvalidOperationException("StartConnection must finish before the Rust engine is used.");

    #region Connection

    /// <inheritdoc />
    /// <remarks>
    /// Runs <c>scrat version</c>, the Rust side's handshake, and checks that scrat speaks the format this scai
    /// reads and converts the language asked for.
    /// </remarks>
    public async Task StartConnection()
    {
        // Returns at once after a successful handshake; a failed one leaves language null, so the
        // next call tries again.
        if (language != null)
        {
            return;
        }

        childPath = injectedChildPath ?? RustChildLocator.Locate();

        RustHello? hello = null;
        RustInfo? info = null;
        // Keeps the latest Hello and Info messages; any other message type is ignored here.
        var versionExit = await RunChildAsync(RustArguments.Version(), message =>
        {
            switch (message)
            {
                case RustHello h: hello = h; break;
                case RustInfo i: info = i; break;
            }
        }, VersionTimeout).ConfigureAwait(false);

        // A zero exit alone is not enough: both the Hello and the Info message must have arrived.
        if (versionExit.ExitCode != 0 || hello is null || info is null)
        {
            throw new CodeProcessorException(
                $"The Rust engine (scrat) did not report its version. {RustRunResult.ExitedUnexpectedly(versionExit)} " +
                $"This run used the Rust engine; run with --engine legacy to convert with the old engine.");
        }

        // Exact ordinal match, so any other format string, including a newer one, is refused.
        if (hello.Format != "sc-run/1")
        {
            throw new CodeProcessorException(
                $"The Rust engine (scrat {hello.Version}) speaks '{hello.Format}', but this scai reads '{"sc-run/1"}'. " +
                $"Use a scai and a scrat that belong together. {"This run used the Rust engine; run with --engine legacy to convert with the old engine."}");
        }

        // The enum name is matched case-insensitively against each language's name and aliases,
        // and the first language that matches wins.
        var requestedLanguage = IsolatedCodeProcessorType.ToString();
        var supported = info.Languages.FirstOrDefault(
            candidate => string.Equals(candidate.Name, requestedLanguage, StringComparison.OrdinalIgnoreCase) ||
                         candidate.Aliases.Any(alias => string.Equals(alias, requestedLanguage, StringComparison.OrdinalIgnoreCase)));
        if (supported is null)
        {
            throw new CodeProcessorException(
                $"The Rust engine does not convert {requestedLanguage}; use --engine legacy to convert it with the old engine. " +
                $"The Rust engine (scrat {hello.Version}) converts: {string.Join(", ", info.Languages.Select(l => l.Name))}.");
        }

        // State is set only after every check has passed, with language last, so the early return
        // at the top fires only after a full success.
        EngineVersion = hello.Version;
        supportedExtensions = supported.Extensions.ToList();
        language = supported;
    }
    #endregion

    #region Validation

    /// <inheritdoc />
    /// <remarks>Asks the engine for its plan of the input; the plan decides the answer.</remarks>
    public bool ValidateParameters(ProductExecutionParameters? productExecutionParameters, ref string? errorMessage)
    {
        // Null parameters fail without setting errorMessage.
        if (productExecutionParameters == null)
        {
            return false;
        }

        // RunPlan returns a refusal only for exit code 1 without a plan; a cancelled call or other
        // exits throw CodeProcessorException out of this method.
        var outcome = RunPlan(
            productExecutionParameters.InputPath,
            productExecutionParameters.AdditionalParameters);

        // Runs whenever RunPlan returned, whether or not a plan came back.
        EngineRunPostSteps.AfterValidation(productExecutionParameters.OutputPath);

        // No plan means RunPlan produced a refusal message, which becomes the error.
        if (outcome.Plan is null)
        {
            errorMessage = outcome.Refusal;
            return false;
        }

        // Cached before Ok is checked, so a plan that reports errors is cached too.
        cachedPlan = new PlanOfInput(productExecutionParameters.InputPath, outcome.Plan);
        foreach (var warning in outcome.Plan.Warnings)
        {
            logger?.LogWarning(warning);
        }

        if (outcome.Plan.Ok)
        {
            return true;
        }

        // All errors are joined on separate lines; a failing plan with no errors gets a generic
        // message.
        errorMessage = outcome.Plan.Errors.Count > 0
            ? string.Join(Environment.NewLine, outcome.Plan.Errors)
            : "The Rust engine cannot run this input.";
        return false;
    }

    /// <summary>
    /// The engine's plan of an input: what it would convert, without converting it.
    /// </summary>
    public CodeDescriptorModel GetCodeDescriptor(string inputFolder)
    {
        // The cached plan is taken at most once; a plan asked for a different input path is
        // discarded and the engine is asked again.
        var plan = TakeCachedPlan(inputFolder);
        if (plan is null)
        {
            var outcome = RunPlan(inputFolder, null);
            // Here a refusal cannot be reported through a return value, so it is raised as an
            // exception.
            plan = outcome.Plan ?? throw new CodeProcessorException(outcome.Refusal);
        }

        // Each file keeps its full path and also gets a name taken from the last part of that
        // path.
        var files = plan.Files
            .Select(file => new FileDescriptorModel(Path.GetFileName(file.Path), file.Path, file.Lines, file.Bytes))
            .ToList();
        // The plan's own extensions win; an empty list falls back to those reported in the
        // handshake. The set drops duplicates.
        var extensions = new HashSet<string>(plan.Extensions.Count > 0 ? plan.Extensions : supportedExtensions);

        return new CodeDescriptorModel(
            "LOC",
            hasSomethingToProcess: true,
            extensions,
            new[] { new ProjectDescriptor(string.Empty, inputFolder, files) });
    }
    #endregion

    #region Execute

    /// <inheritdoc />
    public CodeProcessorExecutionResult Execute(
        WorkerExecutionParameters workerExecutionParameters,
        Miberia.Common.Contracts.AssessmentModel.ICodeModelWriter? codeModelWriter,
        Miberia.Common.Contracts.AssessmentModel.ICodeModelReader? codeModelReader)
    {
        // Read first, so a processor that never connected throws before any parameter is touched.
        var language = LanguageName;
        // Assessment-only runs are refused before the parameters are changed or any child is
        // started.
        if (AsksForAssessmentOnly(workerExecutionParameters))
        {
            return RustRunResult.Refused("The Rust engine has no assessment mode yet.");
        }

        workerExecutionParameters.AdditionalParameters[AppVersionKey] = versionInfoProvider.GetVersionInfo().AppVersion;

        // While set, a plain Disconnect returns false instead of killing the running child.
        executing = true;
        try
        {
            RustSummary? summary = null;
            RustError? error = null;
            var logFile = RustArguments.EngineLogFile(workerExecutionParameters);
            var arguments = RustArguments.Execute(language, workerExecutionParameters, logFile);

            CodeProcessorExecutionResult result;
            var completed = false;
            try
            {
                // Blocks the calling thread until scrat ends; with no timeout given, the wait has
                // no limit.
                var exit = RunChildAsync(arguments, message =>
                {
                    switch (message)
                    {
                        case RustSummary finished: summary = finished; break;
                        case RustError failed: error = failed; break;
                        // Every message other than the summary and the error goes to the progress
                        // tree.
                        default: progress.Apply(message); break;
                    }
                }).GetAwaiter().GetResult();

                result = RustRunResult.Create(exit, summary, error);
                // Stays false when the child could not start or RunRunResult reports that it did
                // not run to its own end, so the post steps below are skipped.
                completed = RustRunResult.RanToItsOwnEnd(exit);
            }
            catch (CodeProcessorException cause)
            {
                // Only CodeProcessorException turns into a crashed result; an
                // ObjectDisposedException from RunChildAsync propagates.
                result = RustRunResult.Crashed(cause.Message);
            }

            // Called on both paths, so the progress tree always ends with the run's final result.
            progress.Finish(result.ExecutionStatus.FinalResult);

            // Reports are exported only on success with a summary; export errors are appended to
            // the engine's log file through AppendWarning.
            if (result.ExecutionStatus.FinalResult == FinalResult.Success && summary is not null)
            {
                void WriteError(string message) => AppendWarning(logFile, message, logger);
                AssessmentModelExport.Export(summary.Reports, workerExecutionParameters.ReportsPath, codeModelWriter?.Path, WriteError, logFile);
            }

            // Post steps follow the child's own end even when the result is not a success.
            if (completed)
            {
                EngineRunPostSteps.AfterExecution(workerExecutionParameters);
                postProcessor?.Invoke(EngineRunPostSteps.GetRealOutputPath(workerExecutionParameters));
            }

            return result;
        }
        finally
        {
            executing = false;
        }
    }

    /// <summary>
    /// True when the run is an Analyze run whose additional parameters set neither <c>ParseAndAssess</c>
    /// nor <c>ArrangeOnly</c>.
    /// </summary>
    private static bool AsksForAssessmentOnly(WorkerExecutionParameters parameters)
        => parameters.ExecutionMode == ExecutionMode.Assessment
           && !IsTrue(parameters, "ParseAndAssess")
           && !IsTrue(parameters, "ArrangeOnly");

    /// <summary>
    /// A missing dictionary, a missing key or any text other than "True" in any letter case counts
    /// as false.
    /// </summary>
    private static bool IsTrue(WorkerExecutionParameters parameters, string key)
        => parameters.AdditionalParameters is { } dictionary
           && dictionary.TryGetValue(key, out var value)
           && string.Equals(value, "True", StringComparison.OrdinalIgnoreCase);
    #endregion

    #region Disposal

    /// <summary>
    /// Blocks until Disconnect finishes, killing a running child even during Execute.
    /// </summary>
    public void Cancel() => Disconnect(isCancelling: true).GetAwaiter().GetResult();

    public async Task<bool> Disconnect(bool isCancelling = false)
    {
        if (executing && !isCancelling)
        {
            return false;
        }

        RustChildProcess? child;
        // The child is read under the lock, but killed and awaited outside it, so RunChildAsync's
        // cleanup can take the lock meanwhile.
        lock (gate) { child = activeChild; }
        if (child is null)
        {
            return true;
        }

        child.Kill();
        try
        {
            // A timeout only logs a warning; Disconnect still returns true.
            await child.Completion.WaitAsync(DisconnectGracePeriod).ConfigureAwait(false);
        }
        catch (TimeoutException)
        {
            logger?.LogWarning(
                $"The Rust engine's child (process {child.ProcessId}) was still running " +
                $"{DisconnectGracePeriod.TotalSeconds:0} s after scai ended it.");
        }

        return true;
    }

    public async ValueTask DisposeAsync()
    {
        lock (gate)
        {
            // A second dispose returns here without disconnecting again.
            if (disposed)
            {
                return;
            }
            disposed = true;
        }

        GC.SuppressFinalize(this);
        // The flag is already set, so no new child can start while this kills any running one.
        await Disconnect(isCancelling: true).ConfigureAwait(false);
    }
    #endregion

    #region Engine calls

    /// <summary>
    /// Runs scrat and waits for its end, handing each message it wrote on the way to <paramref name="onMessage"/>.
    /// </summary>
    /// <remarks>
    /// Exceeding the timeout is answered by ending the child, not by giving up on it.
    /// </remarks>
    private async Task<RustChildExit> RunChildAsync(IReadOnlyList<string> arguments, Action<RustMessage> onMessage, TimeSpan? timeout = null)
    {
        RustChildProcess child;
        lock (gate)
        {
            // Checked under the same lock DisposeAsync uses to set the flag.
            ObjectDisposedException.ThrowIf(disposed, this);
            try
            {
                // Only these three exception types are wrapped; any other start failure propagates
                // unchanged.
                child = RustChildProcess.Start(childPath!, arguments, onMessage);
            }
            catch (Exception cause) when (cause is System.ComponentModel.Win32Exception or IOException or InvalidOperationException)
            {
                throw new CodeProcessorException(
                    $"The Rust engine (scrat) at '{childPath}' could not be started: {cause.Message} {"This run used the Rust engine; run with --engine legacy to convert with the old engine."}");
            }
            // Replaces any child recorded by another call; the cleanup below clears the field only
            // while it still holds this child.
            activeChild = child;
        }

        try
        {
            var completion = child.Completion;
            try
            {
                return await completion.WaitAsync(timeout ?? System.Threading.Timeout.InfiniteTimeSpan).ConfigureAwait(false);
            }
            catch (TimeoutException)
            {
                // On timeout the child is killed and awaited, so it has ended before it is
                // disposed in the finally.
                child.Kill();
                await completion.ConfigureAwait(false);
                throw new CodeProcessorException(
                    $"The Rust engine (scrat) did not answer within {timeout!.Value.TotalSeconds:0.#} seconds. {"This run used the Rust engine; run with --engine legacy to convert with the old engine."}");
            }
        }
        finally
        {
            lock (gate)
            {
                // Reference comparison keeps a child started later by another call from being
                // cleared.
                if (ReferenceEquals(activeChild, child))
                {
                    activeChild = null;
                }
            }
            // Runs on every path, after the child has completed or the wait has thrown.
            child.Dispose();
        }
    }

    private PlanOutcome RunPlan(string inputPath, IReadOnlyDictionary<string, string>? parameters)
    {
        RustPlan? plan = null;
        RustError? error = null;

        var exit = RunChildAsync(RustArguments.Plan(LanguageName, inputPath, parameters), message =>
        {
            switch (message)
            {
                case RustPlan p: plan = p; break;
                case RustError e: error = e; break;
            }
        }).GetAwaiter().GetResult();

        // A plan is accepted with exit code 0 or 1, so a plan that reports errors still comes back
        // to the caller.
        if (plan != null && exit.ExitCode is 0 or 1)
        {
            return new PlanOutcome(plan, null);
        }

        // A child killed by Disconnect, Cancel or disposal is reported as a cancellation, not a
        // refusal.
        if (exit.KilledByScai)
        {
            throw new CodeProcessorException("The Rust engine call was cancelled.");
        }

        // Exit code 1 without a plan is a refusal. Its message comes from the Error message, else
        // stderr's tail, else a default, e.g. an empty error and an empty tail give the default
        // text.
        if (exit.ExitCode == 1)
        {
            var message = !string.IsNullOrWhiteSpace(error?.Message)
                ? error!.Message
                : exit.StderrTail.Length > 0 ? exit.StderrTail : "The Rust engine did not accept the arguments of the run.";
            return new PlanOutcome(null, message + " This run used the Rust engine; run with --engine legacy to convert with the old engine.");
        }

        // Any other exit, such as a crash code, is raised as an exception.
        throw new CodeProcessorException(RustRunResult.ExitedUnexpectedly(exit) + " This run used the Rust engine; run with --engine legacy to convert with the old engine.");
    }

    private RustPlan? TakeCachedPlan(string inputFolder)
    {
        // The exchange clears the cache whether or not the path matches, so a cached plan serves
        // at most one descriptor.
        var plan = Interlocked.Exchange(ref cachedPlan, null);
        return plan is not null && string.Equals(plan.InputPath, inputFolder, StringComparison.Ordinal)
            ? plan.Plan
            : null;
    }
    #endregion

    #region Helpers

    /// <summary>
    /// Appends a warning in the format of the log scrat writes during the run.
    /// </summary>
    /// <remarks>
    /// A failure to append must not fail the run, so the warning goes to the progress log instead.
    /// </remarks>
    internal static void AppendWarning(string? logFile, string message, ILogger? fallback)
        => AppendWarning(logFile, message, fallback, new FileSystem());

    /// <inheritdoc cref="AppendWarning(string?, string, ILogger?)"/>
    internal static void AppendWarning(string? logFile, string message, ILogger? fallback, IFileSystem fileSystem, TimeProvider? time = null)
    {
        // A null or empty log file goes straight to the logger.
        if (!string.IsNullOrEmpty(logFile))
        {
            try
            {
                // UTC time from the given provider, so tests can fix the stamp.
                var stamp = (time ?? TimeProvider.System).GetUtcNow().ToString(LogStampFormat, CultureInfo.InvariantCulture);
                // Lines end with a bare line feed on every platform.
                fileSystem.File.AppendAllText(logFile, $"[{stamp}] Warning: {message}\n");
                return;
            }
            catch (Exception cause) when (cause is IOException or UnauthorizedAccessException)
            {
                // Falls to the progress log below.
            }
        }

        try
        {
            fallback?.LogWarning(message);
        }
        catch (Exception)
        {
            // A progress log that cannot be written does not fail the run either.
        }
    }
    #endregion

    /// <summary>The plan asked by validation, kept with the input it was asked for.</summary>
    private sealed record PlanOfInput(string InputPath, RustPlan Plan);

    /// <summary>
    /// RunPlan sets exactly one of the two: a plan with no refusal, or a refusal with no plan.
    /// </summary>
    private sealed record PlanOutcome(RustPlan? Plan, string? Refusal);
}
