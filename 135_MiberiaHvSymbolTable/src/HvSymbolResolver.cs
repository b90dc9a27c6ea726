/*
 * Hive symbol resolver that works as the ANSI resolver over the given scope, repository and key
 * factory, with its default schema fixed from the constructor argument.
 */
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Hv.SymbolTable.Interfaces;

namespace Miberia.Hv.SymbolTable
{
    public class HvSymbolResolver : AnsiSymbolResolver, IHvSymbolResolver
    {
        public HvSymbolResolver(IScope scope, Repository repository, SqlSymbolKeyFactory keyFactory, string defaultSchema, ILogger logger) : base(scope, repository, keyFactory, logger)
        {
            this.DefaultSchema = defaultSchema;
        }

        public override string DefaultSchema { get; }
    }
}
