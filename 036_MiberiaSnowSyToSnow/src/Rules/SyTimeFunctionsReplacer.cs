/*
 * Wraps the single argument of time-unit functions in an explicit cast to a timestamp, so HOUR(x)
 * receives x cast explicitly to a timestamp type.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyTimeFunctionsReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, SyToSnowContext>
    {
        protected override bool IsApplicable(SqlFunctionExpr node, SyToSnowContext context)
            => node.ArgumentList.Arguments.Count == 1;

        /// <summary>
        /// The eight unit names, SECOND through WEEK, are the selection keys this rule returns.
        /// </summary>
        protected override object[] GetSelectionKeys() => ["SECOND", "MINUTE", "HOUR", "DAY", "MONTH", "YEAR", "QUARTER", "WEEK"];

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, SyToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments.ToBuilder();
            args[0] = Sql.Argument(
                Sql.ExplicitCast(
                    args[0],
                    Sql.DateTimeType(
                        Sql.Timestamp())));
            return node.Copy(
                argumentList: Sql.ArgumentList(args.Build()),
                trackerTokenSource: ctx);
        }
    }
}
