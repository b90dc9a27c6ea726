/*
 * Extends the procedure symbol contract with read-only T-SQL facts about a procedure body: flags,
 * immutable name lists, a table-usage value and a row-delivery classification.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.Collections.Immutable;

namespace Miberia.Transact.SymbolTable.Interfaces;

public interface ITSqlProcedureSymbol : IProcedureSymbol
{
    ImmutableList<string> LiteralDynamicCalleeNames { get; }
    bool HasNestedLiteralDynamicProcedureExecute { get; }
    bool HasExplicitScalarReturn { get; }
    bool HasCatchWithoutLeadingRollback { get; }
    bool HasDynamicExecute { get; }
    bool HasTransactionStatement { get; }
    ImmutableList<string> ExecutedProcedureNames { get; }
    /// <summary>
    /// Each entry pairs a parameter name with its column names, and the list is immutable, so
    /// consumers cannot change a loaded symbol through it.
    /// </summary>
    ImmutableList<(string ParameterName, ImmutableList<string> ColumnNames)> ResultSetColumnSources { get; }
    bool IsKnownToSendNoResultSet { get; }
    TSqlProcedureTableUsage TableUsage { get; }
    TSqlProcedureRowDelivery RowDelivery { get; }
    ImmutableList<string> ForwardedCalleeNames { get; }
}
