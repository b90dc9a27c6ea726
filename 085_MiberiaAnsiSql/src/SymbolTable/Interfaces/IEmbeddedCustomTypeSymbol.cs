namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>A custom type declared inside another object (e.g. a record type declared in a routine).</summary>
public interface IEmbeddedCustomTypeSymbol : ISqlCustomTypeSymbol
{
}
