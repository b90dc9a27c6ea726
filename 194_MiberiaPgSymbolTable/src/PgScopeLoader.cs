/*
 * Creates a scope loader that behaves like the ANSI one. It also carries a default schema name,
 * which the base class can read through the overridden DefaultSchema property.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable
{
    public class PgScopeLoader : AnsiScopeLoader, IPgScopeLoader
    {
        public PgScopeLoader(Repository repository, IScope scope, SqlSymbolKeyFactory keyFactory, string defaultSchema)
            : base(repository, scope, keyFactory)
        {
            DefaultSchema = defaultSchema;
        }

        protected override string DefaultSchema { get; }
    }
}
