/*
 * Runs a code processor in a separate child process and drives it over a named pipe, turning each
 * local interface call into a tagged request message and blocking until a reply with the matching
 * tag arrives. StartConnection must run first: it launches the executable chosen by the processor
 * type and retries up to MaxConnectAttempts times, killing any child that does not accept the pipe
 * connection. Pushed messages from the child (progress updates, logger release) go through
 * MessageHandler, while SendMessageAndWaitForResponse pairs each request with its reply and fails
 * fast if the child exits. Captured stderr and the exit code are folded into
 * CodeProcessorException messages, and Disconnect or DisposeAsync delete the code model folder,
 * close the pipe and kill the process tree.
 */
using System.Text;
using System.Text.Json;
using H.Pipes;
using H.Pipes.Args;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller.Interfaces;
using Miberia.Product.Licensing.Manager.DTOs;
using Snowflake.SnowConvertDesktop.Common.Requests;
using Snowflake.SnowConvertDesktop.Common.Responses;
using Snowflake.SnowConvertDesktop.Common.Utils;
using static Snowflake.SnowConvertDesktop.Common.Utils.EngineRunPostSteps;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvert.Jobs.Controller.Utils;
using Miberia.Common.Controller.Model;
using Miberia.Common.Utils.LoggerUtils;
using Snowflake.SnowConvertDesktop.Common.Wrappers;

namespace Snowflake.SnowConvert.Jobs.Controller;

/// <summary>
/// Class used to interact with isolated code processor processes.
/// </summary>
public class IsolatedCodeProcessor : IIsolatedCodeProcessor, IAsyncDisposable
{
    /// <summary>
    /// Folder that the worker may create under the output path during parameter validation;
    /// ValidateParameters deletes it afterwards.
    /// </summary>
    private const string DotMiberiaDirectoryName = ".miberia";

    private readonly PipeClient<CodeProcessorMessage> client;
    /// <summary>
    /// Proxies for the child's progress: MessageHandler applies pushed updates, and the supplier
    /// built in InitializeProgressDescriptor pulls a fresh copy over the pipe when asked.
    /// </summary>
    private readonly IsolatedProgressDescriptor progressDescriptor;
    private readonly IsolatedProgressDescriptor scopeValidationProgressDescriptor;
    private readonly string environment;
    /// <summary>
    /// Called with the resolved output path only after a regular Execute succeeds; skipped when
    /// null and never called by the arrange-only paths.
    /// </summary>
    private readonly Action<string> postProcessor;

    /// <summary>
    /// Null until a logger is set, which is why it is used with the null-conditional operator
    /// throughout.
    /// </summary>
    private ILogger logger;
    /// <summary>
    /// Current child process; replaced on each start and cleared when disposed or when its handle
    /// throws InvalidOperationException.
    /// </summary>
    private Process isolatedProcess;
    /// <summary>
    /// While true, Disconnect refuses to tear down unless it is called with isCancelling.
    /// </summary>
    private bool isCurrentlyBeingExecuted;
    /// <summary>
    /// Folder of the code model from the last regular Execute; deleted recursively by Disconnect.
    /// </summary>
    private string? currentCodeModelPath;
    public bool Disposed { get; private set; }

    private readonly bool ignoreLicense;
    private readonly bool throwCodeProcessorExceptions;
    private readonly bool runningFromCli;
    private readonly VersionInfoProvider versionInfoProvider;
    private readonly string pipeName;

    /// <summary>
    /// True when the current isolated process was intentionally terminated by
    /// this instance. In that case, the resulting exit code is expected and
    /// should not be reported as a failure. Reset in <see cref="StartProcess"/>.
    /// </summary>
    private volatile bool isolatedProcessKilledByScai;

    /// <summary>
    /// Only builds state: no process is started and no connection is made until StartConnection.
    /// The same pipeName is used for the client here and passed to the child as its last argument,
    /// so both ends open the same pipe.
    /// </summary>
    public IsolatedCodeProcessor(
        IsolatedCodeProcessorType isolatedCodeProcessorType,
        LicenseSettings licenseSettings,
        string environment,
        bool ignoreLicense,
        bool throwCodeProcessorExceptions = true,
        Action<string>? postProcessor = null,
        bool runningFromCli = false,
        string pipeName = "scd")
    {
        versionInfoProvider = new VersionInfoProvider();
        this.pipeName = pipeName;
        this.environment = environment;
        client = InitializePipeClient(this.pipeName);
        IsolatedCodeProcessorType = isolatedCodeProcessorType;
        LicenseSettings = licenseSettings;
        progressDescriptor = InitializeProgressDescriptor();
        scopeValidationProgressDescriptor = InitializeScopeValidationProgressDescriptor();
        isCurrentlyBeingExecuted = false;
        currentCodeModelPath = null;
        this.postProcessor = postProcessor!;
        this.ignoreLicense = ignoreLicense;
        this.throwCodeProcessorExceptions = throwCodeProcessorExceptions;
        this.runningFromCli = runningFromCli;
    }

    /// <summary>
    /// With AutoReconnect off, the client does not reconnect by itself after the child drops the
    /// connection; a new connection only comes from StartConnection starting a new process.
    /// </summary>
    private static PipeClient<CodeProcessorMessage> InitializePipeClient(string pipeName)
    {
        return new PipeClient<CodeProcessorMessage>(pipeName)
        {
            AutoReconnect = false
        };
    }

    private IsolatedProgressDescriptor InitializeProgressDescriptor()
    {
        // The request object is built once and reused on every pull; the supplier sends it only
        // when called, so it needs an open connection at that time.
        var readProgressDescriptorMessage = new CodeProcessorMessage("readProgressDescriptor");
        async Task<IProgressDescriptor> Supplier() => ((JsonElement)(await SendMessageAndWaitForResponse(readProgressDescriptorMessage, "progressDescriptorResponse")).Payload).Deserialize<ProgressDescriptorWrapper>()!;
        return new IsolatedProgressDescriptor(Supplier);
    }

    private IsolatedProgressDescriptor InitializeScopeValidationProgressDescriptor()
    {
        var readProgressDescriptorMessage = new CodeProcessorMessage("readScopeValidationProgressDescriptor");
        async Task<IProgressDescriptor> Supplier() => ((JsonElement)(await SendMessageAndWaitForResponse(readProgressDescriptorMessage, "scopeValidationProgressDescriptorResponse")).Payload).Deserialize<ProgressDescriptorWrapper>()!;
        return new IsolatedProgressDescriptor(Supplier);
    }

    /// <summary>
    /// MessageHandler is attached before the first attempt so that updates pushed right after
    /// connecting are not lost. Each attempt starts a fresh child. The loop ends on success, or
    /// without a kill when the child has already exited by itself. Example with defaults: a child
    /// that stays alive but never accepts leads to three 60 s attempts, each followed by a kill and
    /// a wait of up to 10 s, before the exception is thrown.
    /// </summary>
    public async Task StartConnection()
    {
        client.MessageReceived += MessageHandler;

        Exception? lastConnectError = null;
        var connected = false;

        for (var attempt = 1; attempt <= MaxConnectAttempts && !connected; attempt++)
        {
            var process = StartRemoteProcess();
            if (AfterProcessStarted is not null)
            {
                await AfterProcessStarted(attempt, process.Id);
            }

            (connected, lastConnectError) = await TryConnectAsync(process);

            // A child that exited on its own is not retried; its exit code and stderr then appear
            // in the exception below.
            if (connected || IsolatedProcessHasExited())
            {
                break;
            }

            logger?.LogWarning(
                "Code processor process did not accept a pipe connection; killing it and starting a new one.",
                $"pid={process.Id}, attempt={attempt}/{MaxConnectAttempts}, timeoutSeconds={ConnectTimeout.TotalSeconds:0.#}, " +
                $"error={lastConnectError?.Message ?? "timed out"}");
            await KillProcessTreeAsync(process);
        }

        // With throwCodeProcessorExceptions false, a failed connection returns silently and leaves
        // the instance unconnected.
        if (!connected && throwCodeProcessorExceptions)
        {
            var lastErrorSuffix = lastConnectError is null
                ? string.Empty
                : $" Last connection error: [{lastConnectError.Message}].";
            // Example message: "Unable to start connection to code processor process. Last
            // connection error: [x]." followed by the exit code or "running but did not respond",
            // plus the captured stderr.
            throw BuildCodeProcessorFailureException("Unable to start connection to code processor process." + lastErrorSuffix);
        }
    }

    /// <summary>
    /// One token, cancelled after ConnectTimeout, bounds both the connect and the exit wait. A
    /// timeout or an early exit both end the connect with OperationCanceledException and report
    /// (false, null), which StartConnection logs as "timed out". Any other connect error is
    /// returned as LastError.
    /// </summary>
    private async Task<(bool Connected, Exception? LastError)> TryConnectAsync(Process process)
    {
        var attempt = new CancellationTokenSource(ConnectTimeout);
        try
        {
            var connectTask = client.ConnectAsync(attempt.Token);
            var exitTask = process.WaitForExitAsync(attempt.Token);

            if (await Task.WhenAny(connectTask, exitTask) != connectTask)
            {
                // The process exited before accepting a connection; abort the
                // connect attempt so it does not keep running in the background.
                await attempt.CancelAsync();
            }

            try
            {
                await connectTask;
                // Success also requires the client's connection to report IsConnected, not only
                // that ConnectAsync completed.
                return (client.Connection is not null && client.Connection.IsConnected, null);
            }
            catch (OperationCanceledException)
            {
                return (false, null);
            }
            catch (Exception ex)
            {
                return (false, ex);
            }
        }
        finally
        {
            attempt.Dispose();
        }
    }

    /// <summary>
    /// Used between connect attempts. The kill goes through KillIsolatedProcessTree so the flag is
    /// set, and the wait is capped at ProcessExitGracePeriod. Failures are logged instead of thrown
    /// so the retry loop can go on.
    /// </summary>
    private async Task KillProcessTreeAsync(Process process)
    {
        try
        {
            KillIsolatedProcessTree(process);

            using var killWait = new CancellationTokenSource(ProcessExitGracePeriod);
            await process.WaitForExitAsync(killWait.Token);
        }
        catch (Exception ex) when (ex is InvalidOperationException or OperationCanceledException or Win32Exception)
        {
            logger?.LogWarning(ex, "Could not kill the code processor process that did not accept a pipe connection.");
        }
    }

    /// <summary>
    /// Intentionally terminates the isolated process tree, flagging the kill so
    /// the resulting exit code is not treated as a failure.
    /// </summary>
    internal void KillIsolatedProcessTree(Process process)
    {
        // Set before the kill so that any exit seen afterwards is already marked as caused by this
        // instance; BuildCodeProcessorFailureException passes it on to WithKilledBySystemHint.
        isolatedProcessKilledByScai = true;
        ProcessFailureHints.KillProcessTree(process);
    }

    /// <summary>
    /// Handles only messages that are not replies. Reply tags fall through here because each
    /// pending request attaches its own handler to the same MessageReceived event.
    /// </summary>
    private void MessageHandler(object? o, ConnectionMessageEventArgs<CodeProcessorMessage> args)
    {
        if(args?.Message is null)
        {
            return;
        }

        switch (args.Message.Tag)
        {
            case "progressDescriptorUpdate":
                progressDescriptor.Update(((JsonElement)args.Message.Payload).Deserialize<ProgressDescriptorWrapper>()!);
                break;
            case "scopeValidationProgressDescriptorUpdate":
                scopeValidationProgressDescriptor.Update(((JsonElement)args.Message.Payload).Deserialize<ProgressDescriptorWrapper>()!);
                break;
            // The child uses this tag to tell this side to release the current logger.
            case "finishWritingToOriginalLog":
                DisposeCurrentLogger();
                break;
        }
    }

    private Process StartRemoteProcess()
    {
        var process = StartProcess(
            GetRemoteProcessAbsolutePath(),
            PrepareRemoteProcessArguments()
        );
        return process;
    }

    /// <summary>
    /// The previous handle is disposed first, so only one process is tracked at a time. All three
    /// streams are redirected. EnableRaisingEvents lets the Exited event reach
    /// SendMessageAndWaitForResponse, and reading of both streams begins only after Start.
    /// </summary>
    private Process StartProcess(string? executablePath, string arguments)
    {
        if(executablePath is null)
        {
            throw new NotSupportedException("An executable path for the corresponding code processor type was not found");
        }

        // Dispose any previously started process before replacing its reference.
        DisposeIsolatedProcess();

        var process = new Process()
        {
            StartInfo = new ProcessStartInfo()
            {
                FileName = executablePath,
                Arguments = arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                CreateNoWindow = true
            }
        };
        // Assigned before Start so that IsolatedProcessId and the exit checks refer to the new
        // child.
        isolatedProcess = process;
        // A new process is starting; it has not been terminated by this instance yet.
        isolatedProcessKilledByScai = false;

        // Required so the isolated process's bundled .NET runtime resolves instead
        // of any older .NET runtime inherited from a parent (managed host or shell).
        BundledRuntimeRoot.Inject(process.StartInfo, AppDomain.CurrentDomain.BaseDirectory);

        if (runningFromCli)
        {
            // In both modes stdout is read asynchronously and its lines are discarded; only stderr
            // is kept.
            process.OutputDataReceived += (_, args) => { return; };
        }

        // stderr is captured and surfaced in the exception (see
        // BuildCodeProcessorFailureException) so crashes show their actual cause.
        process.ErrorDataReceived += (_, args) => { AppendIsolatedProcessStderr(args.Data); };
        process.EnableRaisingEvents = true;
        process.Start();

        process.BeginOutputReadLine();
        process.BeginErrorReadLine();

        return process;
    }

    /// <summary>
    /// Stderr lines from every child started by this instance accumulate here, and nothing in this
    /// class clears it. The lock is needed because lines arrive on event threads while snapshots
    /// are taken on caller threads.
    /// </summary>
    private readonly StringBuilder isolatedProcessStderr = new();
    private readonly object isolatedProcessStderrLock = new();

    private void AppendIsolatedProcessStderr(string? data)
    {
        // A null Data value marks the end of the stream and is not recorded.
        if (data is null) return;
        lock (isolatedProcessStderrLock)
        {
            isolatedProcessStderr.AppendLine(data);
        }
    }

    private string SnapshotIsolatedProcessStderr()
    {
        lock (isolatedProcessStderrLock)
        {
            // "EMPTY" makes an empty capture explicit in the message; TrimEnd removes the newline
            // left by the last AppendLine.
            return isolatedProcessStderr.Length == 0 ? "EMPTY" : isolatedProcessStderr.ToString().TrimEnd();
        }
    }

    /// <summary>
    /// Builds one of two messages. If the child exited, the message includes the exit code and goes
    /// through WithKilledBySystemHint with the kill flag. Otherwise it says the process is running
    /// but did not respond. Both include the stderr snapshot.
    /// </summary>
    private CodeProcessorException BuildCodeProcessorFailureException(string reason)
    {
        var stderr = SnapshotIsolatedProcessStderr();
        if (TryGetIsolatedProcessExitCode(out var exitCode))
        {
            return new CodeProcessorException(ProcessFailureHints.WithKilledBySystemHint(
                $"{reason} Code processor process has exited with code [{exitCode}]. " +
                $"Captured stderr: [{stderr}].", exitCode, isolatedProcessKilledByScai));
        }
        return new CodeProcessorException(
            reason + " Code processor process is running but did not respond. Captured stderr: [" + stderr + "].");
    }

    /// <summary>
    /// No handle, or a handle that throws InvalidOperationException, counts as exited; in the
    /// second case the field is also cleared.
    /// </summary>
    private bool IsolatedProcessHasExited()
    {
        var process = isolatedProcess;
        if (process is null)
        {
            return true;
        }

        try
        {
            return process.HasExited;
        }
        catch (InvalidOperationException)
        {
            isolatedProcess = null;
            return true;
        }
    }

    /// <summary>
    /// Returns false both while the child is running and when there is no usable handle; either way
    /// the caller builds the "did not respond" message.
    /// </summary>
    private bool TryGetIsolatedProcessExitCode(out int exitCode)
    {
        exitCode = 0;
        var process = isolatedProcess;
        if (process is null)
        {
            return false;
        }

        try
        {
            if (!process.HasExited)
            {
                return false;
            }

            exitCode = process.ExitCode;
            return true;
        }
        catch (InvalidOperationException)
        {
            isolatedProcess = null;
            return false;
        }
    }

    private void DisposeIsolatedProcess()
    {
        // The field is cleared before Dispose so that other readers see null rather than a
        // disposed handle.
        var process = isolatedProcess;
        isolatedProcess = null;

        if (process is null)
        {
            return;
        }

        try
        {
            process.Dispose();
        }
        catch (InvalidOperationException)
        {
            // Already disposed.
        }
    }

    private string? GetRemoteProcessAbsolutePath()
    {
        // Dummy and Python each have their own executable; every other type, including all SQL
        // dialects, uses the Sql executable.
        var processName = IsolatedCodeProcessorType switch
        {
            IsolatedCodeProcessorType.Dummy => "Snowflake.SnowConvertDesktop.Dummy",
            IsolatedCodeProcessorType.Python => "Snowflake.SnowConvertDesktop.Python",
            _ => "Snowflake.SnowConvertDesktop.Sql",
        };
        return DynamicPathCalculator.GetAbsolutePathForFile(IsolatedCodeProcessorType, processName, isExecutable: true);
    }

    /// <summary>
    /// Space-separated arguments. SQL dialects get "environment dialect cli pipe", Python leaves
    /// out the dialect, Dummy passes only cli and pipe, and unlisted types get the environment
    /// alone. Example: environment "Development", SqlServer, runningFromCli false and pipe "scd"
    /// give "Development Transact False scd", because a bool is interpolated as "False".
    /// </summary>
    private string PrepareRemoteProcessArguments()
    {
        var arguments = IsolatedCodeProcessorType switch
        {
            IsolatedCodeProcessorType.Oracle => $"{environment} Oracle {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Teradata => $"{environment} Teradata {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.SqlServer => $"{environment} Transact {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Redshift => $"{environment} Redshift {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.BigQuery => $"{environment} BigQuery {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.AzureSynapse => $"{environment} Synapse {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Sybase => $"{environment} Sybase {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Greenplum => $"{environment} Greenplum {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Databricks => $"{environment} Databricks {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Spark => $"{environment} Spark {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Postgresql => $"{environment} Postgresql {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Netezza => $"{environment} Netezza {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Vertica => $"{environment} Vertica {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Hive => $"{environment} Hive {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Db2 => $"{environment} Db2 {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Druid => $"{environment} Druid {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Python => $"{environment} {runningFromCli} {pipeName}",
            IsolatedCodeProcessorType.Dummy => $"{runningFromCli} {pipeName}",
            _ => environment,
        };
        return arguments;
    }

    /// <summary>
    /// Returns false and does nothing while an execution runs, unless isCancelling is set.
    /// Otherwise the order is: delete the code model, close the pipe, kill the tree if the child is
    /// alive, wait for it, dispose the handle and clear the execution flag.
    /// </summary>
    public async Task<bool> Disconnect(bool isCancelling = false)
    {
        if (isCurrentlyBeingExecuted && !isCancelling)
        {
            return false;
        }

        DeleteCodeModelIfNecessary();
        if (client.Connection is not null && client.Connection.IsConnected)
        {
            await client.DisconnectAsync();
        }

        // Skipped if the isolated process already exited; otherwise its tree is
        // killed and the process is briefly awaited.
        if (!IsolatedProcessHasExited())
        {
            var process = isolatedProcess;
            if (process is not null)
            {
                try
                {
                    KillIsolatedProcessTree(process);
                }
                catch (InvalidOperationException)
                {
                    // Process went away between the check and the call.
                }

                try
                {
                    // Blocks the calling thread for up to 5000 ms, which is separate from the 10 s
                    // ProcessExitGracePeriod used elsewhere.
                    process.WaitForExit(5000);
                }
                catch (InvalidOperationException)
                {
                    // Process went away between the kill and the wait.
                }
            }
        }

        DisposeIsolatedProcess();
        isCurrentlyBeingExecuted = false;
        return true;
    }

    /// <summary>
    /// Waits for the current child to exit using the 10 s grace period, and does nothing when there
    /// is no child.
    /// </summary>
    private async Task WaitForIsolatedProcessExitAsync()
    {
        if (isolatedProcess is not null)
        {
            await WaitForProcessExitAsync(isolatedProcess, ProcessExitGracePeriod, logger);
        }
    }

    /// <summary>
    /// Defaults: each connect attempt waits up to 60 s, at most 3 attempts are made, and each exit
    /// wait after a kill is capped at 10 s.
    /// </summary>
    internal static readonly TimeSpan ProcessExitGracePeriod = TimeSpan.FromSeconds(10);
    internal static readonly TimeSpan DefaultConnectTimeout = TimeSpan.FromSeconds(60);
    internal const int MaxConnectAttempts = 3;

    /// <summary>
    /// Waits for <paramref name="process"/> to exit on its own, up to
    /// <paramref name="gracePeriod"/>. If it is still running afterwards it is
    /// killed (with its child tree) and waited again, so no orphan survives.
    /// Best-effort: unexpected process errors are logged and swallowed.
    /// </summary>
    internal static async Task WaitForProcessExitAsync(Process process, TimeSpan gracePeriod, ILogger? logger)
    {
        // Worst case is two waits of gracePeriod each; with 10 s, that is about 20 s before the
        // method gives up. This path kills directly and does not set the instance's kill flag,
        // because it is static.
        try
        {
            if (process.HasExited)
            {
                return;
            }

            using var graceWait = new CancellationTokenSource(gracePeriod);
            try
            {
                await process.WaitForExitAsync(graceWait.Token);
                return;
            }
            catch (OperationCanceledException)
            {
                // The child ignored the graceful exit; kill it below.
            }

            logger?.LogWarning(
                "Code processor process did not exit within the grace period after disconnecting; killing it.",
                $"pid={process.Id}, gracePeriodSeconds={gracePeriod.TotalSeconds:0.#}");
            process.Kill(entireProcessTree: true);

            using var killWait = new CancellationTokenSource(gracePeriod);
            await process.WaitForExitAsync(killWait.Token);
        }
        catch (Exception ex) when (ex is InvalidOperationException or OperationCanceledException or Win32Exception)
        {
            // The process likely already exited between the check, the wait and the
            // kill (or no longer exists); it is gone either way.
            logger?.LogWarning(ex, "Could not wait for or kill the code processor process after disconnecting; it may still be running.");
        }
    }

    /// <summary>
    /// Runs only when a path was recorded and the folder still exists. The path is not reset, so a
    /// later call checks again and finds nothing to delete.
    /// </summary>
    private void DeleteCodeModelIfNecessary()
    {
        if(currentCodeModelPath is not null && Directory.Exists(currentCodeModelPath))
        {
            Directory.Delete(currentCodeModelPath, recursive: true);
        }
    }

    /// <summary>
    /// Resolves with the first incoming message whose tag equals expectedTag. There is no timeout,
    /// so the call ends only on that reply, on a write failure, or on child exit. TrySet is used
    /// because the reply and the exit may race, and the first one wins.
    /// </summary>
    private async Task<CodeProcessorMessage> SendMessageAndWaitForResponse(CodeProcessorMessage request, string expectedTag)
    {
        var responseSource = new TaskCompletionSource<CodeProcessorMessage>();

        void RequestResponseHandler(object? sender, ConnectionMessageEventArgs<CodeProcessorMessage> args)
        {
            if (args.Message?.Tag == expectedTag)
            {
                responseSource.TrySetResult(args.Message);
            }
        }

        void OnIsolatedProcessExited(object? sender, EventArgs args)
        {
            // Isolated process disappeared; fail fast instead of waiting forever
            // for a response.
            responseSource.TrySetException(
                BuildCodeProcessorFailureException($"While awaiting response [{expectedTag}], code processor process exited."));
        }

        // Listen before sending, attach the exit hook, then write, and always
        // detach in finally.
        client.MessageReceived += RequestResponseHandler;

        var processForExited = isolatedProcess;
        if (processForExited is not null)
        {
            try
            {
                processForExited.Exited += OnIsolatedProcessExited;
            }
            catch (InvalidOperationException)
            {
                processForExited = null;
                isolatedProcess = null;
            }
        }

        try
        {
            // This check runs after the exit hook is attached. An exit that happened before the
            // hook is caught here, and one that happens after is caught by the hook.
            if (IsolatedProcessHasExited())
            {
                // Already gone before the request; fail fast without writing to a
                // dead pipe.
                responseSource.TrySetException(
                    BuildCodeProcessorFailureException($"While preparing request [{request.Tag}], code processor process had already exited."));
            }
            else
            {
                await client.WriteAsync(request);
            }

            // Exceptions from WriteAsync or from the exit hook come out here; the finally block
            // detaches both handlers in every case.
            return await responseSource.Task;
        }
        finally
        {
            if (processForExited is not null)
            {
                try
                {
                    processForExited.Exited -= OnIsolatedProcessExited;
                }
                catch (InvalidOperationException)
                {
                    // Process disposed between assignment and detach.
                }
            }

            client.MessageReceived -= RequestResponseHandler;
        }
    }

    /// <summary>
    /// Repeated calls do nothing once Disposed is set. Disconnect runs with isCancelling, so it
    /// tears down even during an execution. Disposed becomes true only after both steps complete,
    /// so a failure leaves it false.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if(Disposed)
        {
            return;
        }

        GC.SuppressFinalize(this);

        await Disconnect(isCancelling: true);
        await client.DisposeAsync();
        Disposed = true;       
    }

    // ICodeProcessor implementation
    string ICodeProcessorProduct.Name
    {
        // Both interface Name properties share one value, fetched with getName on first read and
        // cached afterwards.
        get => NameFromIsolatedCodeProcessor;
    }

    string ICodeProcessorWorker.Name
    {
        get => NameFromIsolatedCodeProcessor;
    }

    public IEnumerable<string> SupportedExtensions
    {
        get
        {
            // Blocks on the async request through .Result, so failures reach the caller wrapped in
            // AggregateException. The same holds for the other synchronous members below.
            var response = SendMessageAndWaitForResponse(new CodeProcessorMessage("supportedExtensions"), "supportedExtensionsResponse").Result;
            var extensions = (JsonElement)response.Payload;
            return extensions.EnumerateArray().Select(element => element.GetString()!);
        }
    }

    public CodeDescriptor GetCodeDescriptor(string inputFolder)
    {
        var response = SendMessageAndWaitForResponse(new CodeProcessorMessage("getCodeDescriptor", inputFolder), "getCodeDescriptorResponse").Result;
        var codeDescriptor = ((JsonElement)response.Payload).Deserialize<CodeDescriptor>();
        return codeDescriptor;
    }

    public IProgressDescriptor ProgressDescriptor
    {
        get => progressDescriptor;        
    }

    public IProgressDescriptor ScopeValidationProgressDescriptor
    {
        get => scopeValidationProgressDescriptor;        
    }

    ILogger ICodeProcessorWorker.Logger
    {
        get
        {
            return logger;
        }
        set
        {
            SetLogger(value);
        }
    }

    /// <summary>
    /// Sends the current errorMessage, then always overwrites it with the worker's value, even when
    /// that value is null. Additional parameters come back merged: with original {A:1, B:2} and
    /// returned {B:3, C:4}, the result is {A:1, B:3, C:4}, and keys missing from the reply are
    /// kept.
    /// </summary>
    public bool ValidateParameters(ProductExecutionParameters productExecutionParameters, ref string? errorMessage)
    {
        var request = new ValidateParametersRequestPayload(productExecutionParameters, errorMessage);
        var response = SendMessageAndWaitForResponse(new CodeProcessorMessage("validateParameters", request), "validateParametersResponse").Result;
        var validateParametersResponse = ((JsonElement)response.Payload).Deserialize<ValidateParametersResponsePayload>();
        errorMessage = validateParametersResponse.ErrorMessage;

        OverwriteAdditionalParameters(productExecutionParameters.AdditionalParameters, validateParametersResponse.ProductExecutionParameters.AdditionalParameters);

        // Validation in the worker may create a .miberia folder in the output path, which is
        // removed here so validation leaves no files behind.
        RemoveDotMiberiaDirectoryIfItWasCreated(productExecutionParameters.OutputPath);
        return validateParametersResponse.ValidationResult;
    }

    private static void RemoveDotMiberiaDirectoryIfItWasCreated(string outputPath)
    {
        var dotMiberiaDirectoryPath = Path.Combine(outputPath, DotMiberiaDirectoryName);
        if (Directory.Exists(dotMiberiaDirectoryPath))
        {
            Directory.Delete(dotMiberiaDirectoryPath, recursive: true);
        }
    }

    /// <summary>
    /// Adds or replaces entries only; it never removes keys from the original dictionary.
    /// </summary>
    private static void OverwriteAdditionalParameters(IDictionary<string, string> originalParameters, Dictionary<string, string> updatedParameters)
    {
        foreach(var updatedParameter in updatedParameters)
        {
            originalParameters[updatedParameter.Key] = updatedParameter.Value;
        }
    }

    public bool MustValidateScope
    {
        get
        {
            var response = SendMessageAndWaitForResponse(new CodeProcessorMessage("mustValidateScope"), "mustValidateScopeResponse").Result;
            var mustValidateScope = (JsonElement)response.Payload;
            return mustValidateScope.GetBoolean();
        }
    }

    public IScopeValidationResult ValidateScope(WorkerExecutionParameters workerExecutionParameters)
    {
        // Stamps the app version into the parameters before they are serialized, just as Execute
        // does.
        AppendAppVersion(ref workerExecutionParameters);
        var request = new CodeProcessorMessage("validateScope", workerExecutionParameters);
        var response = SendMessageAndWaitForResponse(request, "validateScopeResponse").Result;
        var scopeValidationResponse = JsonSerializer.Deserialize<ScopeValidationResultWrapper>((JsonElement)response.Payload);
        return scopeValidationResponse!;
    }

    public void Cancel()
    {
        // Blocks until teardown finishes, and because it passes isCancelling it proceeds even
        // while Execute is still running.
        Disconnect(isCancelling: true).Wait();
    }

    /// <summary>
    /// The execution flag is set first so that a non-cancelling Disconnect refuses to run
    /// meanwhile. ArrangeOnly is checked before EtlArrangeOnly, so if both are "True", only the
    /// former runs. Both values must be exactly "True"; "true" does not match. Every path clears
    /// the flag in its own finally.
    /// </summary>
    public CodeProcessorExecutionResult Execute(
        WorkerExecutionParameters workerExecutionParameters,
        ICodeModelWriter codeModelWriter,
        ICodeModelReader codeModelReader)
    {
        isCurrentlyBeingExecuted = true;

        AppendAppVersion(ref workerExecutionParameters);

        // Arrange-only modes are sent as dedicated messages instead of a regular
        // execution, and do not use a code model.
        if (IsArrangeOnlyMode(workerExecutionParameters))
        {
            return ExecuteArrangeOnly(workerExecutionParameters);
        }

        if (IsEtlArrangeOnlyMode(workerExecutionParameters))
        {
            return ExecuteEtlArrangeOnly(workerExecutionParameters);
        }

        // Recorded before the request is sent, so Disconnect removes the folder even if the
        // execution fails.
        currentCodeModelPath = codeModelWriter.Path;

        var request = new CodeProcessorMessage("execute", new ExecuteCodeProcessorRequestPayload(
            ExecutionId,
            currentCodeModelPath!,
            workerExecutionParameters));
        try
        {
            var payload = (JsonElement)SendMessageAndWaitForResponse(request, "executeResponse").Result.Payload;
            var response = payload.Deserialize<ExecuteCodeProcessorResponsePayload>();

            // On failure the worker's reported exception is rethrown as is, and the post-processor
            // is not called.
            if (response.TryReadResult(out var executionResult, out var outputException))
            {
                postProcessor?.Invoke(GetRealOutputPath(workerExecutionParameters));
            }
            else
            {
                throw outputException!;
            }

            return executionResult;
        }
        finally
        {
            isCurrentlyBeingExecuted = false;
        }
    }

    private CodeProcessorExecutionResult ExecuteArrangeOnly(WorkerExecutionParameters workerExecutionParameters)
    {
        return ExecuteDedicatedEnginePhase(
            workerExecutionParameters,
            requestTag: "executeArrangeOnly",
            responseTag: "executeArrangeOnlyResponse");
    }

    private CodeProcessorExecutionResult ExecuteEtlArrangeOnly(WorkerExecutionParameters workerExecutionParameters)
    {
        return ExecuteDedicatedEnginePhase(
            workerExecutionParameters,
            requestTag: "executeEtlArrangeOnly",
            responseTag: "executeEtlArrangeOnlyResponse");
    }

    /// <summary>
    /// Shared by both arrange-only modes: it sends an empty code model path and returns the result
    /// without calling the post-processor.
    /// </summary>
    private CodeProcessorExecutionResult ExecuteDedicatedEnginePhase(
        WorkerExecutionParameters workerExecutionParameters,
        string requestTag,
        string responseTag)
    {
        var request = new CodeProcessorMessage(requestTag, new ExecuteCodeProcessorRequestPayload(
            ExecutionId,
            string.Empty,
            workerExecutionParameters));
        try
        {
            var payload = (JsonElement)SendMessageAndWaitForResponse(request, responseTag).Result.Payload;
            var response = payload.Deserialize<ExecuteCodeProcessorResponsePayload>();

            if (response.TryReadResult(out var executionResult, out var outputException))
            {
                return executionResult;
            }

            throw outputException!;
        }
        finally
        {
            isCurrentlyBeingExecuted = false;
        }
    }

    private static bool IsArrangeOnlyMode(WorkerExecutionParameters executionParameters)
    {
        // A null AdditionalParameters makes the comparison false instead of throwing.
        return executionParameters.AdditionalParameters?.TryGetValue("ArrangeOnly", out var val) == true
            && val == "True";
    }

    private static bool IsEtlArrangeOnlyMode(WorkerExecutionParameters executionParameters)
    {
        return executionParameters.AdditionalParameters?.TryGetValue("EtlArrangeOnly", out var val) == true
            && val == "True";
    }

    /// <summary>
    /// Overwrites any existing AppVersion entry. Unlike the mode checks, it requires
    /// AdditionalParameters to be non-null.
    /// </summary>
    private void AppendAppVersion(ref WorkerExecutionParameters executionParameters)
    {
        executionParameters.AdditionalParameters["AppVersion"] = versionInfoProvider.GetVersionInfo().AppVersion;
    }

    // ILogger
    ILogger ICodeProcessorProduct.Logger
    {
        get => logger;
        set => SetLogger(value);
    }

    /// <summary>
    /// The field is updated right away. The setLogger request, which carries the log file path and
    /// expects an "ok" reply, is started without being awaited, so the setter returns before the
    /// child confirms.
    /// </summary>
    private void SetLogger(ILogger? newLogger)
    {
        logger = newLogger!;
        if (newLogger is not null)
        {
            SendMessageAndWaitForResponse(new CodeProcessorMessage("setLogger", newLogger.LogFilePath), "ok");
        }
    }
    
    /// <summary>
    /// Runs when the child sends finishWritingToOriginalLog.
    /// </summary>
    private void DisposeCurrentLogger()
    {
        ((IDisposable)logger)?.Dispose();
    }

    public bool RequiresLicense
    {
        get
        {
            // With ignoreLicense set, the answer is false and the child is not contacted.
            if (ignoreLicense)
            {
                return false;
            }

            var response = SendMessageAndWaitForResponse(new CodeProcessorMessage("requiresLicense"), "requiresLicenseResponse").Result;
            var requiresLicense = (JsonElement)response.Payload;
            return requiresLicense.GetBoolean();
        }
    }

    public bool IsAssessmentAutomaticallyUploaded
    {
        get
        {
            var response = SendMessageAndWaitForResponse(new CodeProcessorMessage("isAssessmentAutomaticallyUploaded"), "isAssessmentAutomaticallyUploadedResponse").Result;
            var requiresLicense = (JsonElement)response.Payload;
            return requiresLicense.GetBoolean();
        }
        // The value comes only from the child; assigning it always throws.
        set => throw new NotSupportedException();
    }

    public LicenseSettings LicenseSettings { get; }

    private string? nameFromIsolatedCodeProcessor = null;
    /// <summary>
    /// The first read sends getName and caches the string, and later reads reuse it.
    /// </summary>
    private string NameFromIsolatedCodeProcessor => nameFromIsolatedCodeProcessor ??= ((JsonElement)SendMessageAndWaitForResponse(new CodeProcessorMessage("getName"), "getNameResponse").Result.Payload).GetString();

    /// <summary>
    /// Sent with every execute request; it stays Guid.Empty if it is never set.
    /// </summary>
    public Guid ExecutionId { get; set; }

    public IsolatedCodeProcessorType IsolatedCodeProcessorType { get; }

    /// <summary>
    /// Connection timeout used by <see cref="StartConnection"/>. Defaults to
    /// <see cref="DefaultConnectTimeout"/>.
    /// </summary>
    internal TimeSpan ConnectTimeout { get; init; } = DefaultConnectTimeout;

    /// <summary>
    /// Optional callback invoked once per connect attempt, right after the isolated
    /// process starts and before waiting for its pipe connection, with the 1-based
    /// attempt number and the spawned process id.
    /// </summary>
    internal Func<int, int, Task>? AfterProcessStarted { get; init; }

    /// <summary>
    /// Null when no child is tracked, for example before StartConnection or after
    /// DisposeIsolatedProcess.
    /// </summary>
    internal int? IsolatedProcessId => isolatedProcess?.Id;
}
