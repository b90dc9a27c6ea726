using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Util class to handle Cast from Date to PERIOD
    /// This will be done by
    /// 1- Converting it to PERIOD_UDF wrapping the Date value
    /// Example:
    ///     CAST(DATE '2007-10-27' AS PERIOD(DATE))
    /// is converted to 
    ///     SELECT PERIOD_UDF(DATE '2007-10-27')
    /// Original comments are kept
    /// </summary>
    public static class CastDateToPeriod
    {
        private const string DATETOPERIODUDF = "PERIOD_UDF";

        private static readonly SqlEmit SqlEmit = SqlEmit.Instance;

        /// <summary>
        /// Decide if a cast to period (date) from date should be transformed.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static bool IsCastDateToPeriod(SqlCastSpecification node, SqlType type)
        {
            return CastSpecificationUtils.IsTypeDate(type) && CastSpecificationUtils.IsTargetPeriod(node);
        }

        /// <summary>
        /// Will transform a Cast expression from Date to (Period) Date 
        /// </summary>
        /// <param name="node">The expression to be transformed.</param>
        /// <param name="ctx">The context.</param>
        /// <returns>The new expression.</returns>
        public static SqlExpr TransformCastDateToPeriod(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
        {
            // Date literals are rewrapped as plain literals; otherwise PERIOD_UDF does not print
            // correctly.
            SqlExpr castOperandExpr = GetDateOperand(node.CastOperand.Operand.Value1);
            List<SqlArgumentBase> castArgument = new List<SqlArgumentBase> { SqlEmit.Argument(castOperandExpr) };

            SqlFunctionExpr callToDateLiteralPeriodExpr = PeriodConversionUtils.GenerateUDFWithPeriodWarning(
                ctx,
                DATETOPERIODUDF,
                SqlEmit.ArgumentList(castArgument)
            );

            // Keep a Teradata FORMAT phrase as a comment if the rendering does not apply it.
            SqlExpr newExpr = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, callToDateLiteralPeriodExpr, ctx);

            // The PERIOD_UDF result is registered as VARCHAR, not as a date or period type.
            return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref newExpr);
        }

        /// <summary>
        /// Converts the Date operand to be passed in the PERIOD_UDF method call.
        /// One special case is if the operand is an SqlDateLiteral, the PERIOD_UDF needs an SqlLiteralExpr and not a SqlDateLiteral to print correctly.
        /// </summary>
        /// <param name="expr">The original expression.</param>
        /// <returns>A new SqlLiteralExpr if the original expression is an SqlDateLiteral or the original expression otherwise.</returns>
        private static SqlExpr GetDateOperand(SqlExpr expr)
        {
            // Only SqlDateLiteral is rewritten; every other operand is passed through as is.
            if (expr is SqlDateLiteral date)
            {
                return SqlEmit.LiteralExpr(date.Literal);
            }

            return expr;
        }
    }
}
