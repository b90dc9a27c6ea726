using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow.Declarations;

/// <summary>
/// Records the table names declared across the workspace and counts the declarations that
/// could not be recorded: an unnamed table, a name declared again, or a declaration change
/// that could not be proven. The state is stored with the lineage checkpoint and restored
/// from it.
/// </summary>
[Export(typeof(ITSqlSupersededDeclarationCensus))]
[Export(typeof(IPostTransformationCleanup))]
[Export(typeof(ILineageCheckpointState))]
public class TSqlSupersededDeclarationCensus : ITSqlSupersededDeclarationCensus,
    IPostTransformationCleanup,
    ILineageCheckpointState
{
    /// <summary>
    /// Repository item names under which the census is stored in the lineage checkpoint.
    /// </summary>
    public const string DeclaredTablesItemName = "Lineage/TSqlDeclarationCensus/DeclaredTables";
    /// <summary>
    /// These keys must stay stable, since Restore reads back what an earlier run stored under them.
    /// </summary>
    public const string SupersededDeclarationsItemName = "Lineage/TSqlDeclarationCensus/SupersededDeclarations";

    /// <summary>
    /// Used as a concurrent set; the byte value is ignored. Names compare case-insensitively, so
    /// "Orders" and "ORDERS" count as the same table.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte> declaredTables =
        new ConcurrentDictionary<string, byte>(System.StringComparer.OrdinalIgnoreCase);
    private int supersededDeclarations;

    public bool HasSupersededDeclaration => Volatile.Read(ref supersededDeclarations) > 0;

    public void RecordUnprovenDeclarationChange()
    {
        Interlocked.Increment(ref this.supersededDeclarations);
    }

    public void RecordDeclaredTable(string tableName)
    {
        // An empty name and a repeat both count as superseded; a repeat leaves the first entry in
        // place.
        if (string.IsNullOrEmpty(tableName) || !this.declaredTables.TryAdd(tableName, 0))
        {
            Interlocked.Increment(ref this.supersededDeclarations);
        }
    }

    public void Clear()
    {
        this.declaredTables.Clear();
        // Volatile write pairs with the Volatile read in HasSupersededDeclaration.
        Volatile.Write(ref this.supersededDeclarations, 0);
    }

    public void Store(Repository repository)
    {
        repository.Store(DeclaredTablesItemName, this.declaredTables.Keys.ToList());
        // The count is stored as an int, which Restore requires to read it back.
        repository.Store(SupersededDeclarationsItemName, Volatile.Read(ref this.supersededDeclarations));
    }

    public void Restore(Repository repository)
    {
        LineageCheckpoint.RestoreKeys(repository, DeclaredTablesItemName, this.declaredTables);

        if (repository.RetrieveStored(SupersededDeclarationsItemName) is RepositoryItem<int> superseded)
        {
            // Added, not assigned, so declarations counted before the restore are kept: 2 counted
            // now plus 3 stored gives 5.
            Interlocked.Add(ref this.supersededDeclarations, superseded.Data);
        }
    }
}
