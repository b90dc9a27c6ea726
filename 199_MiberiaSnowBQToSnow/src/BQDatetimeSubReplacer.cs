using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Translates BigQuery's <c>DATETIME_SUB(datetime_expr, INTERVAL expr date_part)</c>
    /// to Snowflake.
    ///
    /// The value expression is wrapped in a <c>CAST(... AS TIMESTAMP_NTZ)</c> unless it already is one.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQDatetimeSubReplacer : BQIntervalSubReplacerBase
    {
        protected override object[] GetSelectionKeys() => new[] { "DATETIME_SUB" };

        protected override SqlExpr WrapValueExpr(SqlExpr expr)
        {
            // This applies the same TIMESTAMP_NTZ wrapping as DATETIME_ADD, so subtraction also
            // works on values without a time zone.
            return BQDatetimeCastHelper.WrapAsTimestampNtz(expr);
        }
    }
}
