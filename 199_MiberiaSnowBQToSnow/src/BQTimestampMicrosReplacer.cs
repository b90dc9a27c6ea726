/*
 * Rewrites a one-argument TIMESTAMP_MICROS into TO_TIMESTAMP_TZ by passing the original argument
 * plus a scale of 6, so the integer is read as microseconds since the epoch. IsApplicable rejects
 * other arities.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Rewrites BigQuery <c>TIMESTAMP_MICROS(x)</c> to Snowflake <c>TO_TIMESTAMP_TZ(x, 6)</c>,
    /// reading the input with a microsecond scale.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQTimestampMicrosReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        /// <summary>
        /// With scale 6 the number is divided by 10^6, so 1500000 becomes 1.5 seconds after the
        /// epoch.
        /// </summary>
        private const int MicrosScale = 6;

        protected override object SelectionKey => "TIMESTAMP_MICROS";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            return node.ArgumentList.Arguments.Count == 1;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // The first argument node is reused unchanged; only the function name and the added
            // scale argument differ from the input call.
            var scaleArg = new List<SqlArgumentBase>
            {
                node.ArgumentList.Arguments.First,
                Sql.Argument(Sql.SignedNumericLiteral(MicrosScale))
            };
            return node.Copy(
                Sql.SingleNameExpr((SqlIdent)"TO_TIMESTAMP_TZ"),
                Sql.ArgumentList(scaleArg), ctx);
        }
    }
}
