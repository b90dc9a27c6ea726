using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Mapping between Oracle and Snowflake expression error codes.
/// </summary>
public static class OraStatementErrorCodes
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// Keys are negative Oracle SQLCODE values; codes not listed here have no Snowflake equivalent
    /// and lookups return false.
    /// </summary>
    private static readonly Dictionary<int, int> SnowflakeCodes = new()
    {
        [-942] = 2003, // ORA-00942: table or view does not exist -> SQL compilation error: Object '<name>' does not exist.
        [-955] = 2002, // ORA-00955: name is already used by an existing object -> SQL compilation error: Object '<previous name>' already exists. (Insert the previous name defined into the message in the SF code)
        [-904] = 904, // ORA-00904: invalid identifier -> SQL compilation error: error line 1 at position 14 invalid identifier '<name>' (Insert the name of the invalid column or variable)
    };

    /// <summary>
    /// Tries to get the Snowflake error code for the given Oracle statement error code.
    /// </summary>
    /// <param name="oracleCode">Oracle error code.</param>
    /// <param name="snowflakeCode">Found Snowflake error code.</param>
    /// <returns>True if the corresponding Snowflake code was found; false otherwise.</returns>
    public static bool TryGetSnowflakeCode(int oracleCode, out int snowflakeCode)
    {
        return SnowflakeCodes.TryGetValue(oracleCode, out snowflakeCode);
    }

    /// <summary>
    /// Removes declarations that were only kept to support an earlier raw statement-error replay path.
    /// Existing display declarations are preserved.
    /// </summary>
    public static SqlDeclarationItemList? WithoutSupersededDeclarations(
        this SqlDeclarationItemList? declarationList,
        IDecorable instance)
    {
        if (declarationList is null)
        {
            // A null list stays null so callers can pass it straight through.
            return declarationList;
        }

        var items = declarationList.List
            .Where(item => !OraDecorations.GetStatementErrorDeclaration(item, instance))
            .ToList();

        // When nothing was removed the same instance is returned, so callers can compare by
        // reference to see whether anything changed.
        if (items.Count == declarationList.List.Count)
        {
            return declarationList;
        }

        return Sql.DeclarationItemList(Sequence.Create(items));
    }
}
