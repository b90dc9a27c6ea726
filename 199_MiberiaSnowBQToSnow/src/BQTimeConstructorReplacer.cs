using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// BigQuery's <c>TIME(...)</c> constructor comes in three input shapes that need
    /// three different Snowflake rewrites:
    /// <list type="bullet">
    ///   <item><c>TIME(h, m, s)</c> → <c>TIME_FROM_PARTS(h, m, s)</c>.</item>
    ///   <item><c>TIME(datetime)</c> → wrap as TIMESTAMP_NTZ and cast to TIME.</item>
    ///   <item><c>TIME(timestamp, tz)</c> → CONVERT_TIMEZONE using the TZ arg, cast to TIME.</item>
    /// </list>
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQTimeConstructorReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// Arity alone picks the rewrite shape, so these three counts must stay distinct.
        /// </summary>
        private const int PartsArgCount = 3;
        private const int DatetimeArgCount = 1;
        private const int TimestampTzArgCount = 2;

        protected override object SelectionKey => "TIME";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            int arity = node.ArgumentList.Arguments.Count;
            // Calls with any other argument count are not rewritten.
            return arity == PartsArgCount || arity == DatetimeArgCount || arity == TimestampTzArgCount;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var args = node.ArgumentList.Arguments;
            int arity = args.Count;

            if (arity == PartsArgCount)
            {
                // Passing null keeps the original argument list, so h, m and s move over
                // unchanged.
                return node.Copy(Sql.SingleNameExpr((SqlIdent)"TIME_FROM_PARTS"), null, ctx);
            }

            if (arity == DatetimeArgCount)
            {
                var datetimeExpr = FunctionArgumentUtils.GetExpression(args[0]);
                // BQ's DATETIME is naive; wrap as TIMESTAMP_NTZ before casting to TIME.
                var datetimeAsNtz = BQDatetimeCastHelper.WrapAsTimestampNtz(datetimeExpr);
                // TIME(dt) becomes a TIME cast of the NTZ value, dropping the date part.
                return Sql.ExplicitCast(datetimeAsNtz, Sql.DateTimeType(Sql.Time()));
            }

            // TIME(timestamp_tz, tz) — CONVERT_TIMEZONE(tz, ts_tz) → cast TIME
            var tsTzExpr = FunctionArgumentUtils.GetExpression(args[0]);
            // The second argument is the target time zone and is passed as CONVERT_TIMEZONE's
            // first argument.
            var tzExpr = FunctionArgumentUtils.GetExpression(args[1]);
            // Casting to TIMESTAMP_TZ first makes the input carry an offset that CONVERT_TIMEZONE
            // can shift from.
            var tsTzCast = Sql.ExplicitCast(tsTzExpr, Sql.DateTimeType(Sf.TimestampTZ()));
            var convert = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"CONVERT_TIMEZONE"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(tzExpr), Sql.Argument(tsTzCast) }));
            // The cast to TIME runs after the conversion, so the time of day reflects the
            // requested zone.
            return Sql.ExplicitCast(convert, Sql.DateTimeType(Sql.Time()));
        }
    }
}
