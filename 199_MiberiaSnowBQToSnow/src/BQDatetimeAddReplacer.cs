using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Translates BigQuery's <c>DATETIME_ADD(datetime_expr, INTERVAL expr date_part)</c>
    /// to Snowflake.
    ///
    /// The value expression is wrapped in a <c>CAST(... AS TIMESTAMP_NTZ)</c> unless it already is one.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQDatetimeAddReplacer : BQIntervalAddReplacerBase
    {
        protected override object[] GetSelectionKeys() => new[] { "DATETIME_ADD" };

        protected override SqlExpr WrapValueExpr(SqlExpr expr)
        {
            // The value is cast to TIMESTAMP_NTZ so the addition uses datetime semantics, without
            // a time zone.
            return BQDatetimeCastHelper.WrapAsTimestampNtz(expr);
        }
    }
}
