/*
 * Writes an assessment model: a code model writer for each code processor run, errors raised by
 * the controller and by code processors, the final status of each execution, and the license id.
 * Its code model writers and the writer itself are both IDisposable.
 */
using Miberia.Common.Contracts.CodeProcessor;

namespace Miberia.Common.Contracts.AssessmentModel;

public interface IAssessmentModelWriter : IDisposable
{
    string Path { get; }
    ICodeModelWriter CreateModelWriter(CodeProcessorDescriptor descriptor, Guid executionId);
    void AddControllerError(string errorMessage, string exceptionType, string details);
    void AddCodeProcessorError(CodeProcessorDescriptor descriptor, string errorMessage, string exceptionType, string details);
    void FinalizeControllerExecution(ExecutionStatus executionStatus);
    void FinalizeCodeProcessorExecution(CodeProcessorDescriptor descriptor, ExecutionStatus executionStatus);
    void SetLicenseId(string licenseId);
}
