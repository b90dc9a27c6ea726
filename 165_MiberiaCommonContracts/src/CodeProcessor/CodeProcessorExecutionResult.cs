/*
 * Reports how one code processor worker run ended, holding the worker's name, its execution status
 * and a dictionary of extra result details.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

[Serializable]
public class CodeProcessorExecutionResult
{
    /// <summary>
    /// This constructor takes the name from the worker itself, while the other accepts the name
    /// directly.
    /// </summary>
    public CodeProcessorExecutionResult(ICodeProcessorWorker executedCodeProcessorWorker,
        ExecutionStatus executionStatus, Dictionary<string, string> customResultDetails = null)
    {
        CodeProcessorWorkerName = executedCodeProcessorWorker.Name;
        this.ExecutionStatus = executionStatus;
        // A null details argument becomes a new empty dictionary, so CustomResultDetails is never
        // null after either constructor.
        CustomResultDetails = customResultDetails ?? new Dictionary<string, string>();
    }
    
    public CodeProcessorExecutionResult(string executedCodeProcessorWorkerName,
        ExecutionStatus executionStatus, Dictionary<string, string> customResultDetails = null)
    {
        CodeProcessorWorkerName = executedCodeProcessorWorkerName;
        this.ExecutionStatus = executionStatus;
        CustomResultDetails = customResultDetails ?? new Dictionary<string, string>();
    }
    
    public string CodeProcessorWorkerName { get; }
    public ExecutionStatus ExecutionStatus { get; }
    public Dictionary<string, string> CustomResultDetails { get; }
}
