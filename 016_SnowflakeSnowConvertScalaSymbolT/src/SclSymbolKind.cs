/*
 * Classifies symbols by kind, from types and values to classes, companions and notebooks, stored
 * as a byte.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public enum SclSymbolKind : byte
{
    /// <summary>
    /// Type is the first member and has the value zero, so a kind left at its default reads as
    /// Type, not Unknown or Invalid.
    /// </summary>
    Type,
    Var,
    Val, // Immutable
    Parameter,
    Function,
    Package,
    Class,
    Object,
    Trait,
    Alias,
    Lambda,
    CompanionClass,
    CompanionTrait,
    Notebook,
    Unknown,
    RuntimeClass,
    Invalid
}
