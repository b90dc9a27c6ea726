/*
 * ANSI symbol resolver for Snowflake whose only change is returning true for
 * AreCommonTableExpressionsImplicitlyRecursive. The constructor passes the scope, repository, key
 * factory and logger straight to the base.
 */
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.SymbolTable.Interfaces;
using System.ComponentModel.Design;

namespace Miberia.SnowFlake.SymbolTable;

public class SfSymbolResolver : AnsiSymbolResolver, ISfSymbolResolver
{
    public SfSymbolResolver(IScope scope, Repository repository, SqlSymbolKeyFactory keyFactory, Microsoft.Extensions.Logging.ILogger logger) : base(scope, repository, keyFactory, logger)
    {
    }

    public override bool AreCommonTableExpressionsImplicitlyRecursive => true;
}
