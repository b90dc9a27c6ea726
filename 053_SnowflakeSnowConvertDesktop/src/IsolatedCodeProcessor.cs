/*
 * Runs a code processor in a separate child process and talks to it over a named pipe, presenting
 * it through the local worker and product interfaces. StartConnection launches the executable
 * chosen by IsolatedCodeProcessorType and connects the pipe client. After that, most properties
 * and methods become a tagged request sent by SendMessageAndWaitForResponse, whose reply with the
 * expected tag is deserialized from its JSON payload. A shared MessageReceived handler feeds
 * unsolicited progress updates into two progress descriptors and releases the logger on request.
 * Execute marks the instance busy so that Disconnect refuses to tear down mid-run unless
 * cancelling, and DisposeAsync forces that teardown before disposing the pipe client.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using H.Pipes;
using H.Pipes.Args;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Model;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Miberia.Product.Licensing.Manager.DTOs;
using Snowflake.SnowConvertDesktop.Common.Requests;
using Snowflake.SnowConvertDesktop.Common.Responses;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Snowflake.SnowConvertDesktop.Common.Wrappers;
using Snowflake.SnowConvertDesktop.Utils;

namespace Snowflake.SnowConvertDesktop
{
    /// <summary>
    /// StartConnection must run before any member that queries the child, because
    /// SendMessageAndWaitForResponse subscribes to events on isolatedProcess, which is null until
    /// then.
    /// </summary>
    public class IsolatedCodeProcessor : IIsolatedCodeProcessor
    {
        /// <summary>
        /// Folder name that ValidateParameters deletes under the output path once validation
        /// returns.
        /// </summary>
        private const string DotMiberiaDirectoryName = ".miberia";

        /// <summary>
        /// Set only at the end of DisposeAsync, so a second DisposeAsync call returns immediately.
        /// </summary>
        private bool disposed = false;

        private readonly PipeClient<CodeProcessorMessage> client;
        private readonly IsolatedProgressDescriptor progressDescriptor;
        private readonly IsolatedProgressDescriptor scopeValidationProgressDescriptor;
        private readonly string environment;
        private readonly Action<string> postProcessor;

        private ILogger logger;
        /// <summary>
        /// Cache for the name reported by the child; it is filled on the first read of
        /// NameFromIsolatedCodeProcessor.
        /// </summary>
        private string nameFromIsolatedCodeProcessor = null;
        private Process isolatedProcess;
        /// <summary>
        /// True from the start of Execute until its finally block; while it is set, Disconnect
        /// without cancelling returns false and leaves everything in place.
        /// </summary>
        private bool isCurrentlyBeingExecuted;
        /// <summary>
        /// Code model directory recorded by Execute; Disconnect deletes it recursively.
        /// </summary>
        private string currentCodeModelPath;
        private readonly bool ignoreLicense;
        private readonly bool throwCodeProcessorExceptions;
        private readonly bool runningFromCli;
        private readonly VersionInfoProvider versionInfoProvider = new VersionInfoProvider();

        /// <summary>
        /// The same name creates the pipe client and goes on the child's command line, so both ends
        /// meet on one pipe.
        /// </summary>
        private readonly string pipeName;

        public bool Disposed => disposed;

        public Guid ExecutionId { get; set; }

        public IsolatedCodeProcessorType IsolatedCodeProcessorType { get; }

        /// <summary>
        /// Every read of this property sends a new request and blocks on Result until the reply
        /// arrives; the reply payload is a JSON array of strings.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> SupportedExtensions =>
            ((JsonElement)SendMessageAndWaitForResponse(new CodeProcessorMessage("supportedExtensions"), "supportedExtensionsResponse").Result
                .Payload).EnumerateArray()
                .Select(element => element.GetString());

        public IProgressDescriptor ProgressDescriptor => progressDescriptor;

        public IProgressDescriptor ScopeValidationProgressDescriptor => scopeValidationProgressDescriptor;

        ILogger ICodeProcessorWorker.Logger { get => logger; set => SetLogger(value); }

        /// <summary>
        /// Each read makes a blocking round trip to the child; nothing is cached.
        /// </summary>
        public bool MustValidateScope => ((JsonElement)SendMessageAndWaitForResponse(
                new CodeProcessorMessage("mustValidateScope"),
                "mustValidateScopeResponse")
            .Result.Payload).GetBoolean();

        /// <summary>
        /// Because of ??=, only the first read reaches the pipe; if the child answers with JSON
        /// null, GetString yields null, the cache stays empty and the next read asks again.
        /// </summary>
        private string NameFromIsolatedCodeProcessor =>
            nameFromIsolatedCodeProcessor ??= ((JsonElement)SendMessageAndWaitForResponse(
                    new CodeProcessorMessage("getName"),
                    "getNameResponse")
                .Result.Payload).GetString();

        public IScopeValidationResult ValidateScope(WorkerExecutionParameters workerExecutionParameters)
        {
            // Adds AppVersion to the parameters before they are serialized, so the child sees the
            // caller's parameters plus that key.
            AppendAppVersion(ref workerExecutionParameters);
            var message = new CodeProcessorMessage("validateScopeResponse", workerExecutionParameters);
            var payload = SendMessageAndWaitForResponse(message, "validateScopeResponse").Result.Payload;

            return JsonSerializer.Deserialize<ScopeValidationResultWrapper>((JsonElement)payload);
        }

        string ICodeProcessorProduct.Name => NameFromIsolatedCodeProcessor;

        string ICodeProcessorWorker.Name => NameFromIsolatedCodeProcessor;

        ILogger ICodeProcessorProduct.Logger { get => logger; set => SetLogger(value); }

        /// <summary>
        /// The local field is updated first; only a non-null logger is announced to the child, by
        /// its log file path, and the call blocks until an "ok" reply.
        /// </summary>
        private void SetLogger(ILogger newLogger)
        {
            logger = newLogger;
            if (newLogger != null)
            {
                SendMessageAndWaitForResponse(
                    new CodeProcessorMessage("setLogger", newLogger.LogFilePath),
                    "ok");
            }
        }

        /// <summary>
        /// Called from MessageHandler when the child sends finishWritingToOriginalLog; the field
        /// keeps referring to the disposed logger afterwards.
        /// </summary>
        private void DisposeCurrentLogger() => logger?.Dispose();

        /// <summary>
        /// When ignoreLicense is true, &amp;&amp; short-circuits and no request is sent.
        /// </summary>
        public bool RequiresLicense =>
            !ignoreLicense && ((JsonElement)SendMessageAndWaitForResponse(
                    new CodeProcessorMessage("requiresLicense"),
                    "requiresLicenseResponse")
                .Result.Payload).GetBoolean();

        public bool IsAssessmentAutomaticallyUploaded
        {
            get => ((JsonElement)SendMessageAndWaitForResponse(
                    new CodeProcessorMessage("isAssessmentAutomaticallyUploaded"),
                    "isAssessmentAutomaticallyUploadedResponse")
                .Result.Payload).GetBoolean();

            // Only the child decides this value, so assigning it always throws.
            set => throw new NotSupportedException();
        }

        public LicenseSettings LicenseSettings { get; }

        /// <summary>
        /// Builds only the pipe client and the two progress descriptors; no process is started and
        /// no message is sent until StartConnection.
        /// </summary>
        public IsolatedCodeProcessor(
            IsolatedCodeProcessorType isolatedCodeProcessorType,
            LicenseSettings licenseSettings,
            string environment,
            bool ignoreLicense,
            bool throwCodeProcessorExceptions = true,
            Action<string> postProcessor = null,
            bool runningFromCli = false,
            string pipeName = "scd")
        {
            this.pipeName = pipeName;
            this.environment = environment;
            client = InitializePipeClient(this.pipeName);
            IsolatedCodeProcessorType = isolatedCodeProcessorType;
            LicenseSettings = licenseSettings;
            progressDescriptor = InitializeProgressDescriptor();
            scopeValidationProgressDescriptor = InitializeScopeValidationProgressDescriptor();
            isCurrentlyBeingExecuted = false;
            currentCodeModelPath = null;
            this.postProcessor = postProcessor;
            this.ignoreLicense = ignoreLicense;
            this.throwCodeProcessorExceptions = throwCodeProcessorExceptions;
            this.runningFromCli = runningFromCli;
        }

        private static PipeClient<CodeProcessorMessage> InitializePipeClient(string pipeName)
        {
            var pipeClient = new PipeClient<CodeProcessorMessage>(pipeName);
            return pipeClient;
        }

        private IsolatedProgressDescriptor InitializeProgressDescriptor()
        {
            var readProgressDescriptorMessage = new CodeProcessorMessage("readProgressDescriptor");
            // The descriptor keeps this delegate; each invocation sends readProgressDescriptor and
            // awaits a progressDescriptorResponse reply.
            async Task<IProgressDescriptor> ReadProgressDescriptor()
            {
                var update = await SendMessageAndWaitForResponse(
                    readProgressDescriptorMessage,
                    "progressDescriptorResponse");

                return JsonSerializer.Deserialize<ProgressDescriptorWrapper>((JsonElement)update.Payload);
            }

            return new IsolatedProgressDescriptor(ReadProgressDescriptor);
        }

        private IsolatedProgressDescriptor InitializeScopeValidationProgressDescriptor()
        {
            // Same pattern as the main progress descriptor, with the scope-validation request and
            // response tags.
            var readProgressDescriptorMessage = new CodeProcessorMessage("readScopeValidationProgressDescriptor");
            async Task<IProgressDescriptor> ReadProgressDescriptor()
            {
                var update = await SendMessageAndWaitForResponse(
                    readProgressDescriptorMessage,
                    "scopeValidationProgressDescriptorResponse");

                return JsonSerializer.Deserialize<ProgressDescriptorWrapper>((JsonElement)update.Payload);
            }

            return new IsolatedProgressDescriptor(ReadProgressDescriptor);
        }

        public async Task StartConnection()
        {
            // The process is started first so that each connection attempt below can check whether
            // it is still running.
            StartRemoteProcess();

            // Subscribing before connecting means progress updates sent right after the pipe opens
            // reach MessageHandler.
            client.MessageReceived += MessageHandler;

            var connectionWasStarted = await ErrorManagement.Retry(async () =>
            {
                // A missing or already exited child makes the attempt report failure without
                // trying to connect.
                if (isolatedProcess == null || isolatedProcess.HasExited)
                {
                    return false;
                }

                await client.ConnectAsync();
                return client.Connection != null && client.Connection.IsConnected;
            }, 3, 1000);

            // With throwCodeProcessorExceptions false, a failed connection is silent and the
            // instance stays unconnected.
            if (!connectionWasStarted && throwCodeProcessorExceptions)
            {
                throw new CodeProcessorException("Unable to start connection to code processor process.");
            }
        }

        /// <summary>
        /// Handles messages that no single request waits for; reply tags fall through the switch
        /// here and are picked up by the per-request handler in SendMessageAndWaitForResponse,
        /// which sees the same messages.
        /// </summary>
        private void MessageHandler(object o, ConnectionMessageEventArgs<CodeProcessorMessage> args)
        {
            if (args.Message is null)
            {
                return;
            }

            switch (args.Message.Tag)
            {
                case "progressDescriptorUpdate":
                    progressDescriptor.Update(
                        JsonSerializer.Deserialize<ProgressDescriptorWrapper>((JsonElement)args.Message.Payload));
                    break;
                case "scopeValidationProgressDescriptorUpdate":
                    scopeValidationProgressDescriptor.Update(
                        JsonSerializer.Deserialize<ProgressDescriptorWrapper>((JsonElement)args.Message.Payload));
                    break;
                case "finishWritingToOriginalLog":
                    DisposeCurrentLogger();
                    break;
            }
        }

        private void StartRemoteProcess() => StartProcess(GetRemoteProcessAbsolutePath(), PrepareRemoteProcessArguments());

        private void StartProcess(string executablePath, string arguments)
        {
            if (executablePath is null)
            {
                // Reached when DynamicPathCalculator returns null for this processor type.
                throw new NotSupportedException($"An executable path for the corresponding code processor type was not found");
            }

            isolatedProcess = new Process
            {
                StartInfo = new ProcessStartInfo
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

            // Standard output is echoed to the console only in CLI mode; otherwise
            // BeginOutputReadLine still drains it without showing it.
            if (runningFromCli)
            {
                isolatedProcess.OutputDataReceived += (_, args) =>
                {
                    Console.WriteLine(args.Data);
                };
            }

            // BeginErrorReadLine makes ErrorDataReceived fire for each stderr line, which
            // SendMessageAndWaitForResponse turns into a failed request.
            isolatedProcess.EnableRaisingEvents = true;
            isolatedProcess.Start();
            isolatedProcess.BeginOutputReadLine();
            isolatedProcess.BeginErrorReadLine();
        }

        private string GetRemoteProcessAbsolutePath()
        {
            // Types other than Python and Dummy throw here, before any process is created.
            var executableName = IsolatedCodeProcessorType switch
            {
                IsolatedCodeProcessorType.Python => "Snowflake.SnowConvertDesktop.Python",
                IsolatedCodeProcessorType.Dummy => "Snowflake.SnowConvertDesktop.Dummy",
                _ => throw new ArgumentOutOfRangeException()
            };

            return DynamicPathCalculator.GetAbsolutePathForFile(this.IsolatedCodeProcessorType, executableName, true);
        }

        private string PrepareRemoteProcessArguments()
        {
            // Example: Python with environment "prod", runningFromCli false and pipe "scd" gives
            // "prod False scd", while Dummy gives "False scd"; the default branch is not reached
            // from StartRemoteProcess because the path lookup runs first and throws for other
            // types.
            return IsolatedCodeProcessorType switch
            {
                IsolatedCodeProcessorType.Python => $"{environment} {runningFromCli} {pipeName}",
                IsolatedCodeProcessorType.Dummy => $"{runningFromCli} {pipeName}",
                _ => environment
            };
        }

        /// <summary>
        /// Teardown order: delete the code model directory, close the pipe if connected, then
        /// dispose the process handle and clear the busy flag; true means teardown happened.
        /// </summary>
        public async Task<bool> Disconnect(bool isCancelling = false)
        {
            if (isCurrentlyBeingExecuted && !isCancelling)
            {
                return false;
            }

            DeleteCodeModelIfNecessary();
            if (client.Connection != null && client.Connection.IsConnected)
            {
                await client.DisconnectAsync();
            }

            isolatedProcess?.Dispose();
            isCurrentlyBeingExecuted = false;
            return true;
        }

        private void DeleteCodeModelIfNecessary()
        {
            // Does nothing if Execute has never recorded a path or the directory is already gone.
            if (currentCodeModelPath != null && Directory.Exists(currentCodeModelPath))
            {
                Directory.Delete(currentCodeModelPath, true);
            }
        }

        private async Task<CodeProcessorMessage> SendMessageAndWaitForResponse(
            CodeProcessorMessage request,
            string expectedTag)
        {
            // Completed by the first message with the expected tag or by a stderr event; Try*
            // calls make any later result or exception a no-op.
            var responseSource = new TaskCompletionSource<CodeProcessorMessage>();

            void Handler(object sender, ConnectionMessageEventArgs<CodeProcessorMessage> args)
            {
                // Replies are matched by tag only.
                if (args.Message?.Tag == expectedTag)
                {
                    responseSource.TrySetResult(args.Message);
                }
            }

            void ExceptionHandler(object sender, DataReceivedEventArgs args)
            {
                if (args.Data is null && !isolatedProcess.HasExited)
                {
                    // EOF
                    return;
                }

                // An empty or whitespace stderr line is reported as "EMPTY"; any other line, such
                // as a warning "x" while the child runs, fails the request with a message
                // containing "[x]".
                var errorMessage = string.IsNullOrWhiteSpace(args.Data) ? "EMPTY" : args.Data;
                // After the child has exited, the exit code is included so the failure can be told
                // apart from a runtime error message.
                if (isolatedProcess.HasExited)
                {
                    responseSource.TrySetException(new CodeProcessorException(
                        $"Isolated process has unexpectedly finished. " +
                        $"Exit code: [{isolatedProcess.ExitCode}]. " +
                        $"Error message: [{errorMessage}]."));
                }
                else
                {
                    responseSource.TrySetException(
                        new CodeProcessorException(
                            $"An exception occurs when communicating with code processor server: [{errorMessage}]. "));
                }
            }


            // Both handlers are attached before WriteAsync so that a fast reply or error cannot
            // slip past unobserved.
            client.MessageReceived += Handler;
            isolatedProcess.ErrorDataReceived += ExceptionHandler;

            try
            {
                await client.WriteAsync(request);
                // No timeout is applied; the wait ends only on a matching reply or on stderr
                // output.
                var response = await responseSource.Task;

                return response;
            }
            finally
            {
                // The handlers are detached whether the request completes or faults.
                isolatedProcess.ErrorDataReceived -= ExceptionHandler;
                client.MessageReceived -= Handler;
            }
        }

        /// <summary>
        /// Disconnect(true) forces teardown even during Execute, and the pipe client is disposed
        /// only after the disconnect completes.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (disposed)
            {
                return;
            }

            GC.SuppressFinalize(this);
            await Disconnect(true);
            await client.DisposeAsync();
            disposed = true;
        }

        /// <summary>
        /// Blocks on Result; a failed request surfaces as an AggregateException wrapping the
        /// CodeProcessorException.
        /// </summary>
        public CodeDescriptor GetCodeDescriptor(string inputFolder)
        {
            var message = new CodeProcessorMessage("getCodeDescriptor", inputFolder);
            return JsonSerializer.Deserialize<CodeDescriptor>(
                (JsonElement)SendMessageAndWaitForResponse(message, "getCodeDescriptorResponse").Result.Payload);
        }

        /// <summary>
        /// errorMessage is sent to the child and replaced by the child's value; additional
        /// parameters changed by the child are merged back into the caller's dictionary.
        /// </summary>
        public bool ValidateParameters(ProductExecutionParameters productExecutionParameters, ref string errorMessage)
        {
            var executionParametersWithMessage = new Snowflake.SnowConvertDesktop.Common.Requests.ValidateParametersRequestPayload(
                productExecutionParameters,
                errorMessage
            );

            var message = new CodeProcessorMessage("validateParameters", executionParametersWithMessage);
            var payload = SendMessageAndWaitForResponse(message, "validateParametersResponse").Result.Payload;

            var responsePayload = JsonSerializer.Deserialize<ValidateParametersResponsePayload>((JsonElement)payload);
            errorMessage = responsePayload.ErrorMessage;

            // Keys in the reply overwrite or add, and keys absent from the reply are kept:
            // original {A=1,B=2} with reply {B=3,C=4} becomes {A=1,B=3,C=4}.
            OverwriteAdditionalParameters(
                productExecutionParameters.AdditionalParameters,
                responsePayload.ProductExecutionParameters.AdditionalParameters);

            // Validation in the helper can create a ".miberia" folder under the output path,
            // which is removed here.
            RemoveDotMiberiaDirectoryIfItWasCreated(productExecutionParameters.OutputPath);

            return responsePayload.ValidationResult;
        }

        private static void RemoveDotMiberiaDirectoryIfItWasCreated(string outputPath)
        {
            // Path.Combine throws ArgumentNullException if the output path is null.
            var dotMiberiaDirectoryPath = Path.Combine(outputPath, DotMiberiaDirectoryName);

            if (Directory.Exists(dotMiberiaDirectoryPath))
            {
                Directory.Delete(dotMiberiaDirectoryPath, true);
            }
        }

        private static void OverwriteAdditionalParameters(
            System.Collections.Generic.IDictionary<string, string> originalParameters,
            System.Collections.Generic.Dictionary<string, string> updatedParameters)
        {
            foreach (var (key, value) in updatedParameters)
            {
                originalParameters[key] = value;
            }
        }

        /// <summary>
        /// Blocks until teardown finishes; passing true bypasses the busy check that Execute sets.
        /// </summary>
        public void Cancel() => Disconnect(true).Wait();

        public CodeProcessorExecutionResult Execute(
            WorkerExecutionParameters workerExecutionParameters,
            ICodeModelWriter codeModelWriter,
            ICodeModelReader codeModelReader)
        {
            isCurrentlyBeingExecuted = true;
            // Recorded before sending so that a Disconnect or Cancel during execution can remove
            // the directory the child writes to.
            currentCodeModelPath = codeModelWriter.Path;
            AppendAppVersion(ref workerExecutionParameters);

            var message = new CodeProcessorMessage(
                "execute",
                new ExecuteCodeProcessorRequestPayload(ExecutionId, currentCodeModelPath, workerExecutionParameters));

            try
            {
                // Waiting through Result wraps transport failures in AggregateException, unlike
                // the exception rethrown below.
                var executeCodeProcessorResponsePayload = JsonSerializer
                    .Deserialize<ExecuteCodeProcessorResponsePayload>(
                        (JsonElement)SendMessageAndWaitForResponse(message, "executeResponse").Result.Payload);

                if (!executeCodeProcessorResponsePayload.TryReadResult(out var result, out var exception))
                {
                    // A failure reported by the child is rethrown as its own exception, and the
                    // finally block still clears the busy flag.
                    throw exception;
                }

                // Runs only after a successful result, receiving the path chosen by
                // GetRealOutputPath.
                postProcessor?.Invoke(GetRealOutputPath(workerExecutionParameters));

                return result;
            }
            finally
            {
                isCurrentlyBeingExecuted = false;
            }
        }

        /// <summary>
        /// Overwrites any AppVersion value already present in the dictionary.
        /// </summary>
        private void AppendAppVersion(ref WorkerExecutionParameters executionParameters) =>
            executionParameters.AdditionalParameters["AppVersion"] = versionInfoProvider.GetVersionInfo().AppVersion;

        private static string GetRealOutputPath(WorkerExecutionParameters executionParameters)
        {
            // Example: with AdditionalParameters containing Root="out/root", that value is
            // returned; without a Root key, OutputPath is returned.
            if (executionParameters.AdditionalParameters.TryGetValue("Root", out var root))
            {
                return root;
            }

            return executionParameters.OutputPath;
        }
    }
}
