/*
 * A symbol that reports its concrete type parameters, resolved through a given resolver.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Scala.SymbolTable
{
    public interface ISclConcreteSymbol : ISclSymbol
    {
        IList<ISclTypeSymbol> GetConcreteTypeParams(ISclSymbolResolver resolver);
    }
}
