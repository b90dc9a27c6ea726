/*
 * Pairs a column name with its identity clause as a mutable struct, so assignments copy both
 * values.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public struct ColumnInfo(string columnName, SqlGeneratedAsIdentity identityClause)
{
    public string ColumnName { get; set; } = columnName;
    public SqlGeneratedAsIdentity IdentityClause { get; set; } = identityClause;
}
