using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Util class to handle Cast from Date to Timestamp
    /// This will be done by
    /// 1- Converting it to TO_TIMESTAMP_LTZ which works on dates.
    /// 2- If there is a timezone it will be applied.
    /// Example:
    ///     SELECT CAST(DATE '1999-12-31' as TIMESTAMP AT TIME ZONE 'Europe/Helsinki');
    ///     SELECT CONVERT_TIMEZONE('Europe/Helsinki', TO_TIMESTAMP_LTZ(DATE '1999-12-31'));
    /// Original comments are kept
    /// </summary>
    public static class CastDateToTimestamp
    {
        /// <summary>
        /// Decide if a cast to timestamp from date should be transformed.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>true or false if it is relevant or not.</returns>
        public static bool IsCastDateToTimestamp(SqlCastSpecification node, SqlType type)
        {
            return CastSpecificationUtils.IsTypeDate(type) && CastSpecificationUtils.IsTargetTimeStamp(node);
        }

        /// <summary>
        /// Transforms the cast date to timestamp.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The context.</param>
        /// <returns>The new expression.</returns>
        public static SqlExpr TransformCastDateToTimestamp(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
        {
            SqlEmit emit = SqlEmit.Instance;
            // The whole cast operand is wrapped, which includes any operand-level attributes.
            SqlExpr newExprDateToTimestamp = emit.FunctionExpr(
                emit.SingleNameExpr("TO_TIMESTAMP_LTZ"),
                emit.ArgumentList(new List<SqlArgumentBase> { emit.Argument(node.CastOperand.Operand.Value1) }));

            newExprDateToTimestamp = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, newExprDateToTimestamp, ctx);

            // The target is assumed to be a TdDateCastTarget; any other target type makes
            // castTarget null and the access below throws.
            TdDateCastTarget castTarget = node.Target as TdDateCastTarget;

            // CONVERT_TIMEZONE is added only when the AT TIME ZONE value is an explicit time zone
            // value; otherwise the session time zone of TO_TIMESTAMP_LTZ applies.
            if (castTarget.Timezone.HasValue && castTarget.Timezone.Value.AtTimeZoneValue is TdTimeZoneValue timeZoneValue)
            {
                SqlExpr newExpr = emit.FunctionExpr(
                    emit.SingleNameExpr("CONVERT_TIMEZONE"),
                    emit.ArgumentList(new List<SqlArgumentBase>
                    {
                        emit.Argument(timeZoneValue.Expr),
                        emit.Argument(newExprDateToTimestamp)
                    }));

                // Both branches register the result as TimestampWithTimeZone, matching the LTZ
                // result type.
                newExpr = CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Timestamp_LTZ, ctx, ref newExpr);
                return newExpr;
            }
            else
            {
                return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Timestamp_LTZ, ctx, ref newExprDateToTimestamp);
            }
        }
    }
}
