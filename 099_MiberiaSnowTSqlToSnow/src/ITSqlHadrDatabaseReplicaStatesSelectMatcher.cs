using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow;

// Recognises the SqlServer-HADR monitor query over the replica catalog views.
public interface ITSqlHadrDatabaseReplicaStatesSelectMatcher
{
    /// <summary>
    /// The symbol resolver lets the match check referenced views by resolved symbol as well as by
    /// text.
    /// </summary>
    bool IsHadrMonitorSelect(
        SqlSelectBody selectBody,
        IAnsiSymbolResolver symbolResolver);

    /// <summary>
    /// Checked separately from view matching, so callers can require both conditions.
    /// </summary>
    bool ProjectsOnlyScalarAggregates(SqlSelectBody selectBody);
}
