namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>A column of a query whose type is worked out from the query when first asked for.</summary>
public interface ILazyColumn : IColumnSymbol, ILazySymbol
{
}
