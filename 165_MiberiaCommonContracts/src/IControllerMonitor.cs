/*
 * Receives controller events for a code processor execution, with every call tagged by that
 * execution's id string. The events cover the execution request, its start, and its finish with
 * elapsed time and status. They also cover license validation, license data and activation,
 * parameter validation, code metrics and errors. The errorMessage and details parameters default
 * to null, so callers can leave them out. The interface is IDisposable and is declared outside any
 * namespace.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Licensing;

public interface IControllerMonitor : IDisposable
{
    void ReportRequestExecutionEvent(string codeProcessorExecutionId, CodeProcessorDescriptor codeProcessorProductDescriptor);
    void ReportExecutionStartedEvent(string codeProcessorExecutionId, CodeProcessorDescriptor codeProcessorWorkerDescriptor);
    void ReportExecutionFinishedEvent(string codeProcessorExecutionId, CodeProcessorDescriptor codeProcessorWorkerDescriptor, float totalExecutionTime, ExecutionStatus executionStatus);
    void ReportLicenseValidationEvent(string codeProcessorExecutionId, string licenseKey, bool wasSuccessful, string errorMessage = null);
    void ReportLicenseDataEvent(string codeProcessorExecutionId, ILicenseModel data);
    void ReportLicenseActivationEvent(string codeProcessorExecutionId, string licenseKey, bool wasSuccessful, string errorMessage = null);
    void ReportParametersValidationEvent(string codeProcessorExecutionId, bool wasSuccessful, string requestedExecutionMode, Dictionary<string, string> additionalParameters, string errorMessage = null);
    void ReportCodeMetricsEvent(string codeProcessorExecutionId, CodeDescriptor codeDescriptor);
    void ReportErrorEvent(string codeProcessorExecutionId, Exception exception, string details = null);
}
