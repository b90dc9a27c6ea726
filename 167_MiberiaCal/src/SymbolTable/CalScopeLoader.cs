/*
 * Calcite scope loader that adds no behaviour of its own: it forwards the repository, scope and
 * key factory to the ANSI scope loader.
 */
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Cal.SymbolTable.Interfaces;

namespace Miberia.Cal.SymbolTable
{
    public class CalScopeLoader : AnsiScopeLoader, ICalScopeLoader
    {
        public CalScopeLoader(Repository repository, IScope scope, SqlSymbolKeyFactory keyFactory) : base(repository, scope, keyFactory)
        {
            
        }
    }
}
