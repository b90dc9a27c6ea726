using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller.Configuration;
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Utilities;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Miberia.Product.Licensing.Manager.DTOs;
using Miberia.Product.Licensing.Manager.Interfaces.Cryptography;
using Miberia.Product.Licensing.Manager.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

namespace Miberia.Common.Controller
{
    /// <summary>
    /// Represents the settings for initializing a controller.
    /// </summary>
    public class ControllerSettings
    {
        /// <summary>
        /// The organization name used in AppData folder path.
        /// </summary>
        private const string CompanyName = "Snowflake Inc";

        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerSettings"/> class with the specified session identifier,
        /// instrumentation key, code processor, license settings, and API URIs.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="instrumentationKey">The instrumentation key.</param>
        /// <param name="codeProcessor">The code processor to be used.</param>
        /// <param name="licenseSettings">The license settings to be used.</param>
        /// <param name="assessmentApiUri">the URI of the assessment API.</param>
        /// <param name="telemetryApiUri">the URI of the telemetry API.</param>
        /// <param name="pipeName">the name of the pipe, this should be the same than the one in the code processor</param>
        /// <param name="logConfiguration">The log configuration to be used.</param>
        /// <param name="hasPermissionToUploadTelemetryData">A value indicating whether permission is granted for telemetry data upload.</param>
        /// <param name="hasPermissionToUploadAssessmentData">A value indicating whether permission is granted for assessment data upload.</param>
        /// <param name="shouldEncryptedFilesBeGeneratedInAssessmentMode">A value indicating whether encrypted files should be generated in assessment mode.</param>
        /// <param name="serializedDemoFingerprints">An enumerable collection of serialized demo fingerprints. If not provided, the default is an empty array.</param>
        /// <param name="useSessionIdAsExecutionId">A value indicating whether the session identifier should be used as the execution identifier directly.</param>
        public ControllerSettings(
            Guid sessionId,
            [NotNull] string instrumentationKey,
            [NotNull] ICodeProcessor codeProcessor,
            [NotNull] LicenseSettings licenseSettings,
            [NotNull] string assessmentApiUri,
            [NotNull] string telemetryApiUri,
            [NotNull] string pipeName,
            [NotNull] IPublicKeySuite keySuite,
            LogConfiguration logConfiguration = null,
            bool hasPermissionToUploadTelemetryData = true,
            bool hasPermissionToUploadAssessmentData = true,
            bool shouldEncryptedFilesBeGeneratedInAssessmentMode = false,
            IEnumerable<byte[]> serializedDemoFingerprints = null,
            bool useSessionIdAsExecutionId = false)
        {
            // Both constructors assign the same members; a property added to one must also be
            // added to the other, or instances built through the other overload will leave it at
            // its default.
            SessionId = sessionId;
            InstrumentationKey = instrumentationKey;
            CodeProcessorProduct = codeProcessor;
            // With a single processor, the product is also the only worker, so the worker list is
            // never empty when this overload is used.
            CodeProcessorWorkers = new[] { codeProcessor };
            LicenseSettings = licenseSettings;
            KeySuite = keySuite;
            PipeName = pipeName;
            AssessmentApiUri = assessmentApiUri;
            TelemetryApiUri = telemetryApiUri;
            // A null log configuration falls back to LogConfiguration.Default, so LogConfiguration
            // is never null after construction.
            LogConfiguration = logConfiguration ?? LogConfiguration.Default;
            // The set starts empty and is filled only through
            // AddNameOfProcessorThatWillUploadOutput; adding the same name twice keeps one entry.
            NamesOfProcessorsThatWillUploadOutput = new HashSet<string>();
            // The session folder is created here, during construction, so building settings
            // touches the file system under the AppData company folder.
            PathForSessionData = GeneratePathForSessionData(sessionId, codeProcessor, out var isPathForSessionDataAvailable);
            IsPathForSessionDataAvailable = isPathForSessionDataAvailable;
            HasPermissionToUploadAssessmentData = hasPermissionToUploadAssessmentData;
            HasPermissionToUploadTelemetryData = hasPermissionToUploadTelemetryData;
            ShouldEncryptedFilesBeGeneratedInAssessmentMode = shouldEncryptedFilesBeGeneratedInAssessmentMode;
            // A null fingerprint list becomes an empty array, so readers can enumerate
            // SerializedDemoFingerprints without a null check.
            SerializedDemoFingerprints = serializedDemoFingerprints ?? Array.Empty<byte[]>();
            UseSessionIdAsExecutionId = useSessionIdAsExecutionId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerSettings"/> class with the specified session identifier,
        /// instrumentation key, code processor product, code processor workers, license settings, and API URIs.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="instrumentationKey">The instrumentation key.</param>
        /// <param name="codeProcessorProduct">The code processor to be used.</param>
        /// <param name="codeProcessorWorkers">Additional code processor workers to execute with the main product.</param>
        /// <param name="licenseSettings">The license settings to be used.</param>
        /// <param name="assessmentApiUri">the URI of the assessment API.</param>
        /// <param name="telemetryApiUri">the URI of the telemetry API.</param>
        /// <param name="pipeName">the name of the pipe, this should be the same than the one in the code processor</param>
        /// <param name="logConfiguration">The log configuration to be used.</param>
        /// <param name="hasPermissionToUploadTelemetryData">A value indicating whether permission is granted for telemetry data upload.</param>
        /// <param name="hasPermissionToUploadAssessmentData">A value indicating whether permission is granted for assessment data upload.</param>
        /// <param name="shouldEncryptedFilesBeGeneratedInAssessmentMode">A value indicating whether encrypted files should be generated in assessment mode.</param>
        /// <param name="serializedDemoFingerprints">An enumerable collection of serialized demo fingerprints. If not provided, the default is an empty array.</param>
        /// <param name="useSessionIdAsExecutionId">A value indicating whether the session identifier should be used as the execution identifier directly.</param>
        public ControllerSettings(
            Guid sessionId,
            [NotNull] string instrumentationKey,
            [NotNull] ICodeProcessorProduct codeProcessorProduct,
            IEnumerable<ICodeProcessorWorker> codeProcessorWorkers,
            [NotNull] LicenseSettings licenseSettings,
            [NotNull] string assessmentApiUri,
            [NotNull] string telemetryApiUri,
            [NotNull] string pipeName,
            [NotNull] IPublicKeySuite keySuite,
            LogConfiguration logConfiguration = null,
            bool hasPermissionToUploadTelemetryData = true,
            bool hasPermissionToUploadAssessmentData = true,
            bool shouldEncryptedFilesBeGeneratedInAssessmentMode = false,
            IEnumerable<byte[]> serializedDemoFingerprints = null,
            bool useSessionIdAsExecutionId = false)
        {
            SessionId = sessionId;
            InstrumentationKey = instrumentationKey;
            CodeProcessorProduct = codeProcessorProduct;
            // ToArray takes a snapshot of the workers, so later changes to the caller's sequence
            // do not reach these settings; a null sequence throws here.
            CodeProcessorWorkers = codeProcessorWorkers.ToArray();
            LicenseSettings = licenseSettings;
            LogConfiguration = logConfiguration ?? LogConfiguration.Default;
            AssessmentApiUri = assessmentApiUri;
            TelemetryApiUri = telemetryApiUri;
            KeySuite = keySuite;
            PipeName = pipeName;
            NamesOfProcessorsThatWillUploadOutput = new HashSet<string>();
            // The session folder is named after the product only; the additional workers do not
            // affect the path.
            PathForSessionData = GeneratePathForSessionData(sessionId, codeProcessorProduct, out var isPathForSessionDataAvailable);
            IsPathForSessionDataAvailable = isPathForSessionDataAvailable;
            HasPermissionToUploadAssessmentData = hasPermissionToUploadAssessmentData;
            HasPermissionToUploadTelemetryData = hasPermissionToUploadTelemetryData;
            ShouldEncryptedFilesBeGeneratedInAssessmentMode = shouldEncryptedFilesBeGeneratedInAssessmentMode;
            SerializedDemoFingerprints = serializedDemoFingerprints ?? Array.Empty<byte[]>();
            UseSessionIdAsExecutionId = useSessionIdAsExecutionId;
        }

        public Guid SessionId { get; }

        public bool UseSessionIdAsExecutionId { get; }

        public string InstrumentationKey { get; }

        public ICodeProcessorProduct CodeProcessorProduct { get; set; }

        public ICodeProcessorWorker[] CodeProcessorWorkers { get; set; }

        public LicenseSettings LicenseSettings { get; set; }

        public IPublicKeySuite KeySuite { get; }

        public string AssessmentApiUri { get; }

        public string TelemetryApiUri { get; }

        public string PipeName { get; }

        public LogConfiguration LogConfiguration { get; }

        public HashSet<string> NamesOfProcessorsThatWillUploadOutput { get; }

        public string PathForSessionData { get; }

        /// <summary>
        /// The setter lets callers mark the folder unusable later, even though the constructor only
        /// clears this flag on an access-denied error.
        /// </summary>
        public bool IsPathForSessionDataAvailable { get; set; }

        public bool HasPermissionToUploadTelemetryData { get; set; }

        public bool HasPermissionToUploadAssessmentData { get; set; }

        public bool ShouldEncryptedFilesBeGeneratedInAssessmentMode { get; set; }

        public IEnumerable<byte[]> SerializedDemoFingerprints { get; }

        public ITelemetryUploader TelemetryUploader { get; set; }

        /// <summary>
        /// Tries to resolve the local storage path of the telemetry database.
        /// </summary>
        /// <remarks>The method attempts to create all required directories.
        /// Returns false when the directory cannot be created due to insufficient permissions.</remarks>
        /// <param name="path">When the method returns <see langword="true"/>, contains the full path to the
        /// local storage file.</param>
        /// <returns><see langword="true"/> if the path was successfully obtained; otherwise, <see
        /// langword="false"/>.</returns>
        public static bool TryGetTelemetryLocalStoragePath([NotNullWhen(true)] out string? path)
        {
            // The out value is set up front so every failing return leaves path null, as
            // NotNullWhen(true) promises.
            path = null;

            try
            {
                // Getting the support folder can also move data out of the legacy folder, so this
                // call may copy and delete files before returning.
                var snowflakeSupportFolder = GetSupportFolderPath();
                // The check is only a shortcut; CreateDirectory does nothing when the folder
                // already exists.
                if (!Directory.Exists(snowflakeSupportFolder))
                {
                    Directory.CreateDirectory(snowflakeSupportFolder);
                }
                path = Path.Combine(snowflakeSupportFolder, "telemetry.sqlite");
                return true;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the Snowflake AppData support folder path for the current platform.
        /// </summary>
        /// <returns>The full path to the support folder</returns>
        public static string GetSupportFolderPath()
        {
            // The migration runs on every call, before the path is built, so older data is already
            // in place when callers read the support folder.
            var appDataPath = OperativeSystemPlatformUtil.GetApplicationDataFolder();
            SnowflakeAppDataCompatibility(appDataPath); // Assist in migrating old data to new headquarters
            return Path.Combine(appDataPath, CompanyName, "Support");
        }

        /// <summary>
        /// Migrates data from the legacy Miberia.Net AppData folder to the new Snowflake Inc folder. 
        /// </summary>
        private static void SnowflakeAppDataCompatibility(string appDataPath)
        {
            try
            {
                // Only the three named subfolders are copied; anything else under the legacy
                // folder is lost when the folder is deleted below.
                var oldFolder = Path.Combine(appDataPath, "Miberia.Net");
                if (Directory.Exists(oldFolder))
                {
                    string[] foldersToMigrate = { "Licenses", "ActiveLicense", "Support" };
                    foreach (var folderName in foldersToMigrate)
                    {
                        if (Directory.Exists(Path.Combine(oldFolder, folderName)))
                        {
                            // The final true argument is passed to CopyFilesRecursively as it
                            // stands; the source folder is only deleted after every copy in this
                            // loop has returned.
                            FileSystemManager.CopyFilesRecursively(
                                new DirectoryInfo(Path.Combine(oldFolder, folderName)),
                                new DirectoryInfo(Path.Combine(appDataPath, CompanyName, folderName)),
                                true
                            );
                        }
                    }

                    // Clean up old data
                    Directory.Delete(oldFolder, true);
                }
            }
            catch
            {
                // No problem if there's an error - there's not data to migrate, or we do have data but now we know where to find it in the new location.
            }
        }

        /// <summary>
        /// Adds the name of a processor that will upload output.
        /// </summary>
        /// <param name="name">The name.</param>
        public void AddNameOfProcessorThatWillUploadOutput(string name)
        {
            NamesOfProcessorsThatWillUploadOutput.Add(name);
        }

        /// <summary>
        /// Builds the path AppData/CompanyName/productName/sessionId; for example, a product named
        /// "X" gets a folder whose last part is the session Guid in its default hyphenated form.
        /// </summary>
        private static string GeneratePathForSessionData(
            Guid sessionId,
            [NotNull] ICodeProcessorProduct codeProcessorProduct,
            out bool isDirectoryAvailable)
        {
            isDirectoryAvailable = true;

            var appDataPath = OperativeSystemPlatformUtil.GetApplicationDataFolder();

            var codeProcessorProductName = codeProcessorProduct.Name;
            var path = Path.Combine(appDataPath, CompanyName, codeProcessorProductName, sessionId.ToString());

            // Only UnauthorizedAccessException is caught; other I/O errors come through to the
            // constructor and stop construction.
            try
            {
                Directory.CreateDirectory(path);
            }
            catch (UnauthorizedAccessException)
            {
                // Flag directory as unavailable
                isDirectoryAvailable = false;
            }
            
            // The path is returned even when the folder could not be created; callers must check
            // isDirectoryAvailable before writing to it.
            return path;
        }
    }
}
