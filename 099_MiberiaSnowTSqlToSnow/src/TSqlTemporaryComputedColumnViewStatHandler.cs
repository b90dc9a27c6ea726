/*
 * Statement-level handler that, for a candidate temporary table with computed columns, replaces
 * the statement with itself followed by the view registered in the context. The table comes either
 * directly from the statement or from an IF OBJECT_ID guard that will be unwrapped.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Emits the view that holds the computed columns of a converted <c>CREATE TABLE #t (…)</c> right
/// after the statement that creates the table.
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlTemporaryComputedColumnViewStatHandler : TSqlStatHandler
{
    public override bool AutoPreserveComment { get; set; }

    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        if (TSqlTemporaryComputedColumnView.GetCreatedTable(node.Stat, context) is not { } createTable
            || !TSqlTemporaryComputedColumnView.IsCandidate(createTable, context))
        {
            return false;
        }

        // A bare CREATE TABLE that is the body of such a guard is skipped, since its IF statement
        // also passes the check above and is handled instead.
        return node.Stat is not SqlCreateTable
            || !TSqlTemporaryComputedColumnView.IsUnwrappedGuardBody(createTable, context);
    }

    protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
    {
        // When no view was registered, the node is returned unchanged.
        if (!TSqlTemporaryComputedColumnView.TryTake(node.Stat, ctx, out var view) || view is null)
        {
            return new SqlStat[] { node };
        }

        ISqlStatement statement = node.Stat;
        if (statement is TSqlStat inner)
        {
            statement = inner.Stat;
        }

        // A missing semicolon is forced on so the view can follow. Otherwise null is passed to
        // Copy.
        bool? addSemicolon = null;
        if (!node.Semicolon.HasValue)
        {
            addSemicolon = true;
        }

        return new SqlStat[]
        {
            node.Copy(statement, addSemicolon, ctx),
            TSql.Stat(view, true)
        };
    }
}
