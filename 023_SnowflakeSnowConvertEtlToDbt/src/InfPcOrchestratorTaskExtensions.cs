using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Helpers that wrap a freshly-built <see cref="InfPcOrchestratorTask"/> in the
/// <see cref="InfPcDisabledOrchestratorTask"/> decorator when the supplied
/// <see cref="InfPcTaskInstance"/> is disabled.
/// </summary>
public static class InfPcOrchestratorTaskExtensions
{
    /// <summary>
    /// This wraps only when the task instance is disabled. Otherwise the same task object is
    /// returned, so callers should check the runtime type rather than assume a wrapper.
    /// </summary>
    public static IOrchestratorTask WrapIfDisabled(this InfPcOrchestratorTask task, InfPcTaskInstance pipelineElement)
    {
        return InfPcAstUtilities.IsDisabled(pipelineElement)
            ? new InfPcDisabledOrchestratorTask(task)
            : task;
    }
}
