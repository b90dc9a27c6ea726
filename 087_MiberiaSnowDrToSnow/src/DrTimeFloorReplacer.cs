using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// <c>TIME_FLOOR(ts, 'PT5M')</c> -> truncation to a 5-minute boundary. Snowflake's
    /// <c>DATE_TRUNC</c> only takes a whole unit, so <c>period &gt; 1</c> needs
    /// <c>TIME_SLICE(ts, n, 'MINUTE')</c>; with a unit of <c>1</c> (e.g. <c>P1D</c>) the buckets
    /// are already aligned and plain <c>DATE_TRUNC</c> is semantically identical.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrTimeFloorReplacer : DrPeriodReplacerBase
    {
        protected override string DruidFunction => "TIME_FLOOR";

        protected override SqlExpr BuildResult(
            SqlFunctionExpr node, DrToSnowContext ctx, SqlExpr valueExpr, int periodCount, string snowflakeUnit)
        {
            // With a count of 1 the buckets already align to whole units, so DATE_TRUNC gives the
            // same result; e.g. P1D becomes DATE_TRUNC('DAY', ts).
            if (periodCount == 1)
            {
                return DrFunctionCallBuilder.Call(
                    "DATE_TRUNC",
                    Sql.Argument(Sql.LiteralExpr(snowflakeUnit)),
                    Sql.Argument(valueExpr));
            }

            // Counts above 1 need TIME_SLICE, e.g. PT5M becomes TIME_SLICE(ts, 5, 'MINUTE'), which
            // floors by default.
            return DrFunctionCallBuilder.Call(
                "TIME_SLICE",
                Sql.Argument(valueExpr),
                Sql.Argument(Sql.LiteralExpr(periodCount)),
                Sql.Argument(Sql.LiteralExpr(snowflakeUnit)));
        }
    }
}
