using Zenletia.Common.Store;

namespace Miberia.Snow.Common.Tasks;

/// <summary>
/// Bridges a dialect tool's per-project conversion state across a durable-execution resume.
/// </summary>
public interface IResumeExceptionsCheckpoint
{
    /// <summary>
    /// Snapshots each converted file's recovered-exception count.
    /// </summary>
    void Store(Repository repository);

    /// <summary>
    /// Reapplies stored counts to loaded sources (the task-level restore lacks these settings); entries from bypassed tasks are inert.
    /// </summary>
    void Restore(Repository repository);
}
