using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Scala.SymbolTable
{
    /// <summary>
    /// Represent the base symbol for class symbol
    /// </summary>
    public interface
        ISclClassSymbol : ISclScopeSymbol, ISclTypeSymbol, ISclSymbolWithAccessModifier, ISclSymbolWithType
    {
        /// <summary>
        /// The scope kind of the this object
        /// </summary>
        SclScopeKind ScopeKind { get; }
    }
}
