/*
 * Fills every null entry of a ControllerDependencies object with a default built from
 * ControllerSettings, keeping any services the caller already supplied. The steps run in
 * dependency order. The logger comes first because most factories take it. The crypto service
 * comes before the profile manager and license manager that use it. Execution environment data is
 * read once for the controller's session and shared by the monitor and the assessment model
 * manager. The license manager is chosen by demo mode, the product's license requirement and a
 * caller flag. Two conversion-status tasks are also prepared for the initialization manager.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.Extensions;
using Miberia.Common.Controller.Initialization;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Licensing;
using Miberia.Common.Controller.Model;
using Miberia.Common.Controller.Services;
using Miberia.Common.Controller.Telemetry;
using Miberia.Common.Controller.TrialMode;
using Miberia.Common.Controller.Utilities;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Product.Licensing.Manager;
using Miberia.Product.Licensing.Manager.Interfaces;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;
using Miberia.Product.Licensing.Manager.Services;
using Snowflake.SnowConvert.Contracts.Telemetry;
using LicenseManager = Miberia.Product.Licensing.Manager.LicenseManager;

namespace Miberia.Common.Controller
{
    public class ControllerDependenciesInitializer
    {
        /// <summary>
        /// Prefixed to each endpoint path, giving for example
        /// "/api/snowflake/GetConversionStatusPySpark".
        /// </summary>
        private const string SnowflakeApiBaseUrl = "/api/snowflake";

        private readonly IController controller;
        private readonly ControllerSettings settings;
        private readonly LoggerManager loggerManager;
        private readonly bool isDemoMode;

        public ControllerDependenciesInitializer(
            IController controller,
            ControllerSettings settings,
            LoggerManager loggerManager,
            bool isDemoMode = false)
        {
            this.controller = controller;
            this.settings = settings;
            this.loggerManager = loggerManager;
            this.isDemoMode = isDemoMode;
        }

        /// <summary>
        /// Works on the object passed in and returns it, or returns a new one when null is passed.
        /// Each ??= builds a default only when that entry is still null.
        /// </summary>
        public ControllerDependencies SetupDependencies(ControllerDependencies dependencies, bool alwaysUseLicenseManager = false, ITelemetryEventDescriptor telemetryEventDescriptor = null)
        {
            dependencies ??= new();

            // Built first because the monitor, license manager, uploader, initialization manager
            // and tasks below all receive this logger.
            dependencies.ControllerLogger ??= loggerManager.CreateAndInitializeLoggerForController();

            dependencies.CryptographyService ??= CryptoService.CreatePublicCryptoService(settings.KeySuite);
            // The profile manager is given the crypto service resolved on the previous line, which
            // may be one the caller supplied.
            dependencies.ProfileManager ??= new ProfileManager(dependencies.CryptographyService, settings.LicenseSettings.IsDev);

            // This runs on every call, even when both the monitor and the assessment model manager
            // were already supplied and the result goes unused.
            var executionDataEnvironment = new ExecutionEnvironment(dependencies.ControllerLogger).GetExecutionEnvironmentData(controller.SessionId);

            dependencies.ControllerMonitor ??= CreateControllerMonitor(executionDataEnvironment, telemetryEventDescriptor, dependencies.ControllerLogger);

            dependencies.AssessmentModelManager ??= CreateAssessmentModelManager(executionDataEnvironment);

            dependencies.FileSystemValidator ??= CreateFileSystemValidator();

            // The selection rules are in CreateLicenseManager; alwaysUseLicenseManager only
            // matters outside demo mode.
            dependencies.LicenseManager ??= CreateLicenseManager(dependencies.ControllerLogger, dependencies.CryptographyService, dependencies.ProfileManager, alwaysUseLicenseManager);

            dependencies.Uploader ??= CreateUploader(dependencies.ControllerLogger);

            dependencies.FingerprintManager ??= new FingerprintManager();

            dependencies.TrialModeManager ??= new TrialModeManager(settings.ShouldEncryptedFilesBeGeneratedInAssessmentMode, settings.PipeName);

            dependencies.InitializationManager ??= new InitializationManager(dependencies.ControllerLogger);
            // One HttpClientWrapper is created here and shared by both conversion-status services.
            dependencies.InitializationTasks ??= CreateInitializationTasks(settings.AssessmentApiUri, new HttpClientWrapper(), dependencies.ControllerLogger);

            return dependencies;
        }

        /// <summary>
        /// Builds two tasks that differ only in the CSV file name and endpoint, one for PySpark and
        /// one for SclSpark. Both share the given HTTP client and logger.
        /// </summary>
        private static ICollection<IInitializationTask> CreateInitializationTasks(string assessmentApiUri, IHttpClient httpClient, ILogger logger)
        {
            var pySparkConversionStatusService = CreateConversionStatusService(assessmentApiUri, httpClient, logger, "ConversionStatusPySpark.csv", SnowflakeApiBaseUrl + "/GetConversionStatusPySpark");
            var sclSparkConversionStatusService = CreateConversionStatusService(assessmentApiUri, httpClient, logger, "ConversionStatusSclSpark.csv", SnowflakeApiBaseUrl + "/GetConversionStatusSclSpark");

            ICollection<IInitializationTask> initializationTasks = new List<IInitializationTask>()
            {
                new ConversionStatusUpdateTask(pySparkConversionStatusService, logger),
                new ConversionStatusUpdateTask(sclSparkConversionStatusService, logger),
            };

            return initializationTasks;
        }

        private static IConversionStatusService CreateConversionStatusService(
            string assessmentApiUri,
            IHttpClient httpClient,
            ILogger logger,
            string fileName,
            string apiEndpoint)
        {
            // Each service gets its own file path provider and CSV service, with only the logger
            // shared.
            var filePathProvider = new FilePathProvider(new FileSystem());
            var csvService = new CsvService(logger);
            return new ConversionStatusService(
                assessmentApiUri,
                httpClient,
                logger,
                filePathProvider,
                csvService,
                fileName,
                apiEndpoint,
                "Example Vendor Inc",
                "Conversion Status"
            );
        }

        private IUploader CreateUploader(ILogger logger)
        {
            // The upload permission from settings is passed along, so the uploader is always
            // created even when uploading is not permitted.
            return new Uploader(settings.AssessmentApiUri, logger, settings.HasPermissionToUploadAssessmentData);
        }

        private Interfaces.IControllerMonitor CreateControllerMonitor(ExecutionDataEnvironment executionDataEnvironment,
            ITelemetryEventDescriptor telemetryEventDescriptor,
            ILogger controllerLogger)
        {
            // Telemetry is enabled or disabled by the settings' upload permission, not by whether
            // a monitor is created; a monitor is always built.
            return new ControllerMonitor(
                instrumentationKey: settings.InstrumentationKey,
                telemetryApiUrl: settings.TelemetryApiUri,
                environmentData: executionDataEnvironment,
                settings.CodeProcessorProduct.GetDescriptor(),
                isTelemetryEnabled: settings.HasPermissionToUploadTelemetryData,
                logger: controllerLogger,
                telemetryEventDescriptor: telemetryEventDescriptor,
                telemetryUploader: settings.TelemetryUploader);
        }

        /// <summary>
        /// Demo mode takes precedence over everything else. Otherwise a real LicenseManager is used
        /// if the product requires a license or the caller forces it. For example, demo off,
        /// RequiresLicense false and alwaysUseLicenseManager true gives LicenseManager, and both
        /// false gives NullLicenseManager.
        /// </summary>
        private ILicenseManager CreateLicenseManager(ILogger logger,
            IPublicCryptoService cryptoService, IProfileManager profileManager,
            bool alwaysUseLicenseManager = false)
        {
            if (isDemoMode)
            {
                return new DemoLicenseManager(logger, cryptoService, profileManager, settings.LicenseSettings, settings.SerializedDemoFingerprints);

            }

            if (settings.CodeProcessorProduct.RequiresLicense || alwaysUseLicenseManager)
            {
                // This branch passes only the license settings and crypto service, not the logger
                // or profile manager.
                return new LicenseManager(settings.LicenseSettings, cryptoService);
            }

            return new NullLicenseManager(logger, cryptoService, profileManager, settings.LicenseSettings);
        }

        /// <summary>
        /// Builds the product's accepted extensions by concatenating every worker's list in order.
        /// </summary>
        private FileSystemValidator CreateFileSystemValidator()
        {
            var supportedExtensions = new List<string>();
            foreach (var codeProcessorWorker in settings.CodeProcessorWorkers)
            {
                // AddRange keeps duplicates: two workers that both list ".sql" put ".sql" in the
                // list twice.
                supportedExtensions.AddRange(codeProcessorWorker.SupportedExtensions);
            }

            var product = new ProductSettings()
            {
                Name = settings.CodeProcessorProduct.Name,
                SupportedExtensions = supportedExtensions
            };

            return new FileSystemValidator(product, null);
        }

        private AssessmentModelManager CreateAssessmentModelManager(ExecutionDataEnvironment executionDataEnvironment)
        {
            return new AssessmentModelManager(executionDataEnvironment, controller, settings);
        }
    }
}
