using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt;

public abstract class InfPcOrchestratorTask : OrchestratorTask
{
    private readonly string folderName;
    private readonly string orchestratorName;

    /// <summary>
    /// The name, folder and orchestrator name are all trimmed, so the full and DDL names never
    /// carry leading or trailing whitespace.
    /// </summary>
    protected InfPcOrchestratorTask(string name, string folderName, string orchestratorName = "")
        : base(name.Trim())
    {
        this.folderName = folderName.Trim();
        this.orchestratorName = orchestratorName.Trim();
    }

    public string FolderName => folderName;

    /// <summary>
    /// The workflow / worklet that directly contains this task. Set when the task instance is parsed
    /// so consumers can reconstruct the owner segment of the full name without depending on whether
    /// the instance is declared locally or referenced from another orchestrator.
    /// </summary>
    public string OrchestratorName => orchestratorName;

    /// <summary>
    /// For example, folder "F", workflow "WF" and task "T" give "F.WF.T". When the orchestrator
    /// name is blank, the result is "F.T".
    /// </summary>
    public override string FullName =>
        string.IsNullOrWhiteSpace(orchestratorName)
            ? folderName + "." + Name
            : $"{folderName}.{orchestratorName}.{Name}";

    public override string DdlIdentifierName => InfPcNameUtilities.GetFormattedFullNameForDdl(FullName);
}
