/*
 * Holds the result of an ETL-to-dbt conversion: dbt project contents keyed by data flow,
 * orchestration units, variables and package references, with optional extras that are null unless
 * a caller supplies them.
 */
using System.Collections.Generic;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Ingestion;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;

public record EtlConversionResult(
    IDictionary<string, EtlDbtProjectContents> DbtArtifactsByDataFlow,
    IEnumerable<ISnowflakeEtlOrchestrationUnit> OrchestrationUnits,
    IEnumerable<EtlVariableDefinition> Variables,
    ISet<string> PackageReferences,
    UdfManager? UdfManager = null,
    IEnumerable<string>? FileFormatScripts = null,
    IEnumerable<ISnowflakeEtlOrchestrationUnit>? SharedOrchestrationUnits = null,
    IDictionary<string, IEnumerable<EtlVariableDefinition>>? VariablesByDataFlow = null,
    EtlTechnology? Technology = null,
    IDictionary<string, MappingLocationOverrideMetadata>? OverrideMetadataByDataFlow = null,
    string? DbtProjectName = null
)
{
    /// <summary>
    /// Replaces the positional parameter of the same name, so a null argument becomes an empty
    /// sequence and readers never see null here.
    /// </summary>
    public IEnumerable<string> FileFormatScripts { get; } = FileFormatScripts ?? [];
    /// <summary>
    /// Init-only with an empty default, so a record built without an initializer still yields an
    /// empty sequence.
    /// </summary>
    internal IEnumerable<IngestionSource> IngestionSources { get; init; } = [];
    public string? DbtProjectGroupSource { get; init; }
    public string? DbtProjectParentFolder { get; init; }
    internal IEnumerable<RelationalObject> RelationalObjects { get; init; } = [];
}
