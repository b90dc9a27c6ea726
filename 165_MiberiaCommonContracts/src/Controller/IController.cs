using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Utils.Progress;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Contracts.Telemetry;

namespace Miberia.Common.Contracts.Controller
{
    /// <summary>
    /// Top-level controller. It is disposable and also holds the assessment model produced by its
    /// runs.
    /// </summary>
    public interface IController : IDisposable, IAssessmentModelHolder
    {
        IProgressDescriptor ProgressDescriptor { get; }
        IProgressDescriptor ScopeValidationProgressDescriptor { get; }
        ITelemetryEventDescriptor TelemetryEventDescriptor { get; }
        IFileSystemValidator FileSystemValidator { get; }
        Guid SessionId { get; }
        string GetCodeProcessorVersion();
        /// <summary>
        /// Invokes the code processor product methods to validate parameters and code and get the code descriptor.
        /// </summary>
        /// <param name="productExecutionParameters">The execution parameters of the current code processor product.</param>
        /// <param name="licenseKey">The product license key if it's known, otherwise it will use the currently installed license key.</param>
        /// <returns>A struct with the data resulting from the validations.</returns>
        ControllerValidationResult ValidateAndGetCodeDescriptor(ProductExecutionParameters productExecutionParameters, string? licenseKey = null);
        /// <summary>
        /// Runs the product with the given parameters.
        /// </summary>
        ControllerExecutionResult Execute(ProductExecutionParameters productExecutionParameters);
        IEnumerable<IScopeValidationResult> ValidateScope(ProductExecutionParameters productExecutionParameters);
        /// <summary>
        /// Returns whether a cancellation was issued.
        /// </summary>
        bool CancelCodeProcessorExecution();
        Status ActivateOrInstallLicense(string licenseKey);
        Status ActivateOrInstallFreeLicenseByProperty(string propertyName, string propertyValue);
        ILicenseModel GetActiveLicense();
        /// <summary>
        /// userEmail defaults to an empty string rather than null.
        /// </summary>
        bool Upload(string userEmail = "");
        /// <summary>
        /// Return the free license by usage manager. If there is none, the the free license manager create a free license by usage.
        /// </summary>
        ILicenseModel UseFreeLicenseManager();
        bool CreateFreeProductLicense(string ownerEmail);

        /// <summary>
        /// Try pattern: returns false on failure, and datasetsAsJson is assigned either way because
        /// it is an out parameter.
        /// </summary>
        bool TryGenerateDatasets(string catalogName, long catalogVersion, JObject configuration, out string datasetsAsJson);
        /// <summary>
        /// Returns only a bool, while CreateConversionLicenseV2 returns a Status carrying more
        /// detail.
        /// </summary>
        bool CreateConversionLicense(RequestConversionLicenseDto requestConversionLicenseDto);
        // 20.3+
        Status CreateConversionLicenseV2(RequestConversionLicenseDto requestConversionLicenseDto);
    }
}
