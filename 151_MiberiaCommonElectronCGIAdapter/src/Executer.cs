/*
 * Bridges a request/response connection to an IController. The constructor registers one handler
 * per named request, such as convert, validateScope, license installation, path validation and
 * dataset generation, and each handler maps its JSON or dynamic argument onto a controller call.
 * Progress and telemetry events raised by the controller travel the other way as sends, and these
 * go through a shared lock. The validateAndGetCodeDescriptor request stores the execution
 * parameters that convert and validateScope later use, so until that request arrives those two
 * pass null. Start only begins listening and should follow construction, by which point every
 * handler is in place.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller;
using Miberia.Common.Utils.Progress;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Contracts.Telemetry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Common.ElectronCGIAdapter
{
    public class Executer : IExecuter
    {

        /// <summary>
        /// JSON property names that the request handlers below read from their parameter objects.
        /// </summary>
        private const string InputKey = "input";
        private const string OutputKey = "output";
        private const string ExecutionModeKey = "executionMode";
        private const string ReportsPathKey = "reportsPath";
        private const string LogsPathKey = "logsPath";
        private const string AdditionalParametersKey = "additionalParameters";
        private const string PropertyNameKey = "propertyName";
        private const string PropertyValueKey = "propertyValue";
        private const string CatalogNameKey = "catalogName";
        private const string CatalogVersionKey = "catalogVersion";
        private const string ConfigurationKey = "configuration";
        /// <summary>
        /// Monitor target for LockAction; event-driven sends from controller threads are serialized
        /// through it.
        /// </summary>
        private readonly object locked;
        private readonly IController controller;
        /// <summary>
        /// Overwritten by each validateAndGetCodeDescriptor request and read by convert and
        /// validateScope.
        /// </summary>
        private ProductExecutionParameters productExecutionParameters;
        private CodeDescriptor codeDescriptor;
        /// <summary>
        /// Handlers are registered on the instance created in the constructor, so a connection
        /// assigned here later still receives sends and Listen but none of those handlers.
        /// </summary>
        public IExecutionConnection ExecutionConnection { get; set; }

        public Executer(IController controller, List<ICgiServer> additionalServers = null)
        {
            ExecutionConnection = new ExecutionConnection();
            locked = new object();
            this.controller = controller;
            // The connection must already exist here, because SubscribeConnection registers every
            // handler on it and sends an initial telemetry message.
            SubscribeConnection();
            // Each additional server gets the same underlying connection wrapped with its own
            // Prefix, so all servers share the one listener; a null list is skipped.
            additionalServers?.ForEach((ICgiServer additionalServer) => additionalServer.SubscribeConnection(new PrefixedExecutionConnection(ExecutionConnection, additionalServer.Prefix)));
            productExecutionParameters = null;
        }

        public void Start()
        {
            ExecutionConnection.Listen();
        }

        private void SubscribeProgress()
        {
            // Removing first makes the add idempotent, since -= on a handler that is not attached
            // has no effect.
            this.controller.ProgressDescriptor.ProgressChanged -= OnProgressChanged;
            this.controller.ProgressDescriptor.ProgressChanged += OnProgressChanged;
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs args)
        {
            // Progress events can fire on controller worker threads, so sends are serialized with
            // the other locked sends.
            LockAction(() =>
            {
                ExecutionConnection.Send("progress", args.Progress);
            });
        }

        private void SubscribeScopeValidationProgress()
        {
            this.controller.ScopeValidationProgressDescriptor.ProgressChanged -= OnScopeValidationProgressChanged;
            this.controller.ScopeValidationProgressDescriptor.ProgressChanged += OnScopeValidationProgressChanged;
        }

        private void OnScopeValidationProgressChanged(object sender, ProgressChangedEventArgs args)
        {
            LockAction(() =>
            {
                ExecutionConnection.Send("scopeValidationProgress", args.Progress);
            });
        }

        private void SubscribeTelemetryTracking()
        {
            // This handler is added without a prior removal, but it runs once per Executer because
            // only the constructor calls it.
            this.controller.TelemetryEventDescriptor.TelemetryTriggered += (object sender, TelemetryTriggeredEventArgs args) =>
            {
                LockAction(() =>
                {
                    ExecutionConnection.Send("triggerTelemetryEvent", args.TelemetryEvent);
                });
            };
        }

        /// <summary>
        /// Runs the action while holding the lock; if the action throws, the exception propagates
        /// and the lock is still released.
        /// </summary>
        private void LockAction(Action action)
        {
            lock (locked)
            {
                action.Invoke();
            }
        }

        private void SubscribeConnection()
        {
            SubscribeTelemetryTracking();
            // Sends the descriptor object itself once, at construction, before any request has
            // been handled.
            ExecutionConnection.Send("triggerTelemetryEvent", controller.TelemetryEventDescriptor);
            ExecutionConnection.On<object, string>("getSessionId", (_) => controller.SessionId.ToString());
            ExecutionConnection.On<object, string>("migratorVersion", (_) => controller.GetCodeProcessorVersion());
            ExecutionConnection.On<object, ControllerExecutionResult>("convert", (_) =>
            {
                // The handler is attached at most once, so repeated conversions send each progress
                // event once.
                SubscribeProgress();
                // Sends the descriptor's current state before Execute starts raising change
                // events.
                LockAction(() => ExecutionConnection.Send("progress", controller.ProgressDescriptor));
                // Runs synchronously inside the request handler and uses the parameters from the
                // last validation request.
                ControllerExecutionResult executionResult = controller.Execute(productExecutionParameters);
                // All returns true on an empty list, so a result with no processor executions also
                // raises criticalError; with two processors where one succeeded, it returns false.
                if (AllTheCodeProcessorsCouldNotFinish(executionResult))
                {
                    ExecutionConnection.Send("criticalError", new ExecutionEvent()
                    {
                        Severity = ExecutionEventSeverity.Critical,
                        ExecutionStep = ExecutionStep.LoadingSymbols
                    });
                }
                // The result is returned to the caller even after a critical error has been sent.
                return executionResult;
            });
            ExecutionConnection.On<JObject, List<JObject>>("validateScope", (JObject _) =>
            {
                // Like convert, the progress handler is attached at most once.
                SubscribeScopeValidationProgress();
                IProgressDescriptor progressDescriptor = controller.ScopeValidationProgressDescriptor;
                LockAction(() => ExecutionConnection.Send("scopeValidationProgress", progressDescriptor));
                List<IScopeValidationResult> resultList = controller.ValidateScope(productExecutionParameters).ToList();
                // Each result's JSON string is parsed into a JObject, so a malformed string throws
                // out of the handler.
                return resultList.Select(result => JObject.Parse(result.GetScopeValidationResultsAsJson())).ToList();
            });
            ExecutionConnection.On<dynamic, bool>("uploadResults", (userEmail) => controller.Upload(userEmail));
            // Casts to the concrete Controller class, so this throws InvalidCastException for any
            // other IController implementation; the same applies to the next handler.
            ExecutionConnection.On<object, string>("getSessionDataDirectory", _ => ((Controller.Controller)controller).SessionDataDirectory);
            ExecutionConnection.On<object, bool>("isSessionDataDirectoryAvailable", _ => ((Controller.Controller)controller).IsSessionDataDirectoryAvailable);
            ExecutionConnection.On<JObject, StatusDto>("validateAndGetCodeDescriptor", (JObject parameters) =>
            {
                // Input, output and executionMode are read without null checks, while reportsPath
                // and logsPath use ?. and become null when absent.
                string inputFolder = parameters[InputKey].Value<string>();
                string outputFolder = parameters[OutputKey].Value<string>();
                // The mode arrives as a string, is parsed to an int and is then cast, so "1"
                // becomes (ExecutionMode)1; non-numeric text throws FormatException.
                ExecutionMode executionMode = (ExecutionMode)Convert.ToInt32(parameters[ExecutionModeKey].Value<string>());
                string reportsPath = parameters[ReportsPathKey]?.Value<string>();
                string logsPath = parameters[LogsPathKey]?.Value<string>();
                // Stored for later convert and validateScope requests, replacing any earlier
                // parameters.
                productExecutionParameters = new ProductExecutionParameters(inputFolder, outputFolder, executionMode, AddAdditionalParameters(parameters), reportsPath, logsPath);
                ControllerValidationResult result = controller.ValidateAndGetCodeDescriptor(productExecutionParameters);
                codeDescriptor = result.codeDescriptor;
                return new StatusDto(result.status);
            });
            // The generic arguments are inferred from the lambda: the input is string and the
            // output is whatever ValidateInputPath returns.
            ExecutionConnection.On("validateInputPath", (string inputFolder) => controller.FileSystemValidator.ValidateInputPath(inputFolder));
            ExecutionConnection.On("validateOutputPath", (JObject parameters) =>
            {
                string inputFolder = parameters[InputKey].Value<string>();
                string outputFolder = parameters[OutputKey].Value<string>();
                return controller.FileSystemValidator.ValidateOutputPath(inputFolder, outputFolder);
            });
            ExecutionConnection.On("validatePathsOnSubmit", (JObject parameters) =>
            {
                string inputFolder = parameters[InputKey].Value<string>();
                string outputFolder = parameters[OutputKey].Value<string>();
                return controller.FileSystemValidator.ValidatePathsOnSubmit(inputFolder, outputFolder);
            });
            ExecutionConnection.On("installLicense", (string licenseKey) => new StatusDto(controller.ActivateOrInstallLicense(licenseKey)));
            ExecutionConnection.On("installFreeLicenseByProperty", (JObject parameters) =>
            {
                string propertyName = parameters[PropertyNameKey].Value<string>();
                string propertyValue = parameters[PropertyValueKey].Value<string>();
                return new StatusDto(controller.ActivateOrInstallFreeLicenseByProperty(propertyName, propertyValue));
            });
            ExecutionConnection.On("getActiveLicense", (object p) => controller.GetActiveLicense());
            ExecutionConnection.On("setFreeLicenseManager", (object p) => controller.UseFreeLicenseManager());
            ExecutionConnection.On<object, bool>("cancelCodeProcessorExecution", _ => controller.CancelCodeProcessorExecution());
            ExecutionConnection.On<dynamic, bool>("createFreeProductLicense", (ownerEmail) => controller.CreateFreeProductLicense(ownerEmail));
            this.ExecutionConnection.On<JObject, string>("GenerateDatasets", (JObject parameters) =>
            {
                var catalogName = parameters[CatalogNameKey].Value<string>();
                // The catalog version is read as a long integer, unlike the string-valued keys.
                var catalogVersion = parameters[CatalogVersionKey].Value<long>();
                var configuration = (JObject)parameters[ConfigurationKey];
                if (controller.TryGenerateDatasets(catalogName, catalogVersion, configuration, out var datasets))
                {
                    return datasets;
                }
                // When generation fails, the handler returns the JSON text of an empty array
                // rather than null.
                return "[]";
            });

            // The dynamic argument must be a JToken at runtime for ToObject to bind; otherwise the
            // call throws a RuntimeBinderException.
            ExecutionConnection.On<dynamic, bool>("createFreeConversionLicense", (requestConversionLicenseDto) => controller.CreateConversionLicense(requestConversionLicenseDto.ToObject<RequestConversionLicenseDto>()));
            ExecutionConnection.On<dynamic, StatusDto>("createFreeConversionLicenseV2", (requestConversionLicenseDto) => new StatusDto(controller.CreateConversionLicenseV2(requestConversionLicenseDto.ToObject<RequestConversionLicenseDto>())));
        }

        /// <summary>
        /// True only when no code processor reached FinalResult.Success, and true for an empty list
        /// as well.
        /// </summary>
        private static bool AllTheCodeProcessorsCouldNotFinish(ControllerExecutionResult executionResult)
        {
            return executionResult
                .CodeProcessorExecutionsResult
                .All((CodeProcessorExecutionResult codeProcessorResult) =>
                    codeProcessorResult.ExecutionStatus.FinalResult != FinalResult.Success
                );
        }

        /// <summary>
        /// Deserializes the additionalParameters object into string pairs and copies them into a
        /// new dictionary; a missing key leaves a null token, so ToObject throws.
        /// </summary>
        private static Dictionary<string, string> AddAdditionalParameters(JObject conversionParams)
        {
            var parameters = new Dictionary<string, string>();
            var additionalParameters = conversionParams[AdditionalParametersKey].ToObject<Dictionary<string, string>>();
            foreach (string key in additionalParameters.Keys)
            {
                parameters[key] = additionalParameters[key];
            }
            return parameters;
        }
    }
}
