/*
 * Describes a function symbol: a typed scope with an access modifier, its parameter types, its
 * count of parameter lists and its scope kind.
 */
using System.Collections.Generic;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclFunctionSymbol : ISclScopeSymbol, ISclSymbolWithType, ISclSymbolWithAccessModifier
{
    IList<ISclSymbol> ParameterTypes { get; }
    int ParamListCount { get; }
    SclScopeKind ScopeKind { get; }
}
