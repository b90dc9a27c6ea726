/*
 * Runs one session of a code-processing product: it builds the session's dependencies, validates
 * the input and the license, runs the workers that can execute, and records license data, errors
 * and logs in an assessment model for each run. Callers must call ValidateAndGetCodeDescriptor
 * before Execute or ValidateScope, because validation stores the code descriptor and fingerprint
 * and chooses the executable workers. Execute then waits for async initialization and builds a new
 * assessment model manager, error manager and executer. Next it adds the owner, license key and
 * access level to the parameters and runs the workers. Activation by key or by file goes through
 * one shared helper that logs the attempt, reports it to the monitor and writes the license id
 * into the assessment model. Log events from the controller and from worker loggers are passed to
 * the error manager, and Dispose closes the monitor, the log and the assessment model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;

using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Contracts.Fingerprint;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.ErrorHandling;
using Miberia.Common.Controller.Extensions;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Licensing;
using Miberia.Common.Controller.Utilities;
using Miberia.Common.Utils;
using Miberia.Common.Utils.LoggerUtils;
using Miberia.Common.Utils.Progress;
using Miberia.Product.Licensing.LicenseModel;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;
using Miberia.Product.Licensing.Manager;
using Miberia.Product.Licensing.Manager.DTOs;

using Newtonsoft.Json.Linq;

using Snowflake.SnowConvert.Contracts.Telemetry;
using Miberia.Common.TelemetryMonitor.Utils;

namespace Miberia.Common.Controller;

/// <summary>
///   Implementation of <see cref="IController"/>.
/// </summary>
/// <remarks>
///   All the code that directly modify a license, an assessment model or a log file is inside this class.
/// </remarks>
[Serializable]
public class Controller : IController, IDisposable, IAssessmentModelHolder
{
    /// <summary>
    /// Holds the product, the workers, the license settings and the session data. UpdateController
    /// and ChangeActiveCodeProcessor change it in place.
    /// </summary>
    private ControllerSettings settings;
    private readonly LoggerManager loggerManager;
    /// <summary>
    /// Receives the errors forwarded by both log event handlers. Execute rebuilds it on each run so
    /// that it writes into that run's assessment model writer.
    /// </summary>
    private ControllerErrorManager errorHandler;
    /// <summary>
    /// Serializes CodeProcessorErrorHandler, because worker loggers can raise events concurrently.
    /// </summary>
    private readonly object lockObj;
    /// <summary>
    /// Filled by ValidateAndGetCodeDescriptor. Each executer gets the value held at the moment it
    /// is built, so only executers created after validation see the result.
    /// </summary>
    private CodeDescriptor codeDescriptor;
    private IFingerprint fingerprint;
    /// <summary>
    /// Rebuilt by the constructor, by UpdateController and by every Execute. Upload and
    /// TryGenerateDatasets use whichever instance was built last.
    /// </summary>
    private ControllerExecuter controllerExecuter;
    private IProgressDescriptor progressDescriptor;
    /// <summary>
    /// The license last read by SetLicenseKeyInAssessmentModel. ValidateScope and
    /// ActivateOrInstallFreeLicenseByProperty read its GUID.
    /// </summary>
    private ILicenseModel licenseModel;

    /// <summary>
    /// The configured workers that passed CanWorkerBeExecuted. This stays null until a validation
    /// gets past its failure check.
    /// </summary>
    protected ICodeProcessorWorker[] executableCodeProcessorWorkers;
    protected ControllerDependencies dependencies;
    /// <summary>
    /// A random GUID created for each controller instance. It is the id attached to every
    /// controller error and license activation report.
    /// </summary>
    protected readonly string codeProcessorProductId = Guid.NewGuid().ToString();
    protected ControllerValidator controllerValidator;

    /// <summary>
    /// Remains null until a validation succeeds and CalculateProgressDescriptor runs.
    /// </summary>
    public IProgressDescriptor ProgressDescriptor
    {
        get
        {
            return progressDescriptor;
        }
    }

    public IProgressDescriptor ScopeValidationProgressDescriptor { get; private set; }

    public ITelemetryEventDescriptor TelemetryEventDescriptor { get; }

    public IFileSystemValidator FileSystemValidator
    {
        get
        {
            return dependencies.FileSystemValidator;
        }
    }

    public ITrialModeManager TrialModeManager
    {
        get
        {
            return dependencies.TrialModeManager;
        }
    }

    public Guid SessionId
    {
        get
        {
            return settings.SessionId;
        }
    }

    public string SessionDataDirectory
    {
        get
        {
            return settings.PathForSessionData;
        }
    }

    /// <summary>
    /// Writes go straight into the shared settings object, so every holder of that object sees the
    /// change.
    /// </summary>
    public bool IsSessionDataDirectoryAvailable
    {
        get
        {
            return settings.IsPathForSessionDataAvailable;
        }
        set
        {
            settings.IsPathForSessionDataAvailable = value;
        }
    }

    public IAssessmentModelReader AssessmentModelReader
    {
        get
        {
            return dependencies.AssessmentModelManager.AssessmentModelReader;
        }
    }

    public string AssessmentModelPath
    {
        get
        {
            return dependencies.AssessmentModelManager.AssessmentModelOutputPath;
        }
    }

    public bool HasPermissionToReportTelemetryData
    {
        get
        {
            return dependencies.ControllerMonitor.IsTelemetryEnabled;
        }
        set
        {
            dependencies.ControllerMonitor.IsTelemetryEnabled = value;
        }
    }

    public bool HasPermissionToUploadAssessmentData
    {
        get
        {
            return dependencies.Uploader.HasPermissionToUploadAssessmentData;
        }
        set
        {
            dependencies.Uploader.HasPermissionToUploadAssessmentData = value;
        }
    }

    /// <summary>
    /// Order matters here. The logger manager must exist before the dependencies are set up,
    /// because the initializer receives it. The controller logger is hooked to
    /// ControllerErrorHandler before anything logs through it. The validator and executer are built
    /// from the final dependencies. The executer built here gets the null descriptor and
    /// fingerprint, so Execute builds a new one.
    /// </summary>
    public Controller(ControllerSettings settings, ControllerDependencies? dependencies = null, bool enableInitializationTasks = false)
    {
        this.settings = settings;
        loggerManager = new LoggerManager(this.settings, CodeProcessorErrorHandler);
        TelemetryEventDescriptor = new TelemetryEventDescriptor();
        this.dependencies =
            new ControllerDependenciesInitializer(this, this.settings, loggerManager)
                .SetupDependencies(dependencies: dependencies, alwaysUseLicenseManager: false, telemetryEventDescriptor: TelemetryEventDescriptor);

        if (this.dependencies.ControllerLogger != null)
        {
            // Sends every error or exception the controller logger reports to the error manager.
            // The same logger is also given to the product.
            this.dependencies.ControllerLogger.LogEventOcurred += ControllerErrorHandler;
            this.settings.CodeProcessorProduct.Logger = this.dependencies.ControllerLogger;
        }
        lockObj = new object();
        // The writer may be absent at this point, so the null-conditional leaves the error manager
        // without one until Execute supplies a writer.
        errorHandler = new ControllerErrorManager(this.dependencies.ControllerMonitor, this.dependencies.AssessmentModelManager?.AssessmentModelWriter);
        controllerValidator = new ControllerValidator(codeProcessorProductId, this.dependencies, this.settings);
        controllerExecuter = new ControllerExecuter(this.dependencies, this.settings, loggerManager, codeDescriptor, SessionId, errorHandler, fingerprint);

        if (enableInitializationTasks)
        {
            // Starts the async initialization here. Execute blocks on it, so the tasks overlap
            // with whatever the caller does between construction and execution.
            this.dependencies.InitializationManager.StartAsyncInitialization(this.dependencies.InitializationTasks);
        }
    }

    //We have to call this method because we create a new assessment model all the time for each command execution, that way the newly created assessment model won't be async initialized, we need to reinitilize it with the expected license manager object.
    protected void UpdateController(ICodeProcessorProduct newProduct, ICodeProcessorWorker[] newWorkers,
                                    LicenseSettings newLicenseSettings, bool isDemoMode = false, IFileSystemValidator? fileSystemValidator = null)
    {
        // The whole swap runs under the dependencies' lock so that other users of the lock never
        // see half-replaced settings. The old controller logger is disposed first. The new
        // dependency set keeps the monitor, fingerprint manager, trial mode manager and
        // initialization manager, so telemetry and pending initialization results survive the
        // swap. Every other dependency is created again.
        lock (dependencies.LockObject)
        {
            settings.CodeProcessorProduct = newProduct;
            settings.CodeProcessorWorkers = newWorkers;
            settings.LicenseSettings = newLicenseSettings;
            TryToDisposeSingleUseDependencies();
            ControllerDependencies dependenciesForUpdate = new(fileSystemValidator: fileSystemValidator, controllerMonitor: dependencies.ControllerMonitor, fingerprintManager: dependencies.FingerprintManager, trialModeManager: dependencies.TrialModeManager, initializationManager: dependencies.InitializationManager);
            dependencies = new ControllerDependenciesInitializer(this, settings, loggerManager, isDemoMode)
                .SetupDependencies(dependenciesForUpdate, false);
            if (dependencies.ControllerLogger != null)
            {
                // The new logger needs its own subscription, because the handler was attached to
                // the logger that was just disposed.
                dependencies.ControllerLogger.LogEventOcurred += ControllerErrorHandler;
            }
            settings.CodeProcessorProduct.Logger = dependencies.ControllerLogger;
            controllerValidator = new ControllerValidator(codeProcessorProductId, dependencies, settings);
            // errorHandler is not rebuilt here. The kept monitor still serves it until the next
            // Execute replaces it.
            controllerExecuter = new ControllerExecuter(dependencies, settings, loggerManager, codeDescriptor, SessionId, errorHandler, fingerprint);
        }
    }

    public string GetCodeProcessorVersion()
    {
        return settings.CodeProcessorProduct.GetVersion();
    }

    public ControllerExecutionResult Execute(ProductExecutionParameters productExecutionParameters)
    {
        // Blocks until the tasks started in the constructor finish. Their results are then merged
        // into the run's additional parameters before anything reads them.
        dependencies.InitializationManager.WaitForInitializationCompletion();
        dependencies.InitializationManager.ApplyInitializationResults(productExecutionParameters.AdditionalParameters);
        // Each run writes its assessment model with a writer of its own: the executer disposes it when the run ends.
        dependencies.AssessmentModelManager = new AssessmentModelManager(new ExecutionEnvironment(dependencies.ControllerLogger).GetExecutionEnvironmentData(SessionId), this, settings);
        // Rebuilt in this order so that errors from this run go to the new writer, and the new
        // executer receives both that writer and the descriptor from the last validation.
        errorHandler = new ControllerErrorManager(dependencies.ControllerMonitor, dependencies.AssessmentModelManager.AssessmentModelWriter);
        controllerExecuter = new ControllerExecuter(dependencies, settings, loggerManager, codeDescriptor, SessionId, errorHandler, fingerprint);

        // Reads the active license again and stamps its GUID on the new assessment model. A model
        // created just before has no license id yet.
        SetLicenseKeyInAssessmentModel();
        SetOwnerNameAndLicenseInExecutionParameters(productExecutionParameters);
        SetAccessLevel(productExecutionParameters);
        ControllerExecutionResult result = controllerExecuter.Execute(codeProcessorProductId, productExecutionParameters, executableCodeProcessorWorkers, settings.CodeProcessorProduct.IsAssessmentAutomaticallyUploaded);
        // The controller logger is disposed after every run. The overload also copies its file
        // into the run's logs folder.
        TryToDisposeSingleUseDependencies(productExecutionParameters);
        return result;
    }
    public IEnumerable<IScopeValidationResult> ValidateScope(ProductExecutionParameters productExecutionParameters)
    {
        List<IScopeValidationResult> scopeValidationResults = [];
        // Requires a prior validation, which fills the executable worker list. Only workers that
        // ask for scope validation are run, and their results are returned in worker order.
        foreach (ICodeProcessorWorker codeProcessorWorker in executableCodeProcessorWorkers.Where(worker => worker.MustValidateScope))
        {
            // Each worker gets its own parameters. The metadata carries the last read license
            // GUID, or an empty string if no license was read. The start time is local time
            // formatted with the invariant culture so that the text does not depend on the
            // machine's culture.
            WorkerExecutionParameters workerExecutionParameters = ExecutionParametersManager.CreateCodeProcessorWorkerExecutionParameters(codeProcessorWorker: codeProcessorWorker, productExecutionParameters: productExecutionParameters,
                                                                                                                                         executionMode: productExecutionParameters.ExecutionMode,
                                                                                                                                         executionMetadata: new ExecutionMetadata(licenseId: licenseModel?.GUID ?? string.Empty,
                                                                                                                                                                                  sessionId: SessionId.ToString(),
                                                                                                                                                                                  executionStartTimestamp: DateTime.Now.ToString(CultureInfo.InvariantCulture)));
            scopeValidationResults.Add(codeProcessorWorker.ValidateScope(workerExecutionParameters));
        }
        return scopeValidationResults;
    }

    //We are intentionally creating a copy of the log since we need to dispose this resource in order to send it to cloud, and this dispose is part of the Dispose mechanism, all
    //the calls to dispose this resource must be inside this class.
    private void TryToDisposeSingleUseDependencies(ProductExecutionParameters executionParameters)
    {
        // The path is taken before disposal because the copy below needs it after the logger is
        // gone. The file is copied only after disposal has closed it. A copy with the same name in
        // the run's logs folder is overwritten, and any failure is ignored.
        string realControllerLogPath = dependencies.ControllerLogger.LogFilePath;
        TryToDisposeSingleUseDependencies();
        TryAndIgnoreExceptions(() =>
        {
            string controllerLogFileName = new FileInfo(realControllerLogPath).Name;
            File.Copy(realControllerLogPath, Path.Combine(ExecutionParametersManager.GetLogsPathForController(executionParameters), controllerLogFileName), true);
        });
    }

    private void TryToDisposeSingleUseDependencies()
    {
        // Any exception from Dispose is swallowed, so a logger that is already closed does not
        // interrupt the caller.
        TryAndIgnoreExceptions(() => dependencies.ControllerLogger.Dispose());
    }

    private void SetOwnerNameAndLicenseInExecutionParameters(ProductExecutionParameters productExecutionParameters)
    {
        ILicenseModel? activeLicenseModel = dependencies.LicenseManager.ActiveLicenseModel;
        // The keys are added only for an active license with a non-empty GUID. Otherwise any
        // OwnerName or LicenseKey entries already present stay as they were.
        if (activeLicenseModel is not null && !string.IsNullOrEmpty(activeLicenseModel.GUID))
        {
            productExecutionParameters.AdditionalParameters["OwnerName"] = activeLicenseModel.OwnerName;
            productExecutionParameters.AdditionalParameters["LicenseKey"] = activeLicenseModel.GUID;
        }
    }

    private void SetAccessLevel(ProductExecutionParameters productExecutionParameters)
    {
        // GetCustomFeaturesFlags always returns a dictionary with exactly one entry, so First()
        // never runs on an empty collection. Its key is the access level without the prefix, for
        // example "Public Preview" or the default "General Availability".
        string? accessLevel = GetCustomFeaturesFlags().First().Key;

        if (accessLevel != null)
        {
            productExecutionParameters.AdditionalParameters["AccessLevel"] = accessLevel;
        }
    }

    /// <summary>
    /// Before choosing, each installed license is passed to TryInstallAndActivateLicense, and the
    /// result of each call is discarded. When a license is chosen, the single entry maps its access
    /// level to its non-access-level feature flags. With no installed licenses, the entry is the
    /// default level with an empty list.
    /// </summary>
    public Dictionary<string, List<string>> GetCustomFeaturesFlags()
    {
        IReadOnlyList<ILicenseModel> licenses = dependencies.ProfileManager.GetInstalledLicenses();

        foreach (ILicenseModel license in licenses)
        {
            dependencies.LicenseManager.TryInstallAndActivateLicense(license.GUID!, out _, true);
        }

        if (licenses.Count > 0)
        {
            ILicenseModel? licenseWithHighestPriority = GetLicenseWithHighPriority(licenses);

            if (licenseWithHighestPriority != null)
            {
                Dictionary<string, List<string>> customFeaturesFlags = [];
                string accessLevelPrefix = "AL_";
                // Cuts the three-character prefix from the access level. For example, "AL_Private
                // Preview" becomes "Private Preview".
                customFeaturesFlags.Add(GetAccessLevel(licenseWithHighestPriority).Substring(accessLevelPrefix.Length), GetFeaturesFlags(licenseWithHighestPriority));
                return customFeaturesFlags;
            }
        }

        return new Dictionary<string, List<string>> { { DefaultAccessLevel, [] } };
    }

    /// <summary>
    /// Starts from the license with the latest EndDate and the General Availability rank 4. A lower
    /// rank always wins. Among licenses with the same rank as the current best, the one with more
    /// allowed custom features wins. For example, take A with AL_Public Preview and B with no AL_
    /// key, where B ends later. B is the starting license, A's rank 3 beats 4, and B's rank 4 does
    /// not beat 3, so A is returned. Every AL_ key must be a key of AccessLevel, because the
    /// lookups use the indexer.
    /// </summary>
    private ILicenseModel? GetLicenseWithHighPriority(IReadOnlyList<ILicenseModel> licenses)
    {
        string accessLevelWithHighestPriority = DefaultAccessLevelPrefix;
        ILicenseModel licenseWithHighestPriority = licenses.OrderByDescending(lic => lic.EndDate).First();

        foreach (ILicenseModel license in licenses)
        {
            string accessLevel = GetAccessLevel(license);

            // The tie check runs before the rank check and compares against the level held before
            // this license. A license that lowers the rank replaces the current best whatever its
            // feature count.
            if (AccessLevel[accessLevel] == AccessLevel[accessLevelWithHighestPriority] &&
                license.AllowedCustomFeatures.Count > licenseWithHighestPriority.AllowedCustomFeatures.Count)
            {
                licenseWithHighestPriority = license;
            }

            if (AccessLevel[accessLevel] < AccessLevel[accessLevelWithHighestPriority])
            {
                accessLevelWithHighestPriority = accessLevel;
                licenseWithHighestPriority = license;
            }
        }

        return licenseWithHighestPriority;
    }

    /// <summary>
    /// Returns every allowed custom feature that does not start with "AL_", in the license's own
    /// order. Access levels and feature flags share one list, and this prefix separates them.
    /// </summary>
    private List<string> GetFeaturesFlags(ILicenseModel license)
    {
        string accessLevelPrefix = "AL_";
        List<string> featuresFlags = [];

        foreach (string key in license.AllowedCustomFeatures)
        {
            if (!key.StartsWith(accessLevelPrefix))
            {
                featuresFlags.Add(key);
            }
        }

        return featuresFlags;
    }

    /// <summary>
    /// Returns the first allowed feature that starts with "AL_". A license with no such key counts
    /// as General Availability.
    /// </summary>
    private string GetAccessLevel(ILicenseModel license)
    {
        string accessLevelPrefix = "AL_";
        foreach (string key in license.AllowedCustomFeatures)
        {
            if (key.StartsWith(accessLevelPrefix))
            {
                return key;
            }
        }

        return DefaultAccessLevelPrefix;
    }

    /// <summary>
    /// Asks every executable worker to cancel. Any exception turns the result into false, and the
    /// workers after the failing one are then not asked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public bool CancelCodeProcessorExecution()
    {
        try
        {
            foreach (ICodeProcessorWorker executableCodeProcessorWorker in executableCodeProcessorWorkers)
            {
                executableCodeProcessorWorker.Cancel();
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

    public Status ActivateOrInstallLicense(string licenseKey)
    {
        return ActivateOrInstallLicense(licenseKey, dependencies.LicenseManager);
    }

    public Status ActivateOrInstallLicenseFromFile(string licenseFilePath)
    {
        return ActivateOrInstallLicenseFromFile(licenseFilePath, dependencies.LicenseManager);
    }

    /// <summary>
    /// Uses a copy of the license settings with a different product name and a separate license
    /// manager. The controller's own license manager and settings are left unchanged.
    /// </summary>
    public Status ActivateOrInstallLicenseFromFile(string licensePath, string productName)
    {
        LicenseSettings newLicenseSettings = LicenseSettingsCopier.CopyLicenseSettings(settings.LicenseSettings);
        newLicenseSettings.Product = productName;
        ILicenseManager newManager = new LicenseManager(newLicenseSettings, dependencies.CryptographyService);
        return ActivateOrInstallLicenseFromFile(licensePath, newManager);
    }

    private Status ActivateOrInstallLicense(string licenseKey, ILicenseManager licenseManager)
    {
        // Only the last four characters reach the logs, and a key shorter than four logs as empty.
        // For example, "ABCD-1234" is logged as "1234". The monitor still receives the full key
        // through the report callback.
        var lastLicenseKeyChars = licenseKey.Length >= 4 ? licenseKey.Substring(licenseKey.Length - 4) : string.Empty;
        return ActivateOrInstallLicense(licenseKey,
                                        lastLicenseKeyChars,
                                        licenseManager,
                                        $"Starting to install license with key that ends with: {lastLicenseKeyChars}",
                                        "There was an exception trying to install the license with key that ends with: ",
                                        (innerLicenseManager, innerLicenseKey) =>
                                            {
                                                return
                                                    (Successful: innerLicenseManager.TryInstallAndActivateLicense(innerLicenseKey, out IError error, false),
                                                        Error: error);
                                            },
                                        (innerControllerMonitor, innerLicenseKey, successfulAction, message) =>
                                            {
                                                innerControllerMonitor.ReportLicenseActivationEvent(codeProcessorProductId, innerLicenseKey, successfulAction, message);
                                            });
    }

    /// <summary>
    /// Shared path for activation by key and by file. It logs the start and runs the given
    /// activator. On success it writes the active license's GUID into the assessment model, or an
    /// empty string if there is none, and builds a Status with no error. Either way it reports the
    /// outcome through the given callback. Exceptions are logged and returned as a failed Status
    /// without any monitor report. A LicensingException keeps its own error, and any other
    /// exception is wrapped as an unexpected licensing error.
    /// </summary>
    private Status ActivateOrInstallLicense(string licenseData, string loggedLicenseData, ILicenseManager licenseManager, string processStartMessage, string errorMessagePrefix,
                                            Func<ILicenseManager, string, (bool Successful, IError Error)> licenseActivatorFunction,
                                            Action<Interfaces.IControllerMonitor, string, bool, string> reportLicenseActivationEvent)
    {
        try
        {
            dependencies.ControllerLogger.LogInfo(processStartMessage);
            (bool acivationSucessful, IError error) = licenseActivatorFunction(licenseManager, licenseData);
            Status status;
            if (acivationSucessful)
            {
                dependencies.ControllerLogger.LogInfo("License installation result: Success");
                dependencies.AssessmentModelManager?.AssessmentModelWriter?.SetLicenseId(licenseManager.ActiveLicenseModel?.GUID ?? string.Empty);
                status = new Status(null);
            }
            else
            {
                dependencies.ControllerLogger.LogInfo($"License installation result: Failed\nLicense installation message: {error.Message}");
                status = new Status(error);
            }

            reportLicenseActivationEvent(dependencies.ControllerMonitor, licenseData, status.Successful, status.Message!);
            return status;
        }
        catch (LicensingException licensingException)
        {
            dependencies.ControllerLogger.LogError(licensingException.Message, $"{errorMessagePrefix}{loggedLicenseData}");
            return new Status(licensingException.Error);
        }
        catch (Exception exception)
        {
            dependencies.ControllerLogger.LogError(exception.Message, $"{errorMessagePrefix}{loggedLicenseData}");
            return new Status(LicensingErrorFactory.CreateUnexpectedLicensingError(exception));
        }
    }

    private Status ActivateOrInstallLicenseFromFile(string licenseFilePath, ILicenseManager licenseManager)
    {
        return ActivateOrInstallLicense(licenseFilePath,
                                        licenseFilePath,
                                        licenseManager,
                                        $"Starting to install license from file path: {licenseFilePath}",
                                        "There was an exception trying to install the license from file path: ",
                                        (innerLicenseManager, innerLicenseFilePath) =>
                                        {
                                            // The captured licenseManager and the lambda's
                                            // parameter refer to the same object, because the
                                            // helper passes back the manager it was given.
                                            return
                                                (Successful: licenseManager.TryInstallAndActivateLicenseFromFile(innerLicenseFilePath, out IError error),
                                                    Error: error);
                                        },
                                        (innerControllerMonitor, innerLicenseFilePath, successfulAction, message) =>
                                        {
                                            dependencies.ControllerMonitor.ReportLicenseActivationFromPathEvent(codeProcessorProductId, innerLicenseFilePath, successfulAction, message);
                                        });
    }

    public ILicenseModel? GetActiveLicense()
    {
        try
        {
            dependencies.ControllerLogger.LogDebug("Getting license");
            // On failure, the out value is still returned after logging. An exception is logged
            // and yields null, so callers must handle a missing license.
            if (!dependencies.LicenseManager.TryLoadActiveLicense(out ILicenseModel? licenseModel, out IError error))
            {
                dependencies.ControllerLogger.LogDebug("License information" +
                                                       "\n\tStatus: Failed" +
                                                      $"\n\tMessage: {error.Message}");
            }
            else
            {
                dependencies.ControllerLogger.LogDebug("License information" +
                                                       "\n\tStatus: Successful");
            }

            return licenseModel;
        }
        catch (Exception exception)
        {
            dependencies.ControllerLogger.LogError(exception, "There was an exception trying to get an active license");
            return null;
        }
    }

    public ControllerValidationResult ValidateAndGetCodeDescriptor(ProductExecutionParameters productExecutionParameters, string? licenseKey = null)
    {
        try
        {
            // Online validation is chosen only when a non-empty key is supplied, and the flag
            // stays set in the shared license settings afterwards.
            settings.LicenseSettings.IsOnlineValidation = !string.IsNullOrEmpty(licenseKey);
            ControllerValidationResult codeProcessorValidationResult = controllerValidator.ValidateAndGetCodeDescriptor(productExecutionParameters, out CodeDescriptor? codeDescriptor, out IFingerprint? fingerprint, licenseKey);
            // The descriptor and fingerprint are stored even when validation fails. The early
            // return then leaves the executable worker list and progress descriptors as they were
            // before.
            this.codeDescriptor = codeDescriptor;
            this.fingerprint = fingerprint;
            if (!codeProcessorValidationResult.status.Successful)
            {
                return codeProcessorValidationResult;
            }

            //We only want to set the license key right after the validation in online validations.
            if (settings.LicenseSettings.IsOnlineValidation)
            {
                // Online validation may have just activated a license from the given key, so its
                // GUID is written into the assessment model right away.
                SetLicenseKeyInAssessmentModel(dependencies.LicenseManager.ActiveLicenseModel);
            }
            // The executable worker list must be computed first, because the scope validation
            // descriptor is built from it.
            CalculateProgressDescriptor();
            CalculateScopeValidationProgressDescriptor();

            // A run in which only the generic scanner could execute is still reported as a
            // failure, even though validation passed.
            if (!AreThereValidExtensions())
            {
                IError noValidExtensionsError = new InvalidCodeDescriptorError("Extensions not found to execute with this tool");
                codeProcessorValidationResult.status = new Status(noValidExtensionsError);
            }
            return codeProcessorValidationResult;
        }
        catch (Exception exception)
        {
            dependencies.ControllerLogger.LogError(exception, "There was an error while validating and getting the code descriptor");
            throw;
        }
    }

    protected virtual bool AreThereValidExtensions()
    {
        // True when at least one executable worker has a name other than "GenericScanner".
        // Subclasses can override this rule.
        return executableCodeProcessorWorkers.Any(w => w.Name is not "GenericScanner");
    }

    public bool Upload(string userEmail = "")
    {
        // This overload always uploads logs and output together with the assessment data.
        return Upload(true, userEmail);
    }

    public bool Upload(bool uploadLogsAndOutput, string userEmail = "")
    {
        return controllerExecuter.Upload(userEmail: userEmail, uploadLogsAndOutput: uploadLogsAndOutput);
    }

    public bool TryGenerateDatasets(string catalogName, long catalogVersion, JObject configuration, out string datasetsAsJson)
    {
        return controllerExecuter.TryGenerateDatasets(catalogName, catalogVersion, configuration, out datasetsAsJson);
    }

    public bool CreateConversionLicense(RequestConversionLicenseDto requestConversionLicenseDto)
    {
        // Only the success flag is kept. Callers that need the error use
        // CreateConversionLicenseV2.
        return CreateConversionLicenseV2(requestConversionLicenseDto).Successful;
    }

    public Status CreateConversionLicenseV2(RequestConversionLicenseDto requestConversionLicenseDto)
    {
        dependencies.ControllerLogger.LogInfo("Conversion license creation has been requested.");

        if (!dependencies.LicenseManager.CreateConversionLicense(requestConversionLicenseDto, out IError error))
        {
            dependencies.ControllerLogger.LogError(error.Message, $"An error occurred trying to create a conversion license.");
            return new Status(error);
        }

        dependencies.ControllerLogger.LogInfo("Conversion license created successfully.");
        return new Status(null);
    }

    public Status ActivateOrInstallFreeLicenseByProperty(string propertyName, string propertyValue)
    {
        try
        {
            dependencies.ControllerLogger.LogInfo($"Searching license to install by the property: {propertyName}");

            Status result;

            if (dependencies.LicenseManager.TryInstallAndActivateFreeLicenseByProperty(propertyName, propertyValue, out IError error))
            {
                dependencies.ControllerLogger.LogInfo("License installation result: Success");
                // Refreshes the licenseModel field from the newly active license and writes its
                // GUID into the assessment model.
                SetLicenseKeyInAssessmentModel();
                result = new Status(null);
            }
            else
            {
                dependencies.ControllerLogger.LogInfo($"License installation result: Failed\nLicense installation message: {error.Message}");

                result = new Status(error);
            }

            // Reports the GUID held in the licenseModel field. The success path has just refreshed
            // it, and the failure path leaves it as it was.
            dependencies.ControllerMonitor.ReportLicenseActivationEvent(codeProcessorProductId.ToString(), licenseModel?.GUID, result.Successful, result.Message);

            return result;
        }
        catch (LicensingException licensingException)
        {
            dependencies.ControllerLogger.LogError(licensingException.Message, $"There was an exception trying to install the license by the property: {propertyName}");
            return new Status(licensingException.Error);
        }
        catch (Exception exception)
        {
            dependencies.ControllerLogger.LogError(exception.Message, $"There was an exception trying to install the license by the property: {propertyName}");
            return new Status(LicensingErrorFactory.CreateUnexpectedLicensingError(exception));
        }
    }

    /// <summary>
    /// Unlike ActivateOrInstallFreeLicenseByProperty, this method writes nothing to the log, the
    /// monitor or the assessment model. The key comes from the license manager's active license and
    /// can be null even when the method returns true.
    /// </summary>
    public bool TryInstallFreeLicenseAndGetKey(string propertyName, string propertyValue, out string? licenseKey, out IError error)
    {
        if (!dependencies.LicenseManager.TryInstallAndActivateFreeLicenseByProperty(propertyName, propertyValue, out error))
        {
            licenseKey = null;
            return false;
        }

        licenseKey = dependencies.LicenseManager.ActiveLicenseModel?.GUID;
        return true;
    }

    public ILicenseModel UseFreeLicenseManager()
    {
        // Replaces the license manager for every later license call on this controller. The
        // returned active license may be null.
        dependencies.LicenseManager = new FreeLicenseManager(dependencies.ControllerLogger,
                                                             dependencies.CryptographyService,
                                                             dependencies.ProfileManager,
                                                             settings.LicenseSettings);
        return GetActiveLicense();
    }

    public bool CreateFreeProductLicense(string ownerEmail)
    {
        dependencies.ControllerLogger.LogInfo("Free product license creation has been requested.");

        if (!dependencies.LicenseManager.TryCreateFreeProductLicense(ownerEmail, out IError error))
        {
            dependencies.ControllerLogger.LogError(error.Message, $"An error occurred trying to create a free product license.");
            return false;
        }

        dependencies.ControllerLogger.LogInfo("Free product license created successfully.");
        return true;
    }

    /// <summary>
    /// Only the settings change. The new worker list takes effect at the next validation, which
    /// computes the executable workers from settings.CodeProcessorWorkers.
    /// </summary>
    public void ChangeActiveCodeProcessor(ICodeProcessor codeProcessor, LicenseSettings licenseSettings)
    {
        settings.LicenseSettings = licenseSettings;
        settings.CodeProcessorProduct = codeProcessor;
        settings.CodeProcessorWorkers = [codeProcessor];
    }

    private void ControllerErrorHandler(object sender, LogEventOcurredEventArgs args)
    {
        // When an event carries both an exception and a message, only the exception is reported.
        // An event with neither is dropped.
        if (args.Exception != null)
        {
            errorHandler.ReportControllerException(codeProcessorProductId, args.Exception, args.Details);
        }
        else if (args.Message != null)
        {
            errorHandler.ReportControllerError(codeProcessorProductId, args.Message, args.Details);
        }
    }

    private void CodeProcessorErrorHandler(object sender, LogEventOcurredEventArgs args)
    {
        lock (lockObj)
        {
            // The sender must be an ILogger that the logger manager associated with a worker. The
            // execution id and worker descriptor are taken from that association.
            WorkerMetadata workerMetadata = loggerManager.GetMetadataOfWorkerAssociatedToLogger((ILogger)sender);
            if (args.Exception != null)
            {
                errorHandler.ReportCodeProcessorException(workerMetadata.ExecutionId, workerMetadata.CodeProcessorWorker.GetDescriptor(), args.Exception, args.Details);
            }
            else if (args.Message != null)
            {
                errorHandler.ReportCodeProcessorError(workerMetadata.ExecutionId, workerMetadata.CodeProcessorWorker.GetDescriptor(), args.Message, args.Details);
            }
        }
    }

    private void SetLicenseKeyInAssessmentModel()
    {
        // Stores the active license in the field before writing its GUID. A null license leaves
        // the assessment model untouched.
        licenseModel = GetActiveLicense();
        SetLicenseKeyInAssessmentModel(licenseModel);
    }

    private void SetLicenseKeyInAssessmentModel(ILicenseModel licenseModel)
    {
        if (licenseModel is not null)
        {
            dependencies.AssessmentModelManager?.AssessmentModelWriter?.SetLicenseId(licenseModel.GUID);
        }
    }

    private void CalculateProgressDescriptor()
    {
        // The branch checks the configured worker count, not the executable count. For example, 3
        // configured workers with 2 executable give a compound descriptor of those 2, each with
        // weight 1. A single configured worker supplies its own descriptor directly.
        executableCodeProcessorWorkers = settings.CodeProcessorWorkers.Where(worker => CanWorkerBeExecuted(worker)).ToArray();
        if (settings.CodeProcessorWorkers.Length > 1)
        {
            IEnumerable<SubProgressDescriptor> subProgresses = executableCodeProcessorWorkers.Select(x => new SubProgressDescriptor(unitWeight: 1, x.ProgressDescriptor));
            progressDescriptor = new CompoundProgressDescriptor(name: "Overall progress", subProgresses);
        }
        else
        {
            progressDescriptor = settings.CodeProcessorWorkers.First().ProgressDescriptor;
        }
    }

    private void CalculateScopeValidationProgressDescriptor()
    {
        var workersToValidateScope = executableCodeProcessorWorkers.Where(worker => worker.MustValidateScope).ToList();
        switch (workersToValidateScope.Count)
        {
            // With no workers to validate, a descriptor that is already Completed is published, so
            // anyone watching it sees scope validation finished at once.
            case 0:
                SingleProgressDescriptor completedProgressDescriptor = new SingleProgressDescriptor(name: "Overall progress");
                ScopeValidationProgressDescriptor = completedProgressDescriptor;
                completedProgressDescriptor.UpdateState(ProgressStatus.Completed);
                break;
            case 1:
                ScopeValidationProgressDescriptor = workersToValidateScope.First().ScopeValidationProgressDescriptor;
                break;
            default:
                // Each worker's scope validation progress counts equally, with a unit weight of 1.
                ScopeValidationProgressDescriptor = new CompoundProgressDescriptor(name: "Overall progress",
                                                                                   workersToValidateScope.Select(worker => new SubProgressDescriptor(unitWeight: 1,
                                                                                                                                                     worker.ScopeValidationProgressDescriptor)));
                break;
        }
    }

    private bool CanWorkerBeExecuted(ICodeProcessorWorker worker)
    {
        // The validator decides whether the inputs contain any of the worker's supported
        // extensions. A rejected worker is logged with its extensions joined by commas, for
        // example "sql,ddl".
        bool canWorkerBeExecuted = controllerValidator.CanWorkerBeExecuted(worker.SupportedExtensions);
        if (!canWorkerBeExecuted)
        {
            string extensions = string.Join(",", worker.SupportedExtensions);
            dependencies.ControllerLogger.LogWarning($"The code processor worker {worker.Name} cannot run because it didn't find any of the following supported extensions: {extensions}");
        }
        return canWorkerBeExecuted;
    }

    /// <summary>
    /// Ranks access levels. A lower number means a higher priority, so Internal (1) outranks
    /// General Availability (4).
    /// </summary>
    private static readonly Dictionary<string, int> AccessLevel = new()
    {
        {"AL_Internal", 1},
        {"AL_Private Preview", 2},
        {"AL_Public Preview", 3},
        {"AL_General Availability", 4},
    };

    /// <summary>
    /// The level used without a prefix when no installed license is found.
    /// </summary>
    private const string DefaultAccessLevel = "General Availability";

    private const string DefaultAccessLevelPrefix = "AL_General Availability";

    private const string InternalAccessLevel = "AL_Internal";

    private const string PrivatePreviewAccessLevel = "AL_Private Preview";

    private const string PublicPreviewAccessLevel = "AL_Public Preview";

    #region IDisposable Support
    /// <summary>
    /// Each step runs separately, so a failure in one does not stop the others. The monitor and
    /// logger close first. The assessment model is then finalized with a Success status and its
    /// writer disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposing)
        {
            return;
        }
        TryAndIgnoreExceptions(() => dependencies.ControllerMonitor.Dispose());
        TryAndIgnoreExceptions(() => dependencies.ControllerLogger.Dispose());
        TryAndIgnoreExceptions(() => dependencies.AssessmentModelManager.AssessmentModelWriter.FinalizeControllerExecution(new ExecutionStatus(FinalResult.Success)));
        TryAndIgnoreExceptions(() => dependencies.AssessmentModelManager.AssessmentModelWriter.Dispose());
    }

    /// <summary>
    /// Runs the action and reports through the return value whether it completed without throwing.
    /// The Dispose calls above ignore that value.
    /// </summary>
    protected static bool TryAndIgnoreExceptions(Action action)
    {
        try
        {
            action();
            return true;
        }
        catch
        {
            return false;
        }

    }

    public void Dispose()
    {
        Dispose(true);
        // Dispose(true) has already released everything, so the runtime is told that finalization
        // is not needed.
        GC.SuppressFinalize(this);
    }
    #endregion
}
