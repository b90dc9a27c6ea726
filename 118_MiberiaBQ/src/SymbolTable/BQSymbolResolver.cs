/*
 * Resolves symbols for BigQuery. It extends the ANSI resolver with extra built-in schema names and
 * a fallback for names behind a SAFE prefix. The base custom lookup runs first. Only when that
 * finds nothing, and the key is qualified under a parent named SAFE (any case), is the parent
 * dropped and the rest looked up from the root scope. For example, SAFE.DIVIDE is retried as
 * DIVIDE.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable;
using Miberia.BQ.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Common.SymbolTable;

namespace Miberia.BQ.SymbolTable;

public class BQSymbolResolver : AnsiSymbolResolver, IBQSymbolResolver
{
    private const string SafePrefix = "SAFE";

    /// <summary>
    /// Builds a new array on every read.
    /// </summary>
    public override IEnumerable<string> BuiltInSchemas => [
        "HLL_COUNT", "NET", "AEAD", "KEYS",
        ];

    public BQSymbolResolver(IScope scope, Repository repository, SqlSymbolKeyFactory keyFactory, ILogger logger)
        : base(scope, repository, keyFactory, logger)
    { }

    protected override ISymbol GetSymbolWithCustomMethod(
        ISymbolKey symbolKey,
        SymbolResolutionContext context,
        ExceptionHandler exceptionHandler,
        CancellationToken cancellationToken)
    {
        var symbol = base.GetSymbolWithCustomMethod(symbolKey, context, exceptionHandler, cancellationToken);
        if (symbol is not null)
            return symbol;
        if (symbolKey is IQualifiedSymbolKey qualifiedKey && IsSearchingInSafePrefix(qualifiedKey, out var searchKey))
        {
            // A null RootScope leaves the result null.
            symbol = RootScope?.GetSymbol(searchKey, context, exceptionHandler, cancellationToken);
        }
        return symbol;
    }

    private static bool IsSearchingInSafePrefix(IQualifiedSymbolKey symbolKey, out ISymbolKey searchKey)
    {
        // searchKey is computed even when the prefix does not match, but the caller uses it only
        // on a match.
        searchKey = symbolKey.PruneParent();
        return symbolKey.ParentKey.Key.Equals(SafePrefix, StringComparison.OrdinalIgnoreCase);
    }
}
