/*
 * Delegate signatures for the started and finished events of tasks and processes, each tagged with
 * EFTask or EFProcess.
 */
using Miberia.Common.Events;

namespace Miberia.Common.Tasks;

[EventDefinition(typeof(EFTask))]
public delegate void EFTaskStarted(EFTask task);

[EventDefinition(typeof(EFTask))]
public delegate void EFTaskFinished(EFTask task);

[EventDefinition(typeof(EFProcess))]
public delegate void EFProcessStarted(EFProcess process);

[EventDefinition(typeof(EFProcess))]
public delegate void EFProcessFinished(EFProcess process);
