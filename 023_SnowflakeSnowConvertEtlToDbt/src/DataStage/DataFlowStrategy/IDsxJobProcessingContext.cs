/*
 * Bundles the state one DataStage job needs while it is processed. It holds the parsed job and its
 * name, the transformation DAG with its computed execution order, and the reports builder. It also
 * gives path info, file system access, logging, the parsed source and the extracted variable
 * definitions. One instance is passed to IDsxDataFlowStrategy.ProcessJob, so a strategy reads all
 * of these from one place rather than from separate parameters.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataFlowStrategy;

/// <summary>
/// Encapsulates all shared state and resources needed during DataStage job processing.
/// Follows the same pattern as IEtlIrToDbtContext for SSIS conversion.
/// </summary>
public interface IDsxJobProcessingContext
{
    DsxJob Job { get; }
    ExecutionOrderResult<Transformation> ExecutionOrder { get; }
    DagPipeline<Transformation> TransformationDag { get; }
    IEtlAssessmentBuilderForPipelineContainer ReportsBuilder { get; }
    MigrationPathInfo PathInfo { get; }
    IFileSystemService FileSystemService { get; }
    ILogger Logger { get; }
    string JobName { get; }
    Zenletia.Common.AST.AstSource Source { get; }
    IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; }
}
