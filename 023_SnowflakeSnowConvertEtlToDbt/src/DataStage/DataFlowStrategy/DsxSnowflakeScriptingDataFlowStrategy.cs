/*
 * Builds a Snowflake Scripting body by asking IDsxUnsupportedSqlHelper for one placeholder
 * procedure per transformation, in topological order. Before that loop it derives each
 * transformation's distinct input stage names from the DAG edges, and it gives each procedure its
 * own list. All procedures are wrapped into a single compound statement. Unlike the dbt strategy,
 * it accepts any IDsxJobProcessingContext without casting.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DataStage.SnowflakeScripting;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataFlowStrategy;

/// <summary>
/// Generates Snowflake Scripting procedures from a DataStage Job by emitting one UNSUPPORTED
/// placeholder procedure per transformation in execution order.
/// </summary>
[Export(typeof(IDsxDataFlowStrategy))]
[ExportMetadata("OutputTarget", EtlOutputTarget.SnowflakeScripting)]
public class DsxSnowflakeScriptingDataFlowStrategy : IDsxDataFlowStrategy
{
    /// <summary>
    /// One shared emitter instance builds the compound statement.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private readonly IDsxUnsupportedSqlHelper unsupportedSqlHelper;

    [ImportingConstructor]
    public DsxSnowflakeScriptingDataFlowStrategy(IDsxUnsupportedSqlHelper unsupportedSqlHelper)
    {
        this.unsupportedSqlHelper = unsupportedSqlHelper;
    }

    public DsxJobProcessingResult ProcessJob(IDsxJobProcessingContext context)
    {
        // Build a map of target transformation ID → input stage names from DAG edges.
        var inputStageNames = BuildInputStageNames(context.TransformationDag);

        var procedures = new List<ISqlStatement>();

        foreach (var transformation in context.ExecutionOrder.TopologicalOrder)
        {
            // A transformation with no incoming edge, such as a source stage, gets an empty input
            // list.
            var inputs = inputStageNames.GetValueOrDefault(transformation.Id) ?? [];

            procedures.Add(
                unsupportedSqlHelper.Generate(transformation, inputs, context.ReportsBuilder));
        }

        // Runs once, after every placeholder procedure has been generated.
        context.ReportsBuilder.RegisterPendingEntries();

        return DsxJobProcessingResult.FromSnowflakeScript(
            Sql.CompoundStat(procedures.ToArray()));
    }

    /// <summary>
    /// Keys are target transformation Ids, but values are source transformation Names, deduplicated
    /// in first-seen edge order; for example, the edges A→C, B→C, A→C yield C: [A, B].
    /// </summary>
    private static Dictionary<string, List<string>> BuildInputStageNames(
        DagPipeline<Models.Transformation> dag)
    {
        var result = new Dictionary<string, List<string>>();

        foreach (var edge in dag.Edges)
        {
            var targetId = edge.To.Element.Id;

            if (!result.TryGetValue(targetId, out var list))
            {
                list = [];
                result[targetId] = list;
            }

            var sourceName = edge.From.Element.Name;
            // The linear Contains check keeps a repeated edge from listing the same input twice.
            if (!list.Contains(sourceName))
                list.Add(sourceName);
        }

        return result;
    }
}
