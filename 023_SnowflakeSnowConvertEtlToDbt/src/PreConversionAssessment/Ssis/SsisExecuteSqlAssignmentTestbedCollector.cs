using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
///     Each <c>INSERT</c> row and <c>UPDATE</c> <c>SET</c> column an <c>Execute SQL Task</c>
///     statement directly makes — the write assignments eENG017's table-assignment half rides on.
///     The statement is read from the task, its database scope resolved from the task's connection,
///     and every assignment recorded in the Testbed mining store under the package file.
/// </summary>
[Export("EtlPreConversionAssessment", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public sealed class SsisExecuteSqlAssignmentTestbedCollector
    : EtlPreConversionAssessmentDelegate<DtsxControlFlowExecutable, SsisPreConversionAssessmentContext>
{
    readonly ITestbedMiningStore store;
    readonly SsisExecuteSqlStatementReader statements = new();
    readonly SsisDmlAssignmentReader reader = new();

    [ImportingConstructor]
    public SsisExecuteSqlAssignmentTestbedCollector([Import(AllowDefault = true)] ITestbedMiningStore store)
        => this.store = store;

    protected override void Visit(DtsxControlFlowExecutable node, SsisPreConversionAssessmentContext ctx)
    {
        // Without a mining store or an SQL processor the visit records nothing.
        if (store is null || ctx.SqlProcessor is null)
            return;

        foreach (var sqlTask in node.ObjectData.OfType<DtsxSqlTaskData>())
        {
            var sql = statements.StatementOf(sqlTask, node, ctx);
            // The task's connection picks the database used to qualify the table names; a task
            // with no connection value passes null into that lookup.
            var scope = SsisEmbeddedSqlEnumerator.ResolveImplicitScope(sqlTask.Connection.Value?.Value.AsString(), ctx.ConnectionCatalogs);
            foreach (var record in reader.FromStatement(sql, ctx.EmbeddedSql, ctx.EmbeddedSqlKeyFactory, scope))
                store.GetOrAdd(ctx.ParentFilePath).Assignments.Add(record);
        }
    }
}
