/*
 * Records one error raised during a tool run. The Guid ties the error's message, exception type
 * name and details to that run.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Models;

public class ExecutionError
{
    public ExecutionError(Guid toolExecId, string errorMessage, string exceptionType, string details)
    {
        ToolExecutionId = toolExecId;
        ErrorMessage = errorMessage;
        ExceptionType = exceptionType;
        Details = details;
    }

    public Guid ToolExecutionId { get; set; }
    public string ErrorMessage { get; set; }
    public string ExceptionType { get; set; }
    public string Details { get; set; }
}
