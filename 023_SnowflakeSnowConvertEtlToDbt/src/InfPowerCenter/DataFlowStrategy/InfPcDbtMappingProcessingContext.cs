using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.DataFlowStrategy;

/// <summary>
/// Processing context for Informatica PowerCenter transformation DAG processing.
/// </summary>
public class InfPcDbtMappingProcessingContext : IInfPcMappingProcessingContext
{
    /// <summary>Name of the repository that owns this mapping. Empty when none is set.</summary>
    public string RepositoryName { get; init; } = string.Empty;
    /// <summary>The InfPcMapping being processed.</summary>
    public required InfPcMapping Mapping { get; init; }

    /// <summary>Topological execution order of all transformations.</summary>
    public required ExecutionOrderResult<Transformation> ExecutionOrder { get; init; }

    /// <summary>The DagPipeline of the mapping's transformations.</summary>
    public required DagPipeline<Transformation> TransformationDag { get; init; }

    /// <summary>DBT project context for generators.</summary>
    public required DbtProjectGenerationContext DbtProjectContext { get; init; }

    /// <summary>Report builder for assessment reporting.</summary>
    public required IEtlAssessmentBuilderForPipelineContainer ReportsBuilder { get; init; }

    /// <summary>Resolved migration table/file paths for this mapping.</summary>
    public required MigrationPathInfo PathInfo { get; init; }

    /// <summary>File system service used by the generators.</summary>
    public required IFileSystemService FileSystemService { get; init; }

    /// <summary>All variable definitions available to the mapping.</summary>
    public required IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; init; }

    /// <summary>Port-level carry-column registry.</summary>
    public IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>>? CarryColumns { get; init; }

    /// <summary>Location override metadata, or null when no override applies.</summary>
    public MappingLocationOverrideMetadata? OverrideMetadata { get; init; }

    /// <summary>Registry of consolidated dbt model names.</summary>
    public InfPcConsolidatedModelNameRegistry? ConsolidatedModelNames { get; init; }

    /// <summary>PowerCenter folder that owns this mapping.</summary>
    public string? FolderName { get; init; }

    /// <summary>Logger instance for logging operations.</summary>
    public required ILogger Logger { get; init; }
}
