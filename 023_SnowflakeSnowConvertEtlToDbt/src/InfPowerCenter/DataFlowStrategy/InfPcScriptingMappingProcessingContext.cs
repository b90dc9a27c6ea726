using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.DataFlowStrategy;

/// <summary>
/// Processing context for the Informatica PowerCenter Scripting strategy. Mirrors
/// <see cref="InfPcDbtMappingProcessingContext"/> but drops the DBT-only fields
/// (<c>DbtProjectContext</c>, <c>OverrideMetadata</c>, <c>ConsolidatedModelNames</c>).
/// </summary>
public class InfPcScriptingMappingProcessingContext : IInfPcMappingProcessingContext
{
    /// <summary>
    /// Defaults to empty rather than null, so registry lookups keyed on it never receive null.
    /// </summary>
    public string RepositoryName { get; init; } = string.Empty;
    public required InfPcMapping Mapping { get; init; }
    public required ExecutionOrderResult<Transformation> ExecutionOrder { get; init; }
    public required DagPipeline<Transformation> TransformationDag { get; init; }
    public required IEtlAssessmentBuilderForPipelineContainer ReportsBuilder { get; init; }
    public required MigrationPathInfo PathInfo { get; init; }
    public required IFileSystemService FileSystemService { get; init; }
    public required IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; init; }
    /// <summary>
    /// Unlike the DBT context, the folder is required here and may not be null.
    /// </summary>
    public required string FolderName { get; init; }

    /// <summary>Port-level carry-column registry.</summary>
    public IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>>? CarryColumns { get; init; }
    /// <summary>
    /// Carry columns, the union-mapplet plans and router maps may be null when nothing applies; the
    /// remaining members must be set.
    /// </summary>
    public required ILogger Logger { get; init; }
    /// <summary>
    /// Required here only; the DBT context has no definition lookup.
    /// </summary>
    public required IPowrmartLookupService DefinitionLookup { get; init; }

    /// <summary>
    /// Pre-planned UNION mapplet inline blocks keyed by mapplet instance name.
    /// </summary>
    public IReadOnlyDictionary<string, InfPcMappletInlinePlan>? UnionMappletInlineByInstanceName { get; init; }

    /// <summary>
    /// Router transformations keyed by mapplet instance name.
    /// </summary>
    public IReadOnlyDictionary<string, InfPcRouterTransformation>? RouterByMappletInstanceName { get; init; }
}
