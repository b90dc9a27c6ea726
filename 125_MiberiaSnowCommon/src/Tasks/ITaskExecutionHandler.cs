/*
 * Pairs TaskStart and TaskEnd events with OnTaskStart and OnTaskEnd methods, each receiving the
 * WorkspaceTask involved.
 */
using Miberia.Common.Tasks;

namespace Miberia.Snow.Common.Tasks;

public interface ITaskExecutionHandler
{
    event EventHandler TaskStart;
    event EventHandler TaskEnd;

    void OnTaskStart(WorkspaceTask sender);
    void OnTaskEnd(WorkspaceTask sender);
}
