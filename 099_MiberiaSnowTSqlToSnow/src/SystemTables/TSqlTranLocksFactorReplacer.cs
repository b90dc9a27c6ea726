/*
 * Replaces a table or query factor that TSqlTranLocksDecorations marks as a tran-locks reroute
 * with the table-valued call TABLE(RESULT_SCAN(LAST_QUERY_ID())). The call keeps the original
 * factor's options and carries an issue decoration; NewNode runs only where IsApplicable matched.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTranLocksFactorReplacer
    : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
{
    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        return TSqlTranLocksDecorations.IsTranLocksReroute(node, ctx.ItemInstance);
    }

    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        // LAST_QUERY_ID gets no argument list, so the call is emitted with empty parentheses.
        var inner = Sql.FunctionExpr(Sql.SingleNameExpr("LAST_QUERY_ID"), default);
        var resultScanArgs = Sql.ArgumentList([Sql.Argument(inner)]);
        var resultScanCall = Sql.FunctionExpr(Sql.SingleNameExpr("RESULT_SCAN"), resultScanArgs);
        var outerArgs = Sql.ArgumentList([Sql.Argument(resultScanCall)]);
        // The cast moves the original factor's options onto the new call.
        var tvf = Sql.TableValuedFunctionCall(Sql.SimpleName("TABLE"), outerArgs, ((SqlTableFactor)node).Options);
        EwiProcessor.AddEwiDecoration(tvf, ctx, IssueName.TransactionIsolationLevelAuto);
        return tvf;
    }
}
