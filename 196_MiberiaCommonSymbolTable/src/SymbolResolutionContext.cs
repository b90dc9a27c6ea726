/*
 * Carries the state of one symbol lookup: an optional logger, the root scope given to root-aware
 * results, and a set of (owner, key) pairs already visited.
 */
using System.Collections.Generic;
using Miberia.Common.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;

namespace Miberia.Common.SymbolTable;

public class SymbolResolutionContext
{
    private readonly HashSet<(object Owner, ISymbolKey Key)> visitedSymbols = new();

    public SymbolResolutionContext(ILogger? logger = null)
    {
        Logger = logger;
    }

    public ILogger? Logger { get; }

    public IScope? RootScope { get; set; }

    /// <summary>
    /// Returns false if the pair is already marked.
    /// </summary>
    public bool TryMarkVisited(object owner, ISymbolKey key)
    {
        return visitedSymbols.Add((owner, key));
    }

    public void UnmarkVisited(object owner, ISymbolKey key)
    {
        visitedSymbols.Remove((owner, key));
    }
}
