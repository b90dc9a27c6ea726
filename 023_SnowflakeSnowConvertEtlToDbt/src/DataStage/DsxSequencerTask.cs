using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Synthetic orchestrator task emitted for a DataStage Sequencer.
/// </summary>
public class DsxSequencerTask : OrchestratorTask
{
    private readonly string orchestratorName;

    public DsxSequencerTask(
        string name,
        string orchestratorName,
        string platformTaskType,
        bool waitsOnWarning)
        : base(name)
    {
        // The platform task type comes from the caller, so one class covers every sequencer
        // variant.
        this.orchestratorName = orchestratorName;
        PlatformTaskType = platformTaskType;
        // WaitsOnWarning is fixed at construction and never recomputed from the links.
        WaitsOnWarning = waitsOnWarning;
    }

    /// <summary>
    /// Whether the sequencer fires on warnings from its incoming links.
    /// </summary>
    public bool WaitsOnWarning { get; }

    public override string PlatformTaskType { get; }

    public override string FullName => orchestratorName + "." + Name;

    public override string DdlIdentifierName => SsisNameUtilities.GetFormattedSsisIdentifier(FullName);
}
