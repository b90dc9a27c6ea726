/*
 * Combines an AST delegate context and a search context with a settable scope loader and symbol
 * resolver.
 */
using Snowflake.SnowConvert.Python.SymbolTable;

namespace Snowflake.SnowConvert.Python.Loader;

public interface ISymbolTableLoader : Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext, Zenletia.Common.Tools.Transform.ISearchContext
{
    IPyScopeLoader SymbolTableLoader { get; set; }

    IPySymbolResolver SymbolResolver { get; set; }
}
