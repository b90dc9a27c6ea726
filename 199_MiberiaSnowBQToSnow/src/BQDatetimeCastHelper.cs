using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Shared helper for replacers that need to cast an expression
    /// to Snowflake <c>TIMESTAMP_NTZ</c>.
    /// </summary>
    internal static class BQDatetimeCastHelper
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Wrap the expression as <c>CAST(expr AS TIMESTAMP_NTZ)</c> if it is not already casted.
        /// </summary>
        internal static SqlExpr WrapAsTimestampNtz(SqlExpr expr)
        {
            // An existing CAST to TIMESTAMP_NTZ is returned as is, so the helper never nests the
            // same cast.
            if (expr is SqlExplicitCast explicitCast &&
                explicitCast.DataType is SqlDateTimeType sqlDateTimeType &&
                sqlDateTimeType.DateTime is SqlTimestampNTZ)
            {
                return expr;
            }

            // Any other expression, including a cast to another type, gets an outer cast.
            return Sql.ExplicitCast(expr, Sql.DateTimeType(Sql.TimestampNTZ()));
        }
    }
}
