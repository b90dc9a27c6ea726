/*
 * Shared symbol types for BigQuery INT64 and JSON; each pairs the enum value cast to SqlType with
 * the enum member's name as its text.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.Sql.Ast;

namespace Miberia.BQ.SymbolTable;

public static class BQPredefinedTypes
{
    public static readonly SqlSymbolType Int64 = new SqlSymbolType((SqlType)BQType.Int64, BQType.Int64.ToString());
    public static readonly SqlSymbolType Json = new SqlSymbolType((SqlType)BQType.Json, BQType.Json.ToString());
}
