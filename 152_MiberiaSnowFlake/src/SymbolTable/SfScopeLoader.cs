using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.SymbolTable.Interfaces;
using System.ComponentModel.Design;

namespace Miberia.SnowFlake.SymbolTable;

/// <inheritdoc/>
public class SfScopeLoader : AnsiScopeLoader, ISfScopeLoader
{
    /// <inheritdoc/>
    public SfScopeLoader(Repository repository, IScope scope, SqlSymbolKeyFactory keyFactory) : base(repository, scope, keyFactory)
    {
    }
}
