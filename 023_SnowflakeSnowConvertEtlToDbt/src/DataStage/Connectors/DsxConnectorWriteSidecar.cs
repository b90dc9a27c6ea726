using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// Per-DSLink WriteTo statement metadata captured during DSX flow emit and consumed by
/// connector(s) that can express DS-level write semantics safely.
/// </summary>
public sealed class DsxConnectorWriteSidecar
{
    /// <summary>
    /// Each key is null when the WriteTo statement did not supply that part of the target.
    /// </summary>
    public string? TableNameVarKey { get; set; }

    public string? TableNameRawToken { get; set; }

    public string? SchemaVarKey { get; set; }

    public string? DatabaseVarKey { get; set; }

    /// <summary>
    /// Defaults to Table when no other materialization is captured.
    /// </summary>
    public DbtModelMaterialization Materialization { get; set; } = DbtModelMaterialization.Table;
}
