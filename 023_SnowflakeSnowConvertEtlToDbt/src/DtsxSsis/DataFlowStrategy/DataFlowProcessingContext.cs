using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;

/// <summary>
/// Context object containing all dependencies needed for output strategy processing.
/// This follows the Parameter Object pattern to reduce method parameter counts and improve maintainability.
/// </summary>
public class DataFlowProcessingContext
{
    /// <summary>
    /// Gets the transformation DAG pipeline containing all transformations in the data flow.
    /// </summary>
    public required DagPipeline<Transformation> TransformationDag { get; init; }

    /// <summary>
    /// Gets the execution order result containing topologically sorted transformations.
    /// </summary>
    public required ExecutionOrderResult<Transformation> ExecutionOrder { get; init; }

    /// <summary>
    /// Gets the name of the data flow being processed.
    /// </summary>
    public required string DataFlowName { get; init; }

    public required string ExecutableName { get; init; }

    /// <summary>
    /// Gets the DBT project generation context for artifact naming and structure.
    /// </summary>
    public required DbtProjectGenerationContext DbtProjectContext { get; init; }

    /// <summary>
    /// Gets the assessment reports builder for tracking processing metrics.
    /// </summary>
    public required IEtlAssessmentBuilderForPipelineContainer ReportsBuilder { get; init; }

    /// <summary>
    /// Gets the migration path information for source/target file paths.
    /// </summary>
    public required MigrationPathInfo PathInfo { get; init; }

    /// <summary>
    /// Gets the decorated source object for extracting FileRef/RefId.
    /// This is used for tracking source metadata in generated artifacts.
    /// </summary>
    public required Zenletia.Common.AST.IDecorated DecoratedSource { get; init; }

    /// <summary>
    /// Gets the file system service for all file I/O operations.
    /// </summary>
    public required IFileSystemService FileSystemService { get; init; }

    /// <summary>
    /// Gets the authored package facts required by generic DTSX data flows.
    /// </summary>
    public required SsisProjectionContext ProjectionContext { get; init; }

    public required ILogger Logger { get; init; }

    /// <summary>
    /// Gets the DTSX executable whose parameter bindings back `${Package::X}` variable renders.
    /// </summary>
    public required DtsxExecutable PackageExecutable { get; init; }

    public SsisConsolidatedModelNameRegistry? ConsolidatedModelNames { get; init; }

    /// <summary>Gets the folder the data flow's dbt project is written to (the key of its artifacts).</summary>
    public string? DbtProjectName { get; init; }

    /// <summary>
    /// Gets the enclosing control-flow ForEach File Enumerator container collapsed
    /// into this data flow, if any.
    /// </summary>
    public DtsxControlFlowExecutable? ParentForEachFileContainer { get; init; }

    public SsisFullReplaceIndex? FullReplaceIndex { get; init; }

    /// <summary>
    /// Every transformation in topological order is reported as part of one merged script
    /// statement, so reports show no per-component dbt targets for a folded flow.
    /// </summary>
    public void RegisterSnowflakeScriptTargetElements()
    {
        foreach (var transformation in ExecutionOrder.TopologicalOrder)
        {
            var targetElements = new Dictionary<string, object?>
            {
                // A strategy-level script does not decompose back into the
                // component nodes it absorbed, so each transformation is
                // marked as represented by the merged script statement.
                ["DEFAULT"] = new Dictionary<string, string>
                {
                    ["kind"] = "SNOWFLAKE_SCRIPT_STATEMENT"
                }
            };

            ReportsBuilder.RegisterAdditionalInfo(transformation.Id, "targetElements", targetElements);
        }
    }
}
