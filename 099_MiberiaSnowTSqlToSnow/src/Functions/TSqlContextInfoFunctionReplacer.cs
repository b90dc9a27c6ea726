/*
 * Replaces a zero-argument CONTEXT_INFO call with the expression from
 * TSqlContextRenmeVik.BuildRead, outside dynamic SQL and procedural embedding only. IsApplicable
 * gates the rewrite by walking the ancestor chain to confirm the call is a returned select column.
 * NewNode then records a transformation status on the original node before returning the built
 * read.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Reads the loaded <c>V$SESSION_CONTEXT</c> fact for <c>CONTEXT_INFO()</c> only when the
/// function itself is a returned source-select column. Other loaded CONTEXT_INFO appearances
/// are migrated through the embedding-boundary path so assignments, declarations, conditions,
/// and dynamic boundaries cannot consume returned-value state.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlContextInfoFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.TransactSqlCustom;

    protected override object SelectionKey => "CONTEXT_INFO";

    /// <summary>
    /// A call with arguments, or one inside dynamic SQL or a procedural block, is left unchanged
    /// here; the ancestor walk runs last.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context) =>
        node.ArgumentList.Arguments.Count == 0 &&
        !context.IsInsideDynamicSqlBlock &&
        !context.IsEmbeddedInProceduralBlock &&
        IsReturnedColumn(node, context);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Status is set only when ctx.OriginalNode is a function expression; otherwise the read is
        // still returned.
        if (ctx.OriginalNode is SqlFunctionExpr originalContextFunction)
        {
            originalContextFunction.SetMigrationStatus(
                ctx.ItemInstance,
                FunctionMigrationStatus.Transformation);
        }

        return TSqlContextRenmeVik.BuildRead();
    }

    private static bool IsReturnedColumn(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var ancestors = context.GetParents();
        var select = ancestors.FirstOfType<SqlSelect>(context);
        // The call must be the column itself or an alias's direct expression, so CONTEXT_INFO() +
        // x fails this reference check.
        if (select == null || !select.SelectBody.Columns.Any(column =>
            ReferenceEquals(column, node) ||
            (column is SqlExprAliasBase alias && ReferenceEquals(alias.Expr, node))))
        {
            return false;
        }

        // The nearest select must be the whole statement, the whole batch statement or an insert
        // values query expression; any other placement returns false.
        var stat = ancestors.FirstOfType<TSqlStat>(context);
        if (stat != null && ReferenceEquals(stat.Stat, select))
            return true;

        var batchStat = ancestors.FirstOfType<TSqlsStat>(context);
        if (batchStat != null && ReferenceEquals(batchStat.Statement, select))
            return true;

        var valuesSubQuery = ancestors.FirstOfType<SqlInsertValuesSubQuery>(context);
        return valuesSubQuery != null && ReferenceEquals(valuesSubQuery.QueryExpression, select);
    }
}
