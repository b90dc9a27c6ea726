/*
 * Adds a type to a symbol, as a full type name that can be resolved or set.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclSymbolWithType : ISclSymbol
{
    string TypeFullName { get; set; }

    ISclTypeSymbol ResolveType(ISclSymbolResolver resolver);
    void SetType(ISclTypeSymbol type);
}
