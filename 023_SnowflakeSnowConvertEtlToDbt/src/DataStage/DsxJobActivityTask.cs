using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// A DataStage <c>JobActivity</c> task whose child activity invokes another DSX job (DS type
/// "CJSJobActivity"). <see cref="ParameterBindings"/> stays on the task so downstream
/// resolution has the full binding set without re-parsing.
/// </summary>
public class DsxJobActivityTask : OrchestratorTask, IDataPipelineTask, IDescriptiveOrchestratorTask
{
    /// <summary>
    /// Used only to build FullName; not exposed, unlike on the exception-handler and terminator
    /// tasks.
    /// </summary>
    private readonly string orchestratorName;

    public DsxJobActivityTask(
        string name,
        string orchestratorName,
        string jobName,
        IReadOnlyList<DsxJobActivityParameterBinding>? parameterBindings = null)
        : base(name)
    {
        this.orchestratorName = orchestratorName;
        JobName = jobName;
        // A null bindings argument becomes an empty list, so ParameterBindings is never null.
        ParameterBindings = parameterBindings ?? [];
    }

    /// <summary>Name of the DSX job invoked by this activity.</summary>
    public string JobName { get; }

    /// <summary>
    /// ParameterValues entries exposed by the child task activity record, preserved verbatim.
    /// </summary>
    public IReadOnlyList<DsxJobActivityParameterBinding> ParameterBindings { get; }

    /// <summary>
    /// Always empty; no description is taken from the DSX.
    /// </summary>
    public string Description => string.Empty;

    public override string PlatformTaskType => "CJSJobActivity";

    /// <summary>
    /// Qualified with the orchestrator name so identically named activities in different
    /// orchestrators do not collide.
    /// </summary>
    public override string FullName => orchestratorName + "." + Name;

    public override string DdlIdentifierName => SsisNameUtilities.GetFormattedSsisIdentifier(FullName);
}
