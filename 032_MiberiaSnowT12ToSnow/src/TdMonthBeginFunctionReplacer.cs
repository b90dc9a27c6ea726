using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Exports a component to handle the conversion of the Teradata functions 'TD_MONTH_BEGIN' to Snowflake's 'DATE_TRUNC' function
    /// with 'month' as a first value.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdMonthBeginFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        protected override object SelectionKey => "TD_MONTH_BEGIN";

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // The unit comes first, as DATE_TRUNC expects.
            var monthArgument = Sql.Argument(Sql.LiteralExpr("month"));
            var args =  new List<SqlArgumentBase>() { monthArgument };
            // Only the first argument is kept; any further arguments are dropped.
            args.Add(node.ArgumentList.Arguments.First);

            return node.Copy(Sql.SingleNameExpr("DATE_TRUNC"), Sql.ArgumentList(args), ctx);
        }
    }
}
