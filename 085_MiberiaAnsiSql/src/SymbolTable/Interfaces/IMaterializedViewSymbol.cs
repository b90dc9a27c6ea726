namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>A materialized view.</summary>
public interface IMaterializedViewSymbol : IViewSymbol
{
}
