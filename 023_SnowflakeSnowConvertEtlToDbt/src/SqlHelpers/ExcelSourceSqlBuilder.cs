using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.SqlHelpers
{
    /// <summary>
    /// Builds the SQL source fragments for the Excel emitter: a column read
    /// from the adapter's "data" payload, cast to VARCHAR:
    ///     CAST(data['Column Name'] AS VARCHAR)
    /// </summary>
    internal static class ExcelSourceSqlBuilder
    {
        internal static SqlExpr BuildDataColumnAccess(string columnName)
        {
            // Single quotes are doubled so a name such as O'Brien stays inside one SQL string
            // literal, giving data['O''Brien'].
            var escapedName = columnName.Replace("'", "''");
            var jsonAccess = Sql.ArrayAccess(
                Sql.SingleNameExpr("data"),
                Sql.DimsExpr(Sql.LiteralExpr(Sql.Literal(escapedName))));
            var dataType = Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
            // The cast makes every spreadsheet column arrive as text, leaving type conversion to
            // later models.
            return Sql.ExplicitCast(jsonAccess, dataType);
        }

        private static readonly SqlEmit Sql = SqlEmit.Instance;
    }
}
