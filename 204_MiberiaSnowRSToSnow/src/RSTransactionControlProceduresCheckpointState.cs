using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Store;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Lineage checkpoint state for procedures that contain transaction
/// control statements. Stores the names of those procedures in the repository
/// and restores them into the shared procedure map.
/// </summary>
[Export(typeof(ILineageCheckpointState))]
public sealed class RSTransactionControlProceduresCheckpointState : ILineageCheckpointState
{
    /// <summary>
    /// Repository key; changing it makes earlier checkpoints unreadable on restore.
    /// </summary>
    public const string ItemName = "Lineage/RedshiftTransactionControlProcedures";

    /// <summary>
    /// Shared instance imported by contract name, so restored keys become visible to the procedure
    /// visitors that fill the same map.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte> procedures;

    [ImportingConstructor]
    public RSTransactionControlProceduresCheckpointState(
        [Import("ProceduresWithTransactionControlStatements")]
        ConcurrentDictionary<string, byte> procedures)
    {
        this.procedures = procedures;
    }

    /// <summary>
    /// Only the names are stored; the byte values carry no data.
    /// </summary>
    public void Store(Repository repository) =>
        repository.Store(ItemName, procedures.Keys.ToList());

    public void Restore(Repository repository) => LineageCheckpoint.RestoreKeys(repository, ItemName, procedures);
}
