/*
 * Calcite symbol resolver that reuses the ANSI resolver unchanged, passing the scope, repository,
 * key factory and logger straight to it; CalSymbolTable creates it.
 */
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.Store;
using Miberia.Cal.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;

namespace Miberia.Cal.SymbolTable
{
    public class CalSymbolResolver : AnsiSymbolResolver, ICalSymbolResolver
    {
        public CalSymbolResolver(IScope scope, Repository repository, SqlSymbolKeyFactory keyFactory, ILogger logger) : base(scope, repository, keyFactory, logger)
        {
        }
    }
}
