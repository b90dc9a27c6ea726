/*
 * A scope loader that can open a given scope and end loading with a context.
 */
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Python.SymbolTable;

public interface IPyScopeLoader : IScopeLoader
{
    void EndLoading(IPyLoaderContext ctx);

    bool OpenScope(IScope scope);
}
