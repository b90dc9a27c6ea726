using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

/// <summary>
/// Symbol that names a type.
/// </summary>
public interface ISclTypeSymbol : ISclSymbol
{
    /// <summary>
    /// Indicates if the type is concrete version of a generic
    /// </summary>
    bool IsConcreteFromGeneric { get; }
}
