/*
 * Summarizes a controller run: file, unit and error counts, the units label, elapsed time, total
 * bytes, and the results of each code processor run. Every value is stored exactly as passed in.
 */
using Miberia.Common.Contracts.CodeProcessor;

namespace Miberia.Common.Contracts.Controller;

public class ControllerExecutionResult
{
    public ControllerExecutionResult(int files, int units, string unitsType,
        int errors, TimeSpan executionTime, long bytes,
        IEnumerable<CodeProcessorExecutionResult> codeProcessorExecutionsResult)
    {
        Files = files;
        Units = units;
        UnitsType = unitsType;
        Errors = errors;
        ExecutionTime = executionTime;
        Bytes = bytes;
        CodeProcessorExecutionsResult = codeProcessorExecutionsResult;
    }
    public int Files { get; }
    public int Units { get; }
    public string UnitsType { get; }
    public int Errors { get; }
    public TimeSpan ExecutionTime { get; }
    public long Bytes { get; }
    
    public IEnumerable<CodeProcessorExecutionResult> CodeProcessorExecutionsResult { get; }
}
