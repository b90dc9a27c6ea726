/*
 * Search context that also exposes a settable Snowflake scope loader.
 */
using Zenletia.Common.Tools.Transform;

namespace Miberia.SnowFlake.SymbolTable.Interfaces;

public interface ISfSymbolTableLoader: ISearchContext
{
    ISfScopeLoader SymbolTableLoader { get; set; }
}
