namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Represents the symbol of an unresolved symbol: a name the loader or resolver met that no loaded source declares (SclUnresolvedSymbol implements it).
/// </summary>
public interface ISclUnresolvedSymbol : ISclScopeSymbol, ISclTypeSymbol
{
}
