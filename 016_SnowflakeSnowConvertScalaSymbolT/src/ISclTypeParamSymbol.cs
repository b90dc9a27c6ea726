/*
 * Describes a type parameter by the kind of its bound and the symbols that form that bound.
 */
using System.Collections.Generic;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public interface ISclTypeParamSymbol : ISclTypeSymbol
{
    SclTypeParamBoundary BoundType { get; }
    IList<ISclSymbol> BoundaryTypes { get; }
}
