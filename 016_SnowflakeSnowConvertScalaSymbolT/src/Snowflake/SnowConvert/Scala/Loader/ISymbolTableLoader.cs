/*
 * Loader context contract adding a settable symbol resolver and scope loader to the inherited
 * delegate and search contexts.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.Scala.SymbolTable;

namespace Snowflake.SnowConvert.Scala.Loader;

public interface
    ISymbolTableLoader : IExtensibleAstDelegateContext, ISearchContext
{
    ISclSymbolResolver SymbolResolver { get; set; }
    ISclScopeLoader SymbolTableLoader { get; set; }
}
