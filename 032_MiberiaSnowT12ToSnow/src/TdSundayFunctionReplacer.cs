/*
 * Rewrites a TD_SUNDAY(x) call, selected by its key, into PREVIOUS_DAY(x, 'Sunday').
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSundayFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        protected override object SelectionKey => TdSundaySelectionKey;
        private const string PreviousDayConst = "PREVIOUS_DAY";
        private const string SundayConst = "Sunday";
        private const string TdSundaySelectionKey = "TD_SUNDAY";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Only the first original argument is kept; any later arguments are dropped.
            var argumentList = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                node.ArgumentList.Arguments.First, // Pass first as is
                Sql.Argument(Sql.LiteralExpr(SundayConst)) // Pass literal weekday value
            });
            
            return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent) PreviousDayConst), argumentList);
        }
    }
}
