/*
 * Holds one generated orchestration script, with its file name and source file, to be written
 * under an AgentJobs folder.
 */
namespace Snowflake.SnowConvert.EtlToDbt.AgentJob;

public class AgentJobOrchestrationUnit : ISnowflakeEtlOrchestrationUnit
{
    private const string AgentJobsFolderName = "AgentJobs";

    public AgentJobOrchestrationUnit(string jobName, string sourceFileName, string content)
    {
        // Blank names or content throw. A null source file becomes empty, and jobName X yields
        // X.sql.
        ArgumentException.ThrowIfNullOrWhiteSpace(jobName);
        ArgumentException.ThrowIfNullOrWhiteSpace(content);

        FileName = jobName + ".sql";
        SourceFileName = sourceFileName ?? string.Empty;
        Content = content;
    }

    public string FileName { get; }
    public IEnumerable<string> PathParts => new[] { AgentJobsFolderName };
    public string Content { get; }
    public string SourceFileName { get; }
}
