using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Terminator task emitted for a DS TerminatorActivity stage.
/// </summary>
public class DsxTerminatorActivityTask : OrchestratorTask
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DsxTerminatorActivityTask"/> class.
    /// </summary>
    /// <param name="name">Task name.</param>
    /// <param name="orchestratorName">Orchestrator name.</param>
    /// <param name="stageName">Original DS stage name.</param>
    /// <param name="finalMessage">Configured final message text.</param>
    public DsxTerminatorActivityTask(
        string name,
        string orchestratorName,
        string stageName,
        string finalMessage)
        : base(name)
    {
        // The stage name is kept separately from the task name, which may differ from the original
        // DS stage name.
        OrchestratorName = orchestratorName;
        StageName = stageName;
        // The final message is stored as given, with no escape decoding applied here.
        FinalMessage = finalMessage;
    }

    public string OrchestratorName { get; }

    public string StageName { get; }

    public string FinalMessage { get; }

    /// <summary>
    /// Constant DS type; FullName and the DDL identifier follow the same orchestrator-prefixed
    /// pattern as the other tasks.
    /// </summary>
    public override string PlatformTaskType => "CTerminatorActivity";

    public override string FullName => OrchestratorName + "." + Name;

    public override string DdlIdentifierName => SsisNameUtilities.GetFormattedSsisIdentifier(FullName);
}
