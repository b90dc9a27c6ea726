/*
 * Preprocessing rule for EXECUTE nodes. When a node carries a dynamic SQL expression, entry
 * records the original execute, stores any static statement text it can read, and opens a dynamic
 * SQL scope on the context. On exit it marks that execute if the context reports
 * DynamicSqlSelectAssignmentSeen, which the select-assignment rule in this document sets.
 * Enclosing scopes are marked for every execute, dynamic or not.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDynamicSqlExecuteScopePreprocess : BaseSearchAstDelegate<SqlExecute, TSqlPreProcessContext>
{
    protected override void EnterNodeLogic(SqlExecute node, TSqlPreProcessContext ctx)
    {
        if (IsDynamicSqlExecute(node))
        {
            TSqlDecorations.PreserveOriginalDynamicSqlExecute(node, ctx.ItemInstance);
            PreserveStaticStatementText(node, ctx);
            ctx.BeginDynamicSqlExecuteScope();
        }

        // Runs for every execute, not just dynamic ones, and passes the current parent chain.
        TSqlParameterizedSpExecuteSqlScope.MarkEnclosingScopes(node, ctx.GetParents(), ctx.ItemInstance);

        base.EnterNodeLogic(node, ctx);
    }

    /// <summary>
    /// Overridden empty, so the base visit does not run for execute nodes and all work happens on
    /// entry and exit.
    /// </summary>
    protected override void Visit(SqlExecute node, TSqlPreProcessContext ctx)
    {
    }

    protected override void ExitNode(SqlExecute node, TSqlPreProcessContext ctx)
    {
        // Repeats the dynamic test used on entry, so only executes that opened a scope can be
        // marked.
        if (IsDynamicSqlExecute(node) && ctx.DynamicSqlSelectAssignmentSeen)
        {
            TSqlDecorations.MarkDynamicSqlSelectVariableAssignment(node, ctx.ItemInstance);
        }

        base.ExitNode(node, ctx);
    }

    private static void PreserveStaticStatementText(SqlExecute execute, TSqlPreProcessContext context)
    {
        // Returns unless the body is a TSqlExecuteSpExecSqlBody with at least one parameter whose
        // first item is a TSqlExecuteProcedureArg; that first value is the statement.
        if (execute.ExecuteBody is not TSqlExecuteSpExecSqlBody { Parameters: { Count: > 0 } } body
            || body.Parameters[0] is not TSqlExecuteProcedureArg { Value: var sqlStatement })
        {
            return;
        }

        // A literal is stored without quotes, so 'SELECT 1' is stored as SELECT 1.
        if (sqlStatement is ISqlLiteral literal)
        {
            TSqlDecorations.SetStaticSpExecuteSqlText(
                execute,
                literal.GetLiteral(LiteralFormat.Unquoted),
                context.ItemInstance);
            return;
        }

        // Non-literal statements go through TryRead with the current file locator; if it fails, no
        // text is stored.
        if (TSqlDynamicSqlBranchSource.TryRead(sqlStatement, context.CurrentFileLocator, out var staticText))
        {
            TSqlDecorations.SetStaticSpExecuteSqlText(execute, staticText, context.ItemInstance);
        }
    }

    /// <summary>
    /// Dynamic means the node implements ISqlDynamicSqlExecution and returns a non-null dynamic SQL
    /// expression.
    /// </summary>
    private static bool IsDynamicSqlExecute(SqlExecute node)
        => node is ISqlDynamicSqlExecution execution
           && execution.GetDynamicSqlExpression() is not null;
}
