using H.Pipes;
using H.Pipes.AccessControl;
using H.Pipes.Args;
using Miberia.Common.Contracts;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Snowflake.SnowConvertDesktop.Common.Requests;
using Snowflake.SnowConvertDesktop.Common.Responses;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Snowflake.SnowConvertDesktop.Common.Wrappers;
using System;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace CodeProcessorHost
{
    /// <summary>
    /// Hosts a code processor behind a named pipe server and answers the messages sent by the client.
    /// </summary>
    public class CodeProcessorPipeHost : IAsyncDisposable
    {
        private readonly ICodeProcessor _codeProcessor;
        private readonly PipeServer<CodeProcessorMessage> _pipeServer;
        private readonly IExecutionParametersProcessor _executionParametersProcessor;
        //Only for the tests, just we are trying to execute with a mocked worker.
        private readonly Func<WorkerExecutionParameters, CodeProcessorExecutionResult> _arrangeOnlyExecutor;
        private readonly Func<WorkerExecutionParameters, CodeProcessorExecutionResult> _etlArrangeOnlyExecutor;
        private readonly bool _isDebug;

        // Caching commonly used Codes message to avoid repetitions
        private static readonly CodeProcessorMessage OkResponse = new(Codes.OkResponse);
        private static readonly CodeProcessorMessage UnsetLoggerResponse = new(Codes.UnsetLoggerResponse);

        private readonly CodeProcessorMessage _productNameResponse;
        private readonly CodeProcessorMessage _isGenerationSummaryReportUploadedResponse;
        private readonly CodeProcessorMessage _mustValidateRequestResponse;
        private readonly CodeProcessorMessage _requiresLicenseResponse;
        private readonly CodeProcessorMessage _supportedExtensionsReponse;
        private readonly CodeProcessorMessage FlushLogMessage = new(Codes.FlushLogRequest);

        /// <summary>
        /// This extension enables a IProductsProcessor to process all the necessary messages so it can be used from SCD and also
        /// has SCE use it when building a product that uses SCD for some of its features.
        /// </summary>
        /// <param name="codeProcessor">CodeProcessor that will be enabled.</param>
        /// <param name="tag">Identifier for the pipe server, default is 'scd'</param>
        /// <param name="executionParametersProcessor"></param>
        /// <param name="arrangeOnlyExecutor">Optional: Used only in extraction tests to arrange extraction results.</param>
        /// <param name="etlArrangeOnlyExecutor">Optional: Used only in ETL extraction tests to arrange ETL extraction results.</param>
        public CodeProcessorPipeHost(
            ICodeProcessor codeProcessor,
            bool isDebug,
            IExecutionParametersProcessor executionParametersProcessor = null,
            string tag = "scd",
            Func<WorkerExecutionParameters, CodeProcessorExecutionResult> arrangeOnlyExecutor = null,
            Func<WorkerExecutionParameters, CodeProcessorExecutionResult> etlArrangeOnlyExecutor = null)
        {
            // Ensure all encoding code pages are registered before any code processor work runs
            EncodingBootstrap.RegisterCodePages();
            // Set the execution parameters processor (default if not provided)
            _executionParametersProcessor = executionParametersProcessor ?? new DefaultExecutionParametersProcessor();
            _arrangeOnlyExecutor = arrangeOnlyExecutor;
            _etlArrangeOnlyExecutor = etlArrangeOnlyExecutor;
            _isDebug = isDebug;
            // The pipe name is the tag itself, so the client must connect with the same tag, which
            // is "scd" by default.
            _pipeServer = BuildPipeServer($"{tag}");
            _codeProcessor = codeProcessor;

            // Initialize cached responses for product information and capabilities
            _productNameResponse = new CodeProcessorMessage(Codes.RetrieveProductNameResponse, _codeProcessor.Name);
            _isGenerationSummaryReportUploadedResponse = new CodeProcessorMessage(Codes.RetrieveIsGenerationSummaryReportUploadedResponse, _codeProcessor.IsAssessmentAutomaticallyUploaded);
            _mustValidateRequestResponse = new CodeProcessorMessage(Codes.RetrieveRequiresScopeValidationResponse, _codeProcessor.MustValidateScope);
            _requiresLicenseResponse = new CodeProcessorMessage(Codes.RetrieveRequiresLicenseResponse, _codeProcessor.RequiresLicense);
            _supportedExtensionsReponse = new CodeProcessorMessage(Codes.RetrieveSupportedExtensionsResponse, _codeProcessor.SupportedExtensions);
        }

        /// <summary>
        /// Builds an instance of a pipe server for a tool.
        /// </summary>
        /// <param name="pipeName">Name of the pipe.</param>
        /// <returns>The configured pipe server instance.</returns>
        private static PipeServer<CodeProcessorMessage> BuildPipeServer(string pipeName)
        {
            var pipeServer = new PipeServer<CodeProcessorMessage>(pipeName);
            // Access-control rules apply only on Windows, where the pipe admits only the current
            // user's processes (the controller that starts this host); on other platforms the
            // default pipe permissions, owner only, stay as they are.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                var pipeSecurity = new PipeSecurity();
                pipeSecurity.AddAccessRule(new PipeAccessRule(WindowsIdentity.GetCurrent().User!, PipeAccessRights.FullControl, AccessControlType.Allow));
                pipeServer.SetPipeSecurity(pipeSecurity);
            }

            return pipeServer;
        }

        /// <summary>
        /// Enables a CodeProcessor so it manages the pipe messages so it can be used from SnowConvert Desktop.
        /// </summary>
        /// <returns>Task that represents the asynchronous operation.</returns>
        public async Task RunAsync()
        {
            // Handlers are attached before StartAsync so that no early message or disconnect is
            // missed.
            _pipeServer.ClientDisconnected += ServerOnClientDisconnected;
            _pipeServer.MessageReceived += ServerOnMessageReceived;
            ConfigureProgressReporting();
            await _pipeServer.StartAsync();
            // Keeps RunAsync pending forever; the host stays alive only until a disconnect
            // triggers DisposeAsync, which exits the process instead of completing this task.
            await Task.Delay(Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Configures progress reporting event handlers for the code processor.
        /// Sets up forwarding of both execution and scope validation progress events.
        /// </summary>
        private void ConfigureProgressReporting()
        {
            // Configure progress forwarding if a callback is provided
            if (_codeProcessor.ProgressDescriptor != null) { _codeProcessor.ProgressDescriptor.ProgressChanged += async (_, args) => await Server_OnProgressChangedAsync(args.Progress); }
            if (_codeProcessor.ScopeValidationProgressDescriptor != null) { _codeProcessor.ScopeValidationProgressDescriptor.ProgressChanged += async (_, args) => await Server_OnProgressChangedAsyncValidation(args.Progress); }
        }

        /// <summary>
        /// Handles the progress changed event of the server.
        /// </summary>
        /// <param name="augmentedProgressDescriptor">Miberia.Common.Utils.Progress.IProgressDescriptor that notifies the current progress.</param>
        private async Task Server_OnProgressChangedAsync(IProgressDescriptor? augmentedProgressDescriptor)
        {
            await _pipeServer.WriteAsync(
                ProgressDescriptorWrapper.CreateProgressDescriptorMessage(augmentedProgressDescriptor, false, false));
        }

        /// <summary>
        /// Handles the progress changed event of the server.
        /// </summary>
        /// <param name="augmentedProgressDescriptor">Miberia.Common.Utils.Progress.IProgressDescriptor that notifies the current progress.</param>
        private async Task Server_OnProgressChangedAsyncValidation(IProgressDescriptor? augmentedProgressDescriptor)
        {
            await _pipeServer.WriteAsync(
                ProgressDescriptorWrapper.CreateProgressDescriptorMessage(augmentedProgressDescriptor, false, true));
        }

        /// <summary>
        /// Runs when the single client disconnects and tears the whole host down, ending the
        /// process through DisposeAsync.
        /// </summary>
        private async void ServerOnClientDisconnected(object? _, ConnectionEventArgs<CodeProcessorMessage> __)
        {
            await DisposeAsync();
        }

        private async void ServerOnMessageReceived(object? sender, ConnectionMessageEventArgs<CodeProcessorMessage> args)
        {
            await HandleMessageReceived(sender, args);
        }

        /// <summary>
        /// Maps each incoming message to its dedicated handler and writes the
        /// response message back over the pipe.
        /// </summary>
        private async Task HandleMessageReceived(object? _, ConnectionMessageEventArgs<CodeProcessorMessage> args)
        {
            // Messages without content are ignored and get no reply; unknown tags also fall
            // through the switch silently.
            if (args.Message == null) { return; }

            // A null tag becomes empty so the switch can compare it; it matches no case.
            var tag = args.Message.Tag ?? string.Empty;
            var connection = args.Connection;

            switch (tag)
            {
                case Codes.RetrieveProductNameRequest:
                    await connection.WriteAsync(_productNameResponse);
                    break;
                case Codes.RetrieveIsGenerationSummaryReportUploadedRequest:
                    await connection.WriteAsync(_isGenerationSummaryReportUploadedResponse);
                    break;
                case Codes.RetrieveRequiresScopeValidationRequest:
                    await connection.WriteAsync(_mustValidateRequestResponse);
                    break;
                case Codes.RetrieveRequiresLicenseRequest:
                    await connection.WriteAsync(_requiresLicenseResponse);
                    break;
                case Codes.RetrieveSupportedExtensionsRequest:
                    await connection.WriteAsync(_supportedExtensionsReponse);
                    break;
                case Codes.PingRequest:
                    await connection.WriteAsync(OkResponse);
                    break;
                case Codes.RetrieveProgressRequest:
                    // Answers with a snapshot of the current descriptor, marked with the first
                    // flag true, unlike the pushed updates, which use false.
                    await connection.WriteAsync(CreateCurrentProgressMessage(false));
                    break;
                case Codes.RetrieveScopeValidationProgressRequest:
                    await connection.WriteAsync(CreateCurrentProgressMessage(true));
                    break;
                case Codes.RetrieveCodeDescriptorViaExtensionRequest:
                    {
                        await connection.WriteAsync(RetrieveCodeDescriptorViaExtension(args.Message));
                        break;
                    }
                case Codes.ValidateParametersRequest:
                    {
                        await connection.WriteAsync(ValidateParameters(args.Message));
                        break;
                    }
                case Codes.SetLoggerRequest:
                    {
                        await connection.WriteAsync(SetLogger(args.Message));
                        break;
                    }
                case Codes.ValidateScopeRequest:
                    {
                        await connection.WriteAsync(ValidateScope(args.Message));
                        break;
                    }
                case Codes.ExecuteRequest:
                    {
                        // The conversion is synchronous and can be long, so it runs on the thread
                        // pool; progress events and other requests such as ping can still be
                        // answered while it runs.
                        await connection.WriteAsync(await Task.Run(() => Execute(args.Message)));
                        break;
                    }
                case Codes.ExecuteArrangeOnlyRequest:
                    {
                        await connection.WriteAsync(await Task.Run(() => ExecuteArrangeOnly(args.Message)));
                        break;
                    }
                case Codes.ExecuteEtlArrangeOnlyRequest:
                    {
                        await connection.WriteAsync(await Task.Run(() => ExecuteEtlArrangeOnly(args.Message)));
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds a message with the current state of the execution or scope validation progress.
        /// </summary>
        /// <param name="isScopeValidation">Whether the scope validation progress is requested.</param>
        private CodeProcessorMessage CreateCurrentProgressMessage(bool isScopeValidation)
        {
            if (isScopeValidation)
            {
                return ProgressDescriptorWrapper.CreateProgressDescriptorMessage(_codeProcessor.ScopeValidationProgressDescriptor, true, true);
            }

            return ProgressDescriptorWrapper.CreateProgressDescriptorMessage(_codeProcessor.ProgressDescriptor, true, false);
        }

        private CodeProcessorMessage RetrieveCodeDescriptorViaExtension(CodeProcessorMessage response)
        {
            // The payload is expected to be a JSON string holding the file name; any other JSON
            // kind makes GetString throw.
            var filename = ((JsonElement)response.Payload).GetString();
            var descriptor = _codeProcessor.GetCodeDescriptor(filename);

            return new CodeProcessorMessage(Codes.RetrieveCodeDescriptorViaExtensionResponse, descriptor);
        }

        private CodeProcessorMessage ValidateParameters(CodeProcessorMessage response)
        {
            // The error message is taken from the request and passed by reference, so the
            // processor can overwrite it before it is echoed in the response.
            var payload = JsonSerializer.Deserialize<ValidateParametersRequestPayload>((JsonElement)response.Payload);
            var errorMessage = payload.ErrorMessage;
            var executionParameters = payload.ProductExecutionParameters;

            // Apply pre-validation filters
            executionParameters = _executionParametersProcessor.ProcessBeforeValidation(executionParameters);

            // Validate parameters
            var result = _codeProcessor.ValidateParameters(executionParameters, ref errorMessage);

            // Run post-validation steps
            EngineRunPostSteps.AfterValidation(executionParameters.OutputPath);

            return new CodeProcessorMessage(Codes.ValidateParametersResponse, new ValidateParametersResponsePayload(executionParameters, result, errorMessage));
        }

        private CodeProcessorMessage SetLogger(CodeProcessorMessage response)
        {
            // The payload string goes to the logger wrapper as is; each flush calls back
            // SendLogsToClient so the client knows to read the logs.
            var restRelayLoggerWrapper = new LoggerWrapper(((JsonElement)response.Payload).GetString(), true, LogLevel.MethodLog, SendLogsToClient, true, _isDebug);
            _codeProcessor.Logger = restRelayLoggerWrapper;

            // The reply to SetLoggerRequest is always this cached code, whatever the wrapper does
            // with the payload.
            return UnsetLoggerResponse;
        }

        private void SendLogsToClient()
        {
            // Blocks the logger's calling thread until the flush notice is written to every
            // connected client, which keeps the log output and the client's flush in step.
            _pipeServer.WriteAsync(FlushLogMessage).Wait();
        }

        private CodeProcessorMessage ValidateScope(CodeProcessorMessage response)
        {
            var workerExecutionParameters = JsonSerializer.Deserialize<WorkerExecutionParameters>((JsonElement)response.Payload);
            var scopeValidationResult = _codeProcessor.ValidateScope(workerExecutionParameters);

            return new CodeProcessorMessage(Codes.ValidateScopeResponse, new ScopeValidationResultWrapper(scopeValidationResult));
        }

        private CodeProcessorMessage Execute(CodeProcessorMessage response)
        {
            // Read inside the try block, so a payload that fails to deserialize is answered with
            // an ExecuteResponse carrying the error.
            ExecuteCodeProcessorRequestPayload executeRequest = null;
            try
            {
                executeRequest = JsonSerializer.Deserialize<ExecuteCodeProcessorRequestPayload>((JsonElement)response.Payload);
                // The writer is disposed when the try block leaves, before the finally step runs,
                // so AfterExecution sees the output already closed.
                using var codeModelWriter = executeRequest.CreateCodeModelWriter(_codeProcessor);
                var codeModelReader = executeRequest.CreateCodeModelReader();
                var workerParameters = executeRequest.WorkerExecutionParameters;

                // Apply pre-execution filters
                workerParameters = _executionParametersProcessor.ProcessBeforeExecution(workerParameters);

                var codeProcessorResult = _codeProcessor.Execute(workerParameters, codeModelWriter, codeModelReader);

                // The final status is pushed before the response is returned, so the client
                // receives the closing progress before the execute result.
                ReportEnded(codeProcessorResult);

                return new CodeProcessorMessage(
                    Codes.ExecuteResponse,
                    new ExecuteCodeProcessorResponsePayload(codeProcessorResult));
            }
            catch (Exception executeError)
            {
                return new CodeProcessorMessage(
                    Codes.ExecuteResponse,
                    new ExecuteCodeProcessorResponsePayload(executeError));
            }
            finally
            {
                // Run post-execution steps
                if (executeRequest != null) { EngineRunPostSteps.AfterExecution(executeRequest.WorkerExecutionParameters); }
            }
        }

        private CodeProcessorMessage ExecuteArrangeOnly(CodeProcessorMessage response)
        {
            return ExecuteArrangeOnlyInternal(
                response,
                _arrangeOnlyExecutor,
                "ArrangeOnly",
                Codes.ExecuteArrangeOnlyResponse);
        }

        private CodeProcessorMessage ExecuteEtlArrangeOnly(CodeProcessorMessage response)
        {
            return ExecuteArrangeOnlyInternal(
                response,
                _etlArrangeOnlyExecutor,
                "EtlArrangeOnly",
                Codes.ExecuteEtlArrangeOnlyResponse);
        }

        private CodeProcessorMessage ExecuteArrangeOnlyInternal(
            CodeProcessorMessage response,
            Func<WorkerExecutionParameters, CodeProcessorExecutionResult> executor,
            string executorName,
            string responseCode)
        {
            try
            {
                var executeRequest = JsonSerializer.Deserialize<ExecuteCodeProcessorRequestPayload>((JsonElement)response.Payload);
                // Apply pre-execution filters
                var workerParameters = _executionParametersProcessor.ProcessBeforeExecution(executeRequest.WorkerExecutionParameters);

                // The check comes after the pre-execution filter on purpose, so a missing test
                // executor is reported through the same error response as any other failure.
                if (executor == null)
                {
                    throw new InvalidOperationException(executorName + " executor not configured");
                }

                var codeProcessorResult = executor(workerParameters);
                ReportEnded(codeProcessorResult);
                return new CodeProcessorMessage(
                    responseCode,
                    new ExecuteCodeProcessorResponsePayload(codeProcessorResult));
            }
            catch (Exception error)
            {
                return new CodeProcessorMessage(
                    responseCode,
                    new ExecuteCodeProcessorResponsePayload(error));
            }
        }

        /// <summary>
        /// Reports the final progress status of the extraction to the SCD client.
        /// </summary>
        /// <param name="codeProcessorResult">Result of the process, including the final status.</param>
        private void ReportEnded(CodeProcessorExecutionResult codeProcessorResult)
        {
            // The final progress always wraps the execution descriptor, even for arrange-only runs
            // that have their own executor.
            var finalProgress = new ProgressDescriptorWrapper(_codeProcessor.ProgressDescriptor);
            finalProgress = finalProgress.UpdateWithFinalStatus(codeProcessorResult.ExecutionStatus.FinalResult);
            // Blocks until the write completes, so the final progress is on the pipe before the
            // caller builds its response.
            Server_OnProgressChangedAsync(finalProgress).Wait();
        }

        /// <summary>
        /// Releases the resources that are used by the tool.
        /// This method ends the tool's process.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // The processor is disposed before the pipe is stopped; progress events raised during
            // disposal may still try to write to the pipe.
            if (_codeProcessor is IDisposable disposableProcessor)
            {
                disposableProcessor.Dispose();
            }

            await _pipeServer.StopAsync();
            await _pipeServer.DisposeAsync();
            GC.SuppressFinalize(this);
            // Never returns normally: the process exits with code 0 here, so nothing placed after
            // DisposeAsync in any caller runs, and a client disconnect always ends the host.
            Environment.Exit(0);
        }
    }
}
