using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.SymbolTable;

/// <summary>
/// Produces the default error-table name Teradata uses when an error table is
/// created for a table without an explicit name: the name of the data table
/// with the prefix <c>ET_</c>.
/// </summary>
public static class TdErrorTableNames
{
    private static SqlEmit Sql => SqlEmit.Instance;

    public const string DefaultNamePrefix = "ET_";

    /// <summary>
    /// Default error-table name for a load-target table.  Quoting is
    /// preserved: a quoted source name yields a quoted default
    /// (<c>"ET_Name"</c>) so the original spelling and case survive.
    /// </summary>
    public static SqlName BuildDefaultName(SqlName dataTableName)
    {
        // A missing name becomes empty, giving just "ET_".
        string baseName = dataTableName.GetName(NameFormat.Simple) ?? string.Empty;
        // Unquoted case: Orders becomes ET_Orders.
        string errorName = DefaultNamePrefix + baseName;

        // Keep the surrounding double quotes used for the source name.
        if (baseName.Length > 1 && baseName.StartsWith('"') && baseName.EndsWith('"'))
            errorName = "\"" + DefaultNamePrefix + baseName[1..];

        return Sql.SimpleName(Sql.Ident(errorName));
    }
}
