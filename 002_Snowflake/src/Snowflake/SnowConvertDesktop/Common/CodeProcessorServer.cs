/*
 * Exposes an existing ICodeProcessor to a client over a named pipe. Each incoming message is
 * routed by its tag to a handler. Some handlers return a reply built once from the processor's
 * properties; others deserialize the JSON payload, call the processor and wrap what it returns.
 * Progress events from the processor's two descriptors are broadcast as they fire, and one more
 * progress update carrying the final status follows each execution. Start must be called after
 * construction: it wires the events, starts the server and never completes, so the process ends
 * only when a client disconnects and DisposeAsync exits it.
 */
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.Json;
using H.Pipes;
using H.Pipes.AccessControl;
using H.Pipes.Args;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvertDesktop.Common.Requests;
using Snowflake.SnowConvertDesktop.Common.Responses;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Snowflake.SnowConvertDesktop.Common.Wrappers;

namespace Snowflake.SnowConvertDesktop.Common;

/// <summary>
/// Manages the re-implementation of an existing ICodeProcessor using pipes.
/// </summary>
public class CodeProcessorServer : IAsyncDisposable
{
    /// <summary>
    /// Sent in reply to a "cancel" request, which the handler only acknowledges and does not
    /// otherwise act on.
    /// </summary>
    private static readonly CodeProcessorMessage CancelResponse = new("cancelResponse");
    private static readonly CodeProcessorMessage OkResponse = new("ok");
    private readonly ICodeProcessor internalCodeProcessor;
    private readonly PipeServer<CodeProcessorMessage> server;
    private readonly IExecutionParametersProcessor executionParametersProcessor;
    private readonly Func<WorkerExecutionParameters, CodeProcessorExecutionResult>? arrangeOnlyExecutor;
    private readonly Func<WorkerExecutionParameters, CodeProcessorExecutionResult>? etlArrangeOnlyExecutor;
    private readonly bool runningFromCli;
    /// <summary>
    /// These reply messages are built once in the constructor, so they carry the processor's
    /// property values as they were then; later changes on the processor are not seen by clients.
    /// </summary>
    private CodeProcessorMessage Name { get; }
    private CodeProcessorMessage IsAssessmentAutomaticallyUploaded { get; }
    private CodeProcessorMessage MustValidateScope { get; }
    private CodeProcessorMessage RequireLicense { get; }
    private CodeProcessorMessage SupportedExtensions { get; }

    /// <summary>
    /// Broadcast to all clients each time the logger wrapper created in SetLogger invokes its
    /// finish callback.
    /// </summary>
    private readonly CodeProcessorMessage finishWritingToOriginalLogMessage = new("finishWritingToOriginalLog");



    /// <summary>
    /// The two executor delegates are optional; when one is null, its arrange-only request still
    /// gets a response, but it carries an InvalidOperationException instead of a result.
    /// </summary>
    public CodeProcessorServer(ICodeProcessor codeProcessor, bool runningFromCli, IExecutionParametersProcessor? executionParametersProcessor = null, string pipeName = "scd", Func<WorkerExecutionParameters, CodeProcessorExecutionResult>? arrangeOnlyExecutor = null, Func<WorkerExecutionParameters, CodeProcessorExecutionResult>? etlArrangeOnlyExecutor = null)
    {
        EncodingBootstrap.RegisterCodePages();
        // With no processor supplied, DefaultExecutionParametersProcessor is used, so the Process*
        // calls below never hit a null reference.
        this.executionParametersProcessor = executionParametersProcessor ?? new DefaultExecutionParametersProcessor();
        this.arrangeOnlyExecutor = arrangeOnlyExecutor;
        this.etlArrangeOnlyExecutor = etlArrangeOnlyExecutor;
        this.runningFromCli = runningFromCli;
        server = InitializePipeServer(pipeName);
        internalCodeProcessor = codeProcessor;
        Name = new CodeProcessorMessage("getNameResponse", internalCodeProcessor.Name);
        IsAssessmentAutomaticallyUploaded = new CodeProcessorMessage("isAssessmentAutomaticallyUploadedResponse", internalCodeProcessor.IsAssessmentAutomaticallyUploaded);
        MustValidateScope = new CodeProcessorMessage("mustValidateScopeResponse", internalCodeProcessor.MustValidateScope);
        RequireLicense = new CodeProcessorMessage("requiresLicenseResponse", internalCodeProcessor.RequiresLicense);
        SupportedExtensions = new CodeProcessorMessage("supportedExtensionsResponse", internalCodeProcessor.SupportedExtensions);
    }

    private static PipeServer<CodeProcessorMessage> InitializePipeServer(string pipeName)
    {
        PipeServer<CodeProcessorMessage> pipeServer = new(pipeName);
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            // On Windows the pipe ACL admits only the current user's processes (full control, so
            // the server can also open the pipe's next instances); other platforms keep the
            // library defaults, which admit only the owner.
            var pipeSecurity = new PipeSecurity();
            pipeSecurity.AddAccessRule(new PipeAccessRule(WindowsIdentity.GetCurrent().User!, PipeAccessRights.FullControl, AccessControlType.Allow));
            pipeServer.SetPipeSecurity(pipeSecurity);
        }

        return pipeServer;
    }

    public async Task Start()
    {
        // Any client disconnect disposes this object, and DisposeAsync ends the whole process, so
        // a server serves at most one client session.
        server.ClientDisconnected += async (_, _) => await DisposeAsync();
        server.MessageReceived += async (_, args) => await HandleClientMessage(args);
        // Progress handlers are attached before the server starts listening, so no update raised
        // after startup is missed.
        ListenToProgressUpdates();
        await server.StartAsync();
        // Keeps Start pending forever; the only way out is the Environment.Exit call in
        // DisposeAsync.
        await Task.Delay(Timeout.InfiniteTimeSpan);
    }

    private void ListenToProgressUpdates()
    {
        if (internalCodeProcessor.ProgressDescriptor != null)
        {
            // Pushed updates go through server.WriteAsync, which goes to all connected clients,
            // unlike request replies, which are written to the requesting connection only.
            internalCodeProcessor.ProgressDescriptor.ProgressChanged += async (_, args) =>
                await SendProgressDescriptorUpdate(args.Progress);
        }

        if (internalCodeProcessor.ScopeValidationProgressDescriptor != null)
        {
            internalCodeProcessor.ScopeValidationProgressDescriptor.ProgressChanged += async (_, args) =>
                await SendScopeValidationProgressDescriptorUpdate(args.Progress);
        }
    }

    /// <summary>
    /// The second flag is false for pushed updates and true for replies to read requests; the third
    /// flag is true only for scope-validation progress.
    /// </summary>
    private async Task SendProgressDescriptorUpdate(IProgressDescriptor progressDescriptor)
    {
        await server.WriteAsync(ProgressDescriptorWrapper.CreateProgressDescriptorMessage(progressDescriptor, false, false));
    }

    private async Task SendScopeValidationProgressDescriptorUpdate(IProgressDescriptor progressDescriptor)
    {
        await server.WriteAsync(ProgressDescriptorWrapper.CreateProgressDescriptorMessage(progressDescriptor, false, true));
    }

    private async Task HandleClientMessage(ConnectionMessageEventArgs<CodeProcessorMessage> args)
    {
        // A message with no body gets no reply at all.
        if (args.Message == null) { return; }
        // A null tag becomes the empty string. That, like any unknown tag, matches no case, so no
        // reply is written and a client waiting for one gets nothing.
        var receivedTag = args.Message.Tag ?? string.Empty;
        var connection = args.Connection;
        switch (receivedTag)
        {
            case "getName":
                await connection.WriteAsync(Name);
                break;
            case "isAssessmentAutomaticallyUploaded":
                await connection.WriteAsync(IsAssessmentAutomaticallyUploaded);
                break;
            case "requiresLicense":
                await connection.WriteAsync(RequireLicense);
                break;
            case "supportedExtensions":
                await connection.WriteAsync(SupportedExtensions);
                break;
            case "getCodeDescriptor":
                await connection.WriteAsync(GetCodeDescriptor(args.Message));
                break;
            case "validateParameters":
                await connection.WriteAsync(ValidateParameters(args.Message));
                break;
            case "execute":
                // Execution runs on the thread pool, and its response is written only after it
                // finishes; the final progress update from UpdateFinalProgressDescriptor therefore
                // reaches clients before this response.
                await connection.WriteAsync(await Task.Run(() => Convert(args.Message)));
                break;
            case "executeArrangeOnly":
                await connection.WriteAsync(await Task.Run(() => ArrangeOnly(args.Message)));
                break;
            case "executeEtlArrangeOnly":
                await connection.WriteAsync(await Task.Run(() => EtlArrangeOnly(args.Message)));
                break;
            case "mustValidateScope":
                await connection.WriteAsync(MustValidateScope);
                break;
            case "validateScope":
                await connection.WriteAsync(ValidateScope(args.Message));
                break;
            case "cancel":
                await connection.WriteAsync(CancelResponse);
                break;
            case "setLogger":
                await connection.WriteAsync(SetLogger(args.Message));
                break;
            case "readProgressDescriptor":
                await connection.WriteAsync(GetProgressDescriptorResponse(isScopeValidationProgress: false));
                break;
            case "readScopeValidationProgressDescriptor":
                await connection.WriteAsync(GetProgressDescriptorResponse(isScopeValidationProgress: true));
                break;
        }
    }

    private CodeProcessorMessage GetProgressDescriptorResponse(bool isScopeValidationProgress)
    {
        if (isScopeValidationProgress)
        {
            return ProgressDescriptorWrapper.CreateProgressDescriptorMessage(internalCodeProcessor.ScopeValidationProgressDescriptor, true, true);
        }

        return ProgressDescriptorWrapper.CreateProgressDescriptorMessage(internalCodeProcessor.ProgressDescriptor, true, false);
    }

    private CodeProcessorMessage GetCodeDescriptor(CodeProcessorMessage request)
    {
        // The payload must be a JSON string; any other JSON kind makes GetString throw, and
        // nothing here catches it.
        var responseObject = internalCodeProcessor.GetCodeDescriptor(((JsonElement)request.Payload).GetString());
        return new CodeProcessorMessage("getCodeDescriptorResponse", responseObject);
    }

    private CodeProcessorMessage ValidateParameters(CodeProcessorMessage request)
    {
        // Unlike Convert, this handler has no try/catch, so a malformed payload or a throwing
        // validator leaves the request without a response.
        var payload = JsonSerializer.Deserialize<ValidateParametersRequestPayload>((JsonElement)request.Payload);
        var errorMessage = payload.ErrorMessage;
        var productExecutionParameters = payload.ProductExecutionParameters;
        productExecutionParameters = executionParametersProcessor.ProcessBeforeValidation(productExecutionParameters);
        // The processor may rewrite errorMessage through the ref argument; the rewritten text and
        // the preprocessed parameters are both returned, so the client sees any changes
        // ProcessBeforeValidation made.
        var result = internalCodeProcessor.ValidateParameters(productExecutionParameters, ref errorMessage);
        // Runs only when ValidateParameters returns normally, and uses the preprocessed output
        // path.
        EngineRunPostSteps.AfterValidation(productExecutionParameters.OutputPath);
        return new CodeProcessorMessage("validateParametersResponse", new ValidateParametersResponsePayload(productExecutionParameters, result, errorMessage));
    }

    private CodeProcessorMessage SetLogger(CodeProcessorMessage setLoggerRequest)
    {
        var payload = ((JsonElement)setLoggerRequest.Payload).GetString();
        // Replaces the processor's logger for all later operations; the wrapper calls
        // FinishWritingToOriginalLog when it is done with the original log.
        var logger = new LoggerWrapper(payload, true, LogLevel.Info, FinishWritingToOriginalLog, true, runningFromCli);
        internalCodeProcessor.Logger = logger;
        return OkResponse;
    }

    private void FinishWritingToOriginalLog()
    {
        // Blocks the calling thread until the broadcast is written, so the callback returns only
        // after clients have been sent the message.
        server.WriteAsync(finishWritingToOriginalLogMessage).Wait();
    }

    private CodeProcessorMessage ValidateScope(CodeProcessorMessage request)
    {
        var workerExecutionParameters = JsonSerializer.Deserialize<WorkerExecutionParameters>((JsonElement)request.Payload);
        var validationResult = internalCodeProcessor.ValidateScope(workerExecutionParameters);
        return new CodeProcessorMessage("validateScopeResponse", new ScopeValidationResultWrapper(validationResult));
    }

    private CodeProcessorMessage Convert(CodeProcessorMessage request)
    {
        // Deserialization sits inside the try, so a malformed payload becomes an error response.
        ExecuteCodeProcessorRequestPayload? payload = null;
        try
        {
            payload = JsonSerializer.Deserialize<ExecuteCodeProcessorRequestPayload>((JsonElement)request.Payload);
            // The writer is disposed when control leaves the try block, which happens before the
            // catch or finally block runs.
            using var outputWriter = payload.CreateCodeModelWriter(internalCodeProcessor);
            var inputReader = payload.CreateCodeModelReader();
            var workerParams = payload.WorkerExecutionParameters;
            // Preprocessing happens inside the try, so an exception from ProcessBeforeExecution is
            // also returned as an error payload.
            workerParams = executionParametersProcessor.ProcessBeforeExecution(workerParams);
            var executionResult = internalCodeProcessor.Execute(workerParams, outputWriter, inputReader);
            // Sent before the response is built, so clients get the final status first; if sending
            // throws, the catch turns the run into an error response even though Execute
            // succeeded.
            UpdateFinalProgressDescriptor(executionResult);
            return new CodeProcessorMessage("executeResponse", new ExecuteCodeProcessorResponsePayload(executionResult));
        }
        catch (Exception e)
        {
            return new CodeProcessorMessage("executeResponse", new ExecuteCodeProcessorResponsePayload(e));
        }
        finally
        {
            // Runs after both success and failure, but only if deserialization produced a payload.
            // It receives the parameters as deserialized, not the ones returned by
            // ProcessBeforeExecution.
            if (payload != null) { EngineRunPostSteps.AfterExecution(payload.WorkerExecutionParameters); }
        }
    }

    private CodeProcessorMessage ArrangeOnly(CodeProcessorMessage request)
        => ExecuteDedicatedPhase(request, arrangeOnlyExecutor, "ArrangeOnly", "executeArrangeOnlyResponse");

    private CodeProcessorMessage EtlArrangeOnly(CodeProcessorMessage request)
        => ExecuteDedicatedPhase(request, etlArrangeOnlyExecutor, "EtlArrangeOnly", "executeEtlArrangeOnlyResponse");

    // Shared single-phase dispatch: deserializes the request, runs the supplied
    // executor delegate, and packages its result or the exception it raised.
    // No code-model reader or writer is created.
    private CodeProcessorMessage ExecuteDedicatedPhase(CodeProcessorMessage request, Func<WorkerExecutionParameters, CodeProcessorExecutionResult>? executor, string modeName, string responseTag)
    {
        try
        {
            // A JSON null payload deserializes to null; the member access on the next line then
            // throws, and the catch below returns that exception in the response.
            var payload = JsonSerializer.Deserialize<ExecuteCodeProcessorRequestPayload>((JsonElement)request.Payload);
            var workerParams = payload.WorkerExecutionParameters;
            workerParams = executionParametersProcessor.ProcessBeforeExecution(workerParams);
            // The null check comes after preprocessing, so ProcessBeforeExecution still runs for a
            // mode this server does not support. For example, an "executeArrangeOnly" request with
            // no arrangeOnlyExecutor gets an "executeArrangeOnlyResponse" that carries the
            // InvalidOperationException.
            if (executor == null)
            {
                throw new InvalidOperationException($"{modeName} execution is not supported by this code processor.");
            }

            var executionResult = executor.Invoke(workerParams);
            UpdateFinalProgressDescriptor(executionResult);
            return new CodeProcessorMessage(responseTag, new ExecuteCodeProcessorResponsePayload(executionResult));
        }
        catch (Exception e)
        {
            return new CodeProcessorMessage(responseTag, new ExecuteCodeProcessorResponsePayload(e));
        }
    }

    private void UpdateFinalProgressDescriptor(CodeProcessorExecutionResult executionResult)
    {
        // Wraps the processor's current descriptor and stamps it with the run's final result
        // before pushing it as a normal, unsolicited update; it blocks until the write completes.
        var progressDescriptor = new ProgressDescriptorWrapper(internalCodeProcessor.ProgressDescriptor);
        progressDescriptor = progressDescriptor.UpdateWithFinalStatus(executionResult.ExecutionStatus.FinalResult);
        SendProgressDescriptorUpdate(progressDescriptor).Wait();
    }

    public async ValueTask DisposeAsync()
    {
        // The processor is disposed only if it implements IDisposable, and before the pipe server
        // stops.
        if (internalCodeProcessor is IDisposable d) { d.Dispose(); }

        await server.StopAsync();
        await server.DisposeAsync();
        GC.SuppressFinalize(this);
        // Terminates the process with exit code 0, so nothing awaiting DisposeAsync or Start ever
        // resumes.
        Environment.Exit(0);
    }
}
