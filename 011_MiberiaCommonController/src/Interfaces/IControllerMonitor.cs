/*
 * Telemetry contract for the controller. Most events are tied to a code processor execution ID:
 * request, start, finish with timing and status, license validation, data and activation,
 * parameter validation, code metrics, fingerprint and errors. Upload start and result, and changes
 * of the active code processor, carry no execution ID. The disposable monitor exposes a settable
 * flag for turning telemetry on or off.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Licensing;
namespace Miberia.Common.Controller.Interfaces;

public interface IControllerMonitor : IDisposable
{
    void ReportRequestExecutionEvent(string codeProcessorExecutionId, CodeProcessorDescriptor codeProcessorProductDescriptor);
    void ReportExecutionStartedEvent(string codeProcessorExecutionId, CodeProcessorDescriptor codeProcessorWorkerDescriptor);

    void ReportExecutionFinishedEvent(string codeProcessorExecutionId, CodeProcessorDescriptor codeProcessorWorkerDescriptor, float totalExecutionTime, ExecutionStatus executionStatus);

    void ReportLicenseValidationEvent(string codeProcessorExecutionId, string licenseKey, bool wasSuccessful, string? errorMessage = null);

    void ReportLicenseDataEvent(string codeProcessorExecutionId, ILicenseModel data);

    void ReportLicenseActivationEvent(string codeProcessorExecutionId, string licenseKey, bool wasSuccessful, string? errorMessage = null);
    void ReportLicenseActivationFromPathEvent(string codeProcessorExecutionId, string licensePath, bool wasSuccessful, string? errorMessage = null);
    void ReportParametersValidationEvent(string codeProcessorExecutionId, bool wasSuccessful, string requestedExecutionMode, Dictionary<string, string> additionalParameters, string? errorMessage = null);

    void ReportCodeMetricsEvent(string codeProcessorExecutionId, CodeDescriptor codeDescriptor);

    void ReportErrorEvent(string codeProcessorExecutionId, Exception exception, string? details = null);

    /// <summary>
    /// This overload reports errors that occur outside any code processor execution, so it takes no
    /// execution ID.
    /// </summary>
    void ReportErrorEvent(Exception exception, string? details = null);

    void ReportAssessmentUploadBeginning();
    void ReportAssessmentUploadResults(UploaderResult result, string? error = null);

    void ReportFingerprintEvent(string codeProcessorExecutionId, string fingerprint);
    void ReportChangeActiveCodeProcessor(string codeProcessorName);

    bool IsTelemetryEnabled { get; set; }
}
