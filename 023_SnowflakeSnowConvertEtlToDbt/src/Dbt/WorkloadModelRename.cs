namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Tracks a planned model rename after folder flattening.
/// </summary>
public sealed record WorkloadModelRename(
    string PackageName,
    string DataFlowName,
    string OriginalModelName,
    string NewModelName);
