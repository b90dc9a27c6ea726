namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Represents the symbol of a Scala package (SclPackageSymbol implements it).
/// </summary>
public interface ISclPackageSymbol : ISclScopeSymbol
{
}
