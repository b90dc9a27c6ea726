namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Represents a symbol for a type alias in the Scala language.
/// </summary>
public interface ISclTypeAliasSymbol : ISclScopeSymbol, ISclSymbolWithAccessModifier, ISclSymbolWithType
{
    /// <summary>
    /// Whether the alias is top level, a member, or nested.
    /// </summary>
    SclScopeKind ScopeKind { get; }
}
