/*
 * Decides how an OPEN ... FOR statement is converted. The decision depends on whether its cursor
 * variable resolves, through the symbol resolver, to an out parameter, and on whether the
 * statement is labeled.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow;

internal static class OraCursorIsOpenOpenForGate
{
    public static bool UsesLetExpansion(OraPlOpenForStatement openForStatement, bool isLabeled, IAnsiSymbolResolver symbolResolver)
    {
        return !isLabeled && !IsOutParameterCursor(openForStatement, symbolResolver);
    }

    public static bool IsMaintainableOpenFor(OraPlOpenForStatement openForStatement, IAnsiSymbolResolver symbolResolver)
    {
        if (IsOutParameterCursor(openForStatement, symbolResolver))
        {
            // An out-parameter cursor is maintainable only when ForValue has no HasValue2; any
            // other cursor always is.
            return !openForStatement.ForValue.HasValue2;
        }

        return true;
    }

    private static bool IsOutParameterCursor(OraPlOpenForStatement openForStatement, IAnsiSymbolResolver symbolResolver)
    {
        // A cursor variable that is not a name is never treated as an out parameter.
        return openForStatement.CursorVariable.Value is ISqlName name && name.IsOutParameter(symbolResolver);
    }
}
