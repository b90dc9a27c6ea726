/*
 * Handles FETCH statements when migrating to Snowflake Scripting by delegating to an injected
 * fetch handler. When the handler's IsRemovedByCursorForLoop check holds, the FETCH becomes an
 * empty query. Otherwise the handler builds the new FETCH, which is wrapped in a statement with a
 * semicolon and then passed to the handler's CommentOutIfIntoIsMissing step.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSFetchStatementReplacer : TSqlStatHandler
{
    private readonly ITSqlToSSFetchStatementHandler FetchHandler;

    [ImportingConstructor]
    public TSqlToSSFetchStatementReplacer(ITSqlToSSFetchStatementHandler fetchHandler)
    {
        FetchHandler = fetchHandler;
    }

    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        => context.ShouldMigrateToSnowScript && node.Stat is TSqlFetchStatement;

    public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
    {
        // The cast relies on IsApplicable having confirmed that the inner statement is a FETCH;
        // the method always returns true with a single statement.
        var source = (TSqlFetchStatement)node.Stat;
        if (FetchHandler.IsRemovedByCursorForLoop(source, ctx))
        {
            result = new SqlStat[] { Sf.EmptyQuery() };
            return true;
        }

        var migratedFetch = TSql.Stat(FetchHandler.BuildFetch(source, ctx), semicolon: true);
        FetchHandler.CommentOutIfIntoIsMissing(migratedFetch, source, ctx);
        result = new[] { migratedFetch };
        return true;
    }
}
