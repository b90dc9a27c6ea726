/*
 * Contract for storing lineage state into a Repository and restoring it from one.
 */
using Zenletia.Common.Store;
namespace Miberia.Snow.Common;
public interface ILineageCheckpointState
{
    void Store(Repository repository);
    void Restore(Repository repository);
}
