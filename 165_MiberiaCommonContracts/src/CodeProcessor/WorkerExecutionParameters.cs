/*
 * Holds a worker's input, output, reports and logs paths, its execution mode, extra named
 * parameters and optional execution metadata, all read-only after construction.
 */
namespace Miberia.Common.Contracts.CodeProcessor;

[Serializable]
public class WorkerExecutionParameters
{
    public WorkerExecutionParameters(
        string inputPath, 
        string outputPath,
        string reportsPath,
        string logsPath,
        ExecutionMode executionMode,
        Dictionary<string, string> additionalParameters = null,
        ExecutionMetadata executionMetadata = null)
    {
        InputPath = inputPath;
        OutputPath = outputPath;
        ReportsPath = reportsPath;
        LogsPath = logsPath ;
        ExecutionMode = executionMode;
        // Omitted extra parameters become an empty dictionary, so lookups need no null check.
        // Omitted execution metadata stays null.
        AdditionalParameters = additionalParameters ?? new Dictionary<string, string>();
        ExecutionMetadata = executionMetadata;
    }

    public string InputPath { get; }
    public string OutputPath { get; }
    public string ReportsPath { get; }
    public string LogsPath  { get; }
    public ExecutionMode ExecutionMode { get; }
    public Dictionary<string, string> AdditionalParameters { get; }
    public ExecutionMetadata ExecutionMetadata { get; }
}
