/*
 * Pg symbol resolver that can also tell whether a function call names a scalar function in any
 * named scope directly under the root. Those scopes are snapshotted once, on first use, and each
 * answer is memoised per symbol key. A resolver therefore only sees the scopes that were present
 * at its first lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Pg.SymbolTable;
using Miberia.Pg.SymbolTable.Interfaces;
using Miberia.RS.SymbolTable.Interfaces;

namespace Miberia.RS.SymbolTable;

public class RSSymbolResolver(IScope scope, Repository repository, SqlSymbolKeyFactory keyFactory, string defaultSchema, ILogger? logger)
    : PgSymbolResolver(scope, repository, keyFactory, defaultSchema, logger), IRSSymbolResolver
{
    private IReadOnlyList<IScopeSymbol>? namedSchemaScopes;
    /// <summary>
    /// Keys compare ignoring case, and both true and false answers are stored.
    /// </summary>
    private Dictionary<string, bool>? crossSchemaUserDefinedFunctionsByKey;

    // Redshift stored procedures create/drop temp tables, and later statements can resolve or delete those temp names.
    public bool LinksTablesCreatedInProcedures => true;

    public bool HasCrossSchemaUserDefinedFunction(SqlFunctionExpr function)
    {
        var key = KeyFactory.CreateKey(function, null, symbolKey => GetSymbol(symbolKey, null));
        EnsureNamedSchemaScopes();
        crossSchemaUserDefinedFunctionsByKey ??= new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        if (crossSchemaUserDefinedFunctionsByKey.TryGetValue(key.Key, out var hasCrossSchemaUserDefinedFunction))
            return hasCrossSchemaUserDefinedFunction;

        // The null-forgiving operator relies on EnsureNamedSchemaScopes, which falls back to an
        // empty list, so a missing root scope answers false.
        var resolved = namedSchemaScopes!.Any(scope => scope.GetSymbol(key) is PgScalarFunctionSymbol);
        crossSchemaUserDefinedFunctionsByKey[key.Key] = resolved;
        return resolved;
    }

    private void EnsureNamedSchemaScopes()
    {
        namedSchemaScopes ??= RootScope?
            .NamedSymbols()
            .OfType<IScopeSymbol>()
            .ToList()
            ?? [];
    }
}
