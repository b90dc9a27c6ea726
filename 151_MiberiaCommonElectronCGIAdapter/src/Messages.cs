/*
 * Groups constant request-type strings by feature area. Because these are consts, their values are
 * inlined into any assembly that uses them, so a change only takes effect once those assemblies
 * are rebuilt. Some constant names differ from their values, and the casing of values varies
 * between camelCase and PascalCase, so the value as written is what counts.
 */
namespace Miberia.Common.ElectronCGIAdapter;

public static class Messages
{
    public static class Conversion
    {
        public const string Convert = "convert";
        public const string ValidateAndGetCodeDescriptor = "validateAndGetCodeDescriptor";
        public const string Progress = "progress";
        public const string ScopeValidationProgress = "scopeValidationProgress";
        public const string CriticalError = "criticalError";
        public const string UploadResults = "uploadResults";
        public const string CancelCodeProcessorExecution = "cancelCodeProcessorExecution";
        public const string ValidateScope = "validateScope";
    }
    
    public static class Datasets
    {
        /// <summary>
        /// The value is GenerateDatasets, not the constant name Generate.
        /// </summary>
        public const string Generate = "GenerateDatasets";
    }
    
    public static class AppConfiguration
    {
        public const string GetSessionId = "getSessionId";
        public const string MigratorVersion = "migratorVersion";
        public const string AllVersions = "allVersions";
        public const string ChangeActiveCodeProcessor = "changeActiveCodeProcessor";
        public const string ResetActiveCodeProcessor = "resetActiveCodeProcessor";
        public const string ModifyPrivacySettings = "modifyPrivacySettings";
        public const string GetSessionDataDirectory = "getSessionDataDirectory";
        /// <summary>
        /// The constant name starts with GetIs, but the value is isSessionDataDirectoryAvailable.
        /// </summary>
        public const string GetIsSessionDataDirectoryAvailable = "isSessionDataDirectoryAvailable";
    }
    
    public static class Validation
    {
        /// <summary>
        /// Unlike the other validation values, this one is PascalCase and matches the handler
        /// method name GetFolderContent.
        /// </summary>
        public const string GetFolderContent = "GetFolderContent";
        public const string ValidateInputPath = "validateInputPath";
        public const string ValidateOutputPath = "validateOutputPath";
        public const string ValidatePathsOnSubmit = "validatePathsOnSubmit";
    }

    public static class ErrorManagement
    {
        /// <summary>
        /// IsolationExecuter also sends this value as a literal string, so the two must stay
        /// identical.
        /// </summary>
        public const string CrashReport = "CrashReport";
        public const string UnhandledException = "UnhandledException";
    }

    public static class License
    {
        public const string GetActiveLicense = "getActiveLicense";
        public const string InstallLicense = "installLicense";
        public const string InstallLicenseForProduct = "installLicenseForProduct";
        public const string InstallLicenseForProductFromFile = "installLicenseForProductFromFile";
        public const string InstallLicenseFromFile = "installLicenseFromFile";
        public const string InstallFreeLicenseByProperty = "installFreeLicenseByProperty";
        public const string SetFreeLicenseManager = "setFreeLicenseManager";
        public const string CreateFreeProductLicense = "createFreeProductLicense";
        /// <summary>
        /// These two values are PascalCase and match the handler methods GetInstalledLicenses and
        /// GetCustomFeaturesFlags.
        /// </summary>
        public const string GetInstalledLicenses = "GetInstalledLicenses";
        public const string GetCustomFeaturesFlags = "GetCustomFeaturesFlags";
        public const string GetLicenseModelByKey = "getLicenseModelByKey";
        public const string GetLicenseModelByFilePath = "getLicenseModelByFilePath";
        public const string CreateFreeConversionLicense = "createFreeConversionLicense";
        /// <summary>
        /// A separate string from CreateFreeConversionLicense, so the two requests can be handled
        /// independently.
        /// </summary>
        public const string CreateFreeConversionLicenseV2 = "createFreeConversionLicenseV2";
    }

    public static class Telemetry
    {
        public const string TriggerTelemetryEvent = "triggerTelemetryEvent";
    }

    public static class TrialMode
    {
        /// <summary>
        /// The constant is named GetObjectsIds, but its value ends in Id, matching the handler
        /// method TrialModeGetObjectsId.
        /// </summary>
        public const string GetObjectsIds = "TrialModeGetObjectsId";
        public const string GetObject = "TrialModeGetObject";
    }
}
