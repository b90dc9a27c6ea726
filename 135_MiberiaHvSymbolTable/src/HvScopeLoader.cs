/*
 * Hive scope loader that works as the ANSI loader but reports the default schema given to its
 * constructor, which HvSymbolTable sets to "default".
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Hv.SymbolTable.Interfaces;

namespace Miberia.Hv.SymbolTable
{
    public class HvScopeLoader : AnsiScopeLoader, IHvScopeLoader
    {
        public HvScopeLoader(Repository repository, IScope scope, SqlSymbolKeyFactory keyFactory, string defaultSchema) : base(repository, scope, keyFactory)
        {
            this.DefaultSchema = defaultSchema;   
        }
        protected override string DefaultSchema { get; }
    }
}
