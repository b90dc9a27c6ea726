/*
 * Turns a three-argument Druid TIME_SHIFT call into DATEADD(unit, amount, timestamp). The base
 * class supplies the value expression, the period count and the target unit name. This class reads
 * the step from the third argument and combines it with the period count into one amount.
 */
using System.ComponentModel.Composition;
using System.Globalization;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    ///     Translates Druid <c>TIME_SHIFT</c> to Snowflake <c>DATEADD('&lt;unit&gt;', &lt;amount&gt;, &lt;ts&gt;)</c>.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrTimeShiftReplacer : DrPeriodReplacerBase
    {
        /// <summary>Druid argument position of the step count.</summary>
        private const int StepPosition = 2;

        protected override string DruidFunction => "TIME_SHIFT";

        protected override int ExpectedArgumentCount => 3;

        protected override SqlExpr BuildResult(SqlFunctionExpr node, DrToSnowContext ctx, SqlExpr valueExpr, int periodCount, string snowflakeUnit)
        {
            SqlExpr? stepExpr = node.ArgumentList.Arguments[StepPosition].GetExpression();
            if (stepExpr is null)
            {
                // Without a step expression, the TIME_SHIFT call is kept as it is.
                return node;
            }

            SqlExpr amountExpr = BuildAmount(node, periodCount, stepExpr);

            return DrFunctionCallBuilder.Call(
                "DATEADD",
                Sql.Argument(Sql.LiteralExpr(snowflakeUnit)),
                Sql.Argument(amountExpr),
                Sql.Argument(valueExpr));
        }

        /// <summary>
        /// Example: a periodCount of 1 returns the step unchanged. With a periodCount of 3, a step
        /// literal of 2 gives the literal 6 and a step of -1 gives -3. A step that does not parse
        /// as an integer, such as a column x, gives 3 * x.
        /// </summary>
        private SqlExpr BuildAmount(SqlFunctionExpr node, int periodCount, SqlExpr stepExpr)
        {
            if (periodCount == 1)
            {
                return stepExpr;
            }

            // Constant-fold a literal step × multi-count product.
            if (!int.TryParse(node.ExtractLiteralArgument(StepPosition), NumberStyles.Integer, CultureInfo.InvariantCulture, out int stepLiteral))
            {
                return Sql.Mult(Sql.LiteralExpr(periodCount), stepExpr);
            }
            return Sql.LiteralExpr(periodCount * stepLiteral);
        }
    }
}
