/*
 * Adds an access modifier to a symbol, shared by functions, vals, vars and type aliases.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclSymbolWithAccessModifier : ISclSymbol
{
    AccessModifier AccessModifier { get; }
}
