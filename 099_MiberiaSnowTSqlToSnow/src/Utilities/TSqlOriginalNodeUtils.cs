using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
///    <para>
///        Helpers for resolving the original owner of a T-SQL statement wrapper.
///    </para> 
/// </summary>
public static class TSqlOriginalNodeUtils
{
    /// <summary>
    ///    <para>
    ///        Returns the typed original statement for T-SQL script/statement wrappers, otherwise the supplied fallback.
    ///    </para> 
    /// </summary>
    public static T? GetOriginal<T>(object? originalNode, T? fallback) where T : class
    {
        // Tries the node itself, then the statement inside a TSqlStat or TSqlsStat wrapper, and
        // returns the fallback when none is a T.
        return (originalNode as T)
            ?? (originalNode as TSqlStat)?.Stat as T
            ?? (originalNode as TSqlsStat)?.Statement as T
            ?? fallback;
    }
}
