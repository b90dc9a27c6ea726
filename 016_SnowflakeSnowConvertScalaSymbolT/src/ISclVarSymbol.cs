/*
 * Describes a var symbol with the same members as a val symbol.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclVarSymbol : ISclSymbolWithAccessModifier, ISclSymbolWithType
{
    SclScopeKind ScopeKind { get; }
}
