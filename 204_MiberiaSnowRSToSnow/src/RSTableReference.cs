/*
 * Resolves the name by which a table in a FROM clause is referenced. This is its correlation alias
 * when one exists, otherwise the table's own simple qualified name.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.RSToSnow;

public static class RSTableReference
{
    public static string GetReferenceName(SqlTableOrQueryFactor table)
    {
        return GetCorrelationName(table)
            ?? table.TableOrQuery.GetName(NameFormat.SimpleQualified);
    }

    /// <summary>
    /// Returns null when the table has no AS correlation option, or when that option carries no
    /// name.
    /// </summary>
    public static string GetCorrelationName(SqlTableFactor table)
    {
        SqlAsCorrelationName correlation = table.GetOption<SqlAsCorrelationName>();
        if (correlation is not null && correlation.CorrelationName.HasValue)
        {
            return correlation.CorrelationName.Value.GetName(NameFormat.SimpleQualified);
        }

        return null;
    }
}
