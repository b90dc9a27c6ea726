namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>A sequence generator.</summary>
public interface ISequenceSymbol : IDdlSymbol
{
}
