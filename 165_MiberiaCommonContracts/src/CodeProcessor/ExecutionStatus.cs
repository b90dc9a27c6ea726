/*
 * Pairs the final result of a run with an optional exception report, which stays null when none is
 * given.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

[Serializable]
public class ExecutionStatus
{
    public ExecutionStatus(FinalResult finalResult, Exception exceptionReport = null)
    {
        FinalResult = finalResult;
        this.exceptionReport = exceptionReport;
    }
    
    public FinalResult FinalResult { get; }
    public Exception exceptionReport { get; }
}
