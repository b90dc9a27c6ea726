/*
 * Wraps a PowerCenter task whose instance is disabled, forwarding name, platform type and
 * identifiers to the wrapped task, while consumers detect the disabled state through
 * IDisabledOrchestratorTask and reach the original task.
 */
using System;

namespace Snowflake.SnowConvert.EtlToDbt;

public sealed class InfPcDisabledOrchestratorTask : IOrchestratorTask, IDisabledOrchestratorTask
{
    public InfPcDisabledOrchestratorTask(InfPcOrchestratorTask inner)
    {
        ArgumentNullException.ThrowIfNull(inner);
        Inner = inner;
    }

    public InfPcOrchestratorTask Inner { get; }

    IOrchestratorTask IDisabledOrchestratorTask.Inner => Inner;

    /// <summary>
    /// Reports the wrapper's class name, while PlatformTaskType below still reports the wrapped
    /// task's type.
    /// </summary>
    public string TaskType => nameof(InfPcDisabledOrchestratorTask);

    public string Name => Inner.Name;

    // Identify the shape by the wrapped task's <c>PlatformTaskType</c>; the wrapper
    // is transparent to consumers.
    public string PlatformTaskType => Inner.PlatformTaskType;

    public string FullName => Inner.FullName;

    public string DdlIdentifierName => Inner.DdlIdentifierName;
}
