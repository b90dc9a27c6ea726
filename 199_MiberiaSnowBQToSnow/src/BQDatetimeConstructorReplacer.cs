/*
 * Rewrites BigQuery DATETIME calls into Snowflake expressions, choosing the form by argument count
 * and, for two arguments, by what the second argument is. IsApplicable decides which calls get
 * rewritten, and NewNode repeats the same count and time checks to pick the output: a call renamed
 * to TIMESTAMP_NTZ_FROM_PARTS, a TIMESTAMP_NTZ cast of the single argument, or a TIMESTAMP_NTZ
 * cast around CONVERT_TIMEZONE. Calls with any other argument count, such as 3, stay unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQDatetimeConstructorReplacer
        : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// Only these three counts are rewritten, and NewNode tests for them in the same way, so a
        /// new form must be added to both methods.
        /// </summary>
        private const int DateOnlyArgCount  = 1;
        private const int PairArgCount      = 2;   // time-based or timezone-aware
        private const int DatePartsArgCount = 6;   // date + 5 time parts

        protected override object SelectionKey => "DATETIME";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            int count = node.ArgumentList.Arguments.Count;
            if (count == DatePartsArgCount || count == DateOnlyArgCount)
                return true;

            if (count == PairArgCount)
            {
                SqlExpr arg1Expr = Common.FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]);
                // A time literal or a time-typed second argument marks the date-plus-time form.
                if (arg1Expr is SqlTimeLiteral)
                    return true;
                // Any other literal, such as a timezone string, is also accepted and ends up in
                // the CONVERT_TIMEZONE branch of NewNode.
                if (arg1Expr is SqlLiteralExpr)
                    return true;
                // A non-literal second argument that is not typed as time, such as a string
                // column, leaves the call unchanged.
                return BQTypeSolver.Instance.GetType(arg1Expr, key => ctx.SymbolResolver.GetSymbol(key)) == SqlType.Time;
            }

            return false;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Track the original call as migrated so the assessment token/function counts line up
            AssessmentDecorations.SetMigrationStatus(
                (SqlFunctionExpr)ctx.OriginalNode,
                ctx.ItemInstance,
                FunctionMigrationStatus.Transformation);

            Sequence<SqlArgumentBase, SqlComma> args = node.ArgumentList.Arguments;
            int count = args.Count;

            // DATETIME(y, mo, d, h, mi, s)
            if (count == DatePartsArgCount)
                return node.Copy(
                    Sql.SingleNameExpr(Sql.Ident("TIMESTAMP_NTZ_FROM_PARTS")),
                    null,
                    ctx);

            // DATETIME(date_literal)
            if (count == DateOnlyArgCount)
            {
                // With one argument the DATETIME wrapper is dropped, and only the value is cast to
                // TIMESTAMP_NTZ, unless it is already such a cast.
                SqlExpr dateExpr = Common.FunctionArgumentUtils.GetExpression(args[0]);
                return BQDatetimeCastHelper.WrapAsTimestampNtz(dateExpr);
            }

            // DATETIME(value, timezone)
            SqlExpr arg1Expr = Common.FunctionArgumentUtils.GetExpression(args[1]);
            SqlSymbolType sqlTypeOfArg1 =
                BQTypeSolver.Instance.GetType(arg1Expr, key => ctx.SymbolResolver.GetSymbol(key));

            // Both the time literal and the time type must be checked here, because IsApplicable
            // let through either one.
            if (arg1Expr is SqlTimeLiteral || sqlTypeOfArg1 == SqlType.Time)
            {
                // Date + time → timestamp form
                return node.Copy(
                    Sql.SingleNameExpr(Sql.Ident("TIMESTAMP_NTZ_FROM_PARTS")),
                    null,
                    ctx);
            }

            // DATETIME(timestamp_expr, time_zone) is mapped to:
            //      CAST(CONVERT_TIMEZONE(time_zone, timestamp_expr) AS TIMESTAMP_NTZ)
            var newArgs = new List<SqlArgumentBase> { args[1], args[0] };  // (tz, value)
            // For example, DATETIME(ts, tz) becomes CAST(CONVERT_TIMEZONE(tz, ts) AS
            // TIMESTAMP_NTZ), since CONVERT_TIMEZONE takes the zone first.
            return BQDatetimeCastHelper.WrapAsTimestampNtz(
                Sql.FunctionExpr(
                    Sql.SingleNameExpr(Sql.Ident("CONVERT_TIMEZONE")),
                    Sql.ArgumentList(newArgs)));
        }
    }
}
