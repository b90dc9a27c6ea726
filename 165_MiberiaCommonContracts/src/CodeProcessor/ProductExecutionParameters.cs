/*
 * Holds the controller's input, output, reports and logs paths, its execution mode and extra named
 * parameters, all read-only after construction.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

/// <summary>
/// This holds all the necessary execution parameters for the controller
/// </summary>
[Serializable]
public class ProductExecutionParameters
{
    public ProductExecutionParameters(
        string inputPath, 
        string outputPath,
        ExecutionMode executionMode,
        Dictionary<string, string> additionalParameters = null,
        string reportsPath = null,
        string logsPath = null)
    {
        InputPath = inputPath;
        OutputPath = outputPath;
        ExecutionMode = executionMode;
        // A null dictionary is replaced with an empty one, so callers can look up keys without a
        // null check. The reports and logs paths stay null when omitted.
        AdditionalParameters = additionalParameters ?? new Dictionary<string, string>();
        ReportsPath = reportsPath;
        LogsPath = logsPath;
    }

    public string InputPath { get; }
    public string OutputPath { get; }
    public string ReportsPath { get; }
    public string LogsPath  { get; }
    
    public ExecutionMode ExecutionMode { get; }
    public Dictionary<string, string> AdditionalParameters { get; }
}
