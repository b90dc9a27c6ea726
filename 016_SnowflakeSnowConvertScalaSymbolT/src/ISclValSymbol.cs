/*
 * Describes a val symbol that has a type, an access modifier and a scope kind.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclValSymbol : ISclSymbolWithAccessModifier, ISclSymbolWithType
{
    SclScopeKind ScopeKind { get; }
}
