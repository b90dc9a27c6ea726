/*
 * Describes a lambda symbol by its return type and parameter types.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclLambdaSymbol : ISclSymbol
{
    ISclTypeSymbol ReturnType { get; }
    IList<ISclSymbol> ParameterTypes { get; }
}
