/*
 * Maps Druid TIME_CEIL onto a four-argument TIME_SLICE call. DrPeriodReplacerBase supplies the
 * value expression, period count and Snowflake unit, and this class only builds the call and flags
 * it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// <c>TIME_CEIL(ts, 'PT1H')</c> -> <c>TIME_SLICE(ts, 1, 'HOUR', 'END')</c>.
    /// <c>'END'</c> positions the slice at its upper bound, matching <c>CEIL</c> semantics.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrTimeCeilReplacer : DrPeriodReplacerBase
    {
        private const string EndMarker = "END";

        protected override string DruidFunction => "TIME_CEIL";

        protected override SqlExpr BuildResult(
            SqlFunctionExpr node, DrToSnowContext ctx, SqlExpr valueExpr, int periodCount, string snowflakeUnit)
        {
            // Unlike the floor rewrite, a count of 1 gets no DATE_TRUNC shortcut, so PT1H still
            // becomes TIME_SLICE(ts, 1, 'HOUR', 'END').
            var result = DrFunctionCallBuilder.Call(
                "TIME_SLICE",
                Sql.Argument(valueExpr),
                Sql.Argument(Sql.LiteralExpr(periodCount)),
                Sql.Argument(Sql.LiteralExpr(snowflakeUnit)),
                Sql.Argument(Sql.LiteralExpr(EndMarker)));

            // Every rewritten call gets the DrTimeCeil issue, placed to the right.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.DrTimeCeil, CommentPos.Right);
            return result;
        }
    }
}
