using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using s = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.TSqlToSnow.Expressions
{
    /// <summary>
    /// Builds compatibility expressions for CAST targets where T-SQL and Snowflake disagree.
    /// </summary>
    public static class TSqlCastToBinaryExpressionBuilder
    {
        /// <summary>
        /// Snowflake SUBSTRING counts from 1, so start 1 keeps the leading bytes.
        /// </summary>
        private const int TruncationStart = 1;

        private static SqlEmit Sql => s.Instance;

        /// <summary>
        /// Builds <c>SUBSTRING(expression, 1, byteLength)</c> when the target type is shorter than
        /// the Snowflake expression result.
        /// </summary>
        public static SqlFunctionExpr BuildTruncation(SqlExpr expression, int byteLength)
        {
            // For example, byteLength 16 yields SUBSTRING(expr, 1, 16), which keeps the first 16
            // bytes of the value.
            var args = new List<SqlArgumentBase>
            {
                Sql.Argument(expression),
                Sql.Argument(Sql.LiteralExpr(TruncationStart)),
                Sql.Argument(Sql.LiteralExpr(byteLength))
            };

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("SUBSTRING"),
                Sql.ArgumentList(args));
        }
    }
}
