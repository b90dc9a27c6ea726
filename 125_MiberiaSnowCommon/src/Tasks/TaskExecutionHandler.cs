/*
 * Relays task start and end notifications to subscribers: the two events are private and reachable
 * only through the explicit ITaskExecutionHandler implementation, and OnTaskStart and OnTaskEnd
 * raise them with the finishing or starting task as sender and empty arguments, doing nothing when
 * no handler is attached.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Common.Tasks;
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.Common.Tasks
{
    [Export(typeof(ITaskExecutionHandler))]
    public class TaskExecutionHandler : ITaskExecutionHandler
    {
        private event EventHandler TaskStart;

        private event EventHandler TaskEnd;

        event EventHandler ITaskExecutionHandler.TaskStart
        {
            add
            {
                TaskStart += value;
            }
            remove
            {
                TaskStart -= value;
            }
        }

        event EventHandler ITaskExecutionHandler.TaskEnd
        {
            add
            {
                TaskEnd += value;
            }
            remove
            {
                TaskEnd -= value;
            }
        }

        void ITaskExecutionHandler.OnTaskStart(WorkspaceTask sender)
        {
            TaskStart?.Invoke(sender, EventArgs.Empty);
        }

        void ITaskExecutionHandler.OnTaskEnd(WorkspaceTask sender)
        {
            TaskEnd?.Invoke(sender, EventArgs.Empty);
        }
    }
}
