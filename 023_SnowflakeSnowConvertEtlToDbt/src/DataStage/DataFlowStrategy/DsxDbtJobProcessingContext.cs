/*
 * Holds everything a dbt data-flow strategy needs for one DataStage job: the job, its name,
 * execution order, transformation DAG, report builder, paths, file system, dbt project context,
 * source and logger. Every value is set once in the constructor and exposed through get-only
 * properties.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataFlowStrategy;

/// <summary>
/// Carries the parsed and analyzed Job through each per-format strategy's ProcessJob call.
/// </summary>
public class DsxDbtJobProcessingContext : IDsxJobProcessingContext
{
    /// <summary>
    /// Only the last two arguments are optional; the rest are stored exactly as passed.
    /// </summary>
    public DsxDbtJobProcessingContext(
        DsxJob job,
        string jobName,
        ExecutionOrderResult<Transformation> executionOrder,
        DagPipeline<Transformation> transformationDag,
        IEtlAssessmentBuilderForPipelineContainer reportsBuilder,
        MigrationPathInfo pathInfo,
        IFileSystemService fileSystemService,
        DbtProjectGenerationContext dbtProjectContext,
        AstSource source,
        ILogger logger,
        IReadOnlyList<EtlVariableDefinition>? allDefinitions = null,
        DataStageConsolidatedModelNameRegistry? consolidatedModelNames = null)
    {
        Job = job;
        JobName = jobName;
        ExecutionOrder = executionOrder;
        TransformationDag = transformationDag;
        ReportsBuilder = reportsBuilder;
        PathInfo = pathInfo;
        FileSystemService = fileSystemService;
        DbtProjectContext = dbtProjectContext;
        Source = source;
        Logger = logger;
        // A missing definition list becomes an empty one, so readers can enumerate it without a
        // null check.
        AllDefinitions = allDefinitions ?? [];
        // Stays null when not supplied; the dbt strategy passes it into each generation context
        // unchanged.
        ConsolidatedModelNames = consolidatedModelNames;
    }

    public DsxJob Job { get; }
    public string JobName { get; }
    public ExecutionOrderResult<Transformation> ExecutionOrder { get; }
    public DagPipeline<Transformation> TransformationDag { get; }
    public IEtlAssessmentBuilderForPipelineContainer ReportsBuilder { get; }
    public MigrationPathInfo PathInfo { get; }
    public IFileSystemService FileSystemService { get; }
    public AstSource Source { get; }
    public ILogger Logger { get; }
    public DbtProjectGenerationContext DbtProjectContext { get; }
    public IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; }
    public DataStageConsolidatedModelNameRegistry? ConsolidatedModelNames { get; }
}
