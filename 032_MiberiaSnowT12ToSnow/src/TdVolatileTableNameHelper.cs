using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Shared helpers for mapping Teradata volatile table names to Snowflake object names.
/// </summary>
public static class TdVolatileTableNameHelper
{
    /// <summary>
    /// Returns the Snowflake identifier for a Teradata <c>VOLATILE</c> table name; otherwise <c>null</c>.
    /// </summary>
    public static string? GetSnowflakeName(string sourceName, T12ToSnowReplacerContext context)
    {
        // Only a resolved table symbol marked volatile gets a new name; unresolved names or a
        // missing resolver give null.
        if (context.SymbolResolver?.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol>(sourceName) is Miberia.T12Data.SymbolTable.TdTableSymbol tableSymbol && tableSymbol.IsVolatile)
        {
            return CommonUtils.ToSnowflakeIdentifier(sourceName, null, false, true, null);
        }

        return null;
    }
}
