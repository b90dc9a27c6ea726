using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable;

public static class TSqlCursorClauseSupport
{
    /// <summary>
    /// Returns true when the declaration clause requests cursor capabilities that the current lowering path
    /// cannot yet model semantically.
    /// </summary>
    public static bool HasUnsupportedDeclarationClause(SqlUpdatabilityClause updatabilityClause)
    {
        // A null clause, or one without a FOR value, is treated as supported.
        return updatabilityClause?.ForValue.HasValue2 == true;
    }

    /// <summary>
    /// Returns true when an OUTPUT cursor declaration uses clauses that are not supported, such as an
    /// updatable column list, a GLOBAL scope or a SCROLL option.
    /// </summary>
    public static bool HasUnsupportedOutputCursorClause(SqlCursorProperties properties, SqlUpdatabilityClause updatabilityClause)
    {
        if (HasUnsupportedDeclarationClause(updatabilityClause)) return true;
        // Properties of any other type carry no cursor options to inspect, so only the
        // updatability clause can make them unsupported.
        if (properties is not TSqlCursorProperties txProperties) return false;

        // An empty option list yields false; SCROLL counts only when its Scroll value is present.
        return txProperties.CursorOptions.Any(option =>
            option is TSqlCursorGlobal
            || (option is TSqlCursorForwardScroll forwardScroll && forwardScroll.Scroll.HasValue));
    }
}
