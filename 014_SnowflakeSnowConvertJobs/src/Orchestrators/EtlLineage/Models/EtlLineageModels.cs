using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage.Models;

/// <summary>
/// Input of an ETL lineage run (tof_dotnet_api.run_etl_lineage): where the ETL registry, the
/// package XML and the DDL are, which lineage to derive and where to write it.
/// </summary>
public sealed class CSnakesEtlLineageInput
{
    [JsonPropertyName("registry_dir")]
    public string? RegistryDir { get; set; }

    [JsonPropertyName("xml_dir")]
    public string? XmlDir { get; set; }

    [JsonPropertyName("ddl_dir")]
    public string? DdlDir { get; set; }

    [JsonPropertyName("etl_type")]
    public string? EtlType { get; set; }

    /// <summary>Derive the lineage from the registry only (cur_lineage.json).</summary>
    [JsonPropertyName("cur_only")]
    public bool CurOnly { get; set; }

    /// <summary>Derive the lineage from the package XML only.</summary>
    [JsonPropertyName("xml_only")]
    public bool XmlOnly { get; set; }

    [JsonPropertyName("output")]
    public string? Output { get; set; }

    [JsonPropertyName("only_workflow")]
    public string? OnlyWorkflow { get; set; }

    [JsonPropertyName("emit_mermaid")]
    public bool EmitMermaid { get; set; }

    [JsonPropertyName("fail_on_gap")]
    public bool FailOnGap { get; set; }
}

/// <summary>
/// Outcome of an ETL lineage run.
/// </summary>
public sealed record EtlLineageRunResult(bool Success, string? OutputPath, string? ErrorMessage);
