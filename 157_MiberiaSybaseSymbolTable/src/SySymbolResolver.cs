/*
 * Symbol resolver that passes every constructor argument through to the T-SQL resolver. It
 * overrides BuiltInSchemas with an empty collection, so this dialect reports no schema as built
 * in.
 */
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Sybase.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable;
using System.Collections.Generic;

namespace Miberia.Sybase.SymbolTable;

public class SySymbolResolver : TSqlSymbolResolver, ISySymbolResolver
{
    public override IEnumerable<string> BuiltInSchemas => [];

    public SySymbolResolver(IScope scope, Repository repository, SqlSymbolKeyFactory keyFactory, string defaultSchema, string tempDatabase, ILogger logger) :
        base(scope, repository, keyFactory, defaultSchema, tempDatabase, logger)
    {
    }
}
