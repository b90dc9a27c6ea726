/*
 * Prevents endless recursion while resolving the types of lazily typed columns. It tracks the lazy
 * columns currently being resolved and caches those whose type is already known. A lookup that
 * reaches a column still in the resolving set returns null, which ends the cycle.
 * GetSymbolWithItsTypeSafe passes this same context into the column's own type lookup, caches the
 * result and clears the column from the resolving set. GetSymbolTypeSafe returns only that type.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class LazySymbolSolverRecursionContext
{
    /// <summary>
    /// Marks the calling column as resolving from the start, so a lookup that leads back to it
    /// returns null.
    /// </summary>
    internal LazySymbolSolverRecursionContext(ILazyColumn callFromSymbol)
    {
        visitedLazySymbols = new HashSet<ILazyColumn>();
        foundLazySymbolsToSqlTypeMap = new Dictionary<ILazyColumn, ISqlSymbolType>();
        visitedLazySymbols.Add(callFromSymbol);
    }

    internal LazySymbolSolverRecursionContext()
    {
        visitedLazySymbols = new HashSet<ILazyColumn>();
        foundLazySymbolsToSqlTypeMap = new Dictionary<ILazyColumn, ISqlSymbolType>();
    }

    public IScope RootScope { get; set; }

    private readonly HashSet<ILazyColumn> visitedLazySymbols;
    private readonly Dictionary<ILazyColumn, ISqlSymbolType> foundLazySymbolsToSqlTypeMap;

    public ISymbol GetSymbolSafe(
        Func<ISymbolKey, ISymbol> getSymbolDelegate,
        ISymbolKey symbolKey)
    {
        // A null delegate gives a null symbol.
        var result = getSymbolDelegate?.Invoke(symbolKey);
        if (result is not ILazyColumn lazy) return result;
        // A column with a cached type needs no further resolution, so it is returned even on a
        // repeat visit.
        if (foundLazySymbolsToSqlTypeMap.ContainsKey(lazy)) return result;
        // A second visit to a column still being resolved means a cycle; null stops it.
        if (visitedLazySymbols.Contains(lazy)) return null;
        visitedLazySymbols.Add(lazy);
        return result;
    }

    public ISymbol GetSymbolWithItsTypeSafe(
        Func<ISymbolKey, ISymbol> getSymbolDelegate,
        ISymbolKey symbolKey,
        out ISqlSymbolType result)
    {
        var symbol = GetSymbolSafe(getSymbolDelegate, symbolKey);
        if (symbol is not ILazyColumn lazyColumn)
        {
            // A symbol that is not lazy gives Type or Kind directly. Any other symbol, including
            // null after a cycle, gives a null type.
            result = symbol switch
            {
                ISqlTypeSymbol typeSymbol => typeSymbol.Type,
                ISqlCustomTypeSymbol customTypeSymbol => customTypeSymbol.Kind,
                _ => null
            };

            return symbol;
        }

        if (foundLazySymbolsToSqlTypeMap.TryGetValue(lazyColumn, out result))
        {
            return lazyColumn;
        }

        // The cast throws if the lazy column does not implement ISqlLazyTypeSymbol. Passing this
        // context shares the resolving set across nested lookups. A null type caches nothing and
        // leaves the column marked as resolving.
        result = ((ISqlLazyTypeSymbol)lazyColumn).GetTypeSafe(this);
        if (result == null)
        {
            return null;
        }

        foundLazySymbolsToSqlTypeMap.Add(lazyColumn, result);
        // Once the type is cached, later lookups are answered from the cache instead of the
        // resolving set.
        if (visitedLazySymbols.Contains(lazyColumn))
        {
            visitedLazySymbols.Remove(lazyColumn);
        }

        return symbol;
    }

    public ISqlSymbolType GetSymbolTypeSafe(
        Func<ISymbolKey, ISymbol> getSymbolDelegate,
        ISymbolKey symbolKey)
    {
        GetSymbolWithItsTypeSafe(getSymbolDelegate, symbolKey, out var result);
        return result;
    }
}
