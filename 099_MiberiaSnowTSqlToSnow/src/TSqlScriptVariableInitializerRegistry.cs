/*
 * Keeps local variable initializer expressions keyed by variable name, ignoring case, so @X and @x
 * share one entry and a later Add replaces an earlier one. Store saves a snapshot under ItemName.
 * Restore merges a saved snapshot back, overwriting matching names and keeping all others. Restore
 * does nothing when no snapshot was found.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Shared analysis session for a script's local variable initializers.</summary>
[Export(typeof(ITSqlScriptVariableInitializerRegistry))]
[Export(typeof(ILineageCheckpointState))]
public class TSqlScriptVariableInitializerRegistry : ITSqlScriptVariableInitializerRegistry, ILineageCheckpointState
{
    public const string ItemName = "Lineage/TSqlScriptVariableInitializers";

    /// <summary>
    /// A concurrent dictionary lets Add and TryGet be called from several threads without extra
    /// locking.
    /// </summary>
    private readonly ConcurrentDictionary<string, SqlExpr> initializers =
        new(StringComparer.OrdinalIgnoreCase);

    [ImportingConstructor]
    public TSqlScriptVariableInitializerRegistry()
    {
    }

    public void Add(string variableName, SqlExpr initializer) => initializers[variableName] = initializer;

    public bool TryGet(string variableName, out SqlExpr? initializer)
        => initializers.TryGetValue(variableName, out initializer);

    public void Store(Repository repository)
    {
        // The repository receives a separate plain Dictionary, so later Adds do not change the
        // stored snapshot. The SqlExpr values are the same object references.
        repository.Store(ItemName, initializers.ToDictionary(
            variable => variable.Key,
            variable => variable.Value));
    }

    public void Restore(Repository repository)
    {
        if (!LineageCheckpoint.TryRetrieve(repository, ItemName, out Dictionary<string, SqlExpr>? restored))
        {
            return;
        }

        foreach (var (name, initializer) in restored!)
        {
            initializers[name] = initializer;
        }
    }
}
