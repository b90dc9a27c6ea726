namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Represents the symbol of a notebook (the scope of its cells) (SclNotebookSymbol implements it).
/// </summary>
public interface ISclNotebookSymbol : ISclScopeSymbol
{
}
