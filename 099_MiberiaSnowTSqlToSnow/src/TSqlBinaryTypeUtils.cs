/*
 * Adds an extension test for whether a SQL type is Binary or Varbinary.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow
{
    public static class TSqlBinaryTypeUtils
    {
        public static bool IsBinaryOrVarbinary(this SqlType type) =>
            type == SqlType.Binary || type == SqlType.Varbinary;
    }
}
