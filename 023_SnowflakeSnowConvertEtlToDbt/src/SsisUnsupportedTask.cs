// Written for this build from its callers (SsisExecutableConfiguratorRegistry, SsisExecuteSqlTaskConfigurator) and
// its DataStage sibling DsxUnsupportedTask; the first commit does not hold this class. Only the members called are here.
using System.Collections.Generic;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// An SSIS executable no configurator converts; it keeps the executable's XML for the report.
/// </summary>
public class SsisUnsupportedTask : SsisOrchestratorTask, IUnsupportedOrchestratorTask
{
    public SsisUnsupportedTask(string name, string refId, string platformTaskType, string originalTaskCode,
        string packageName)
        : base(name, refId, [], new Dictionary<string, string>(), new Dictionary<string, string>(), packageName)
    {
        PlatformTaskType = platformTaskType;
        OriginalTaskCode = originalTaskCode;
    }

    public override string PlatformTaskType { get; }

    public string OriginalTaskCode { get; }

    public IReadOnlyCollection<IUnsupportedOrchestratorTask> UnsupportedNestedTasks { get; } = [];

    /// <summary>The executable's ref id is its full name; an element without one goes by its name.</summary>
    public static SsisUnsupportedTask CreatePlatformUnsupportedTask(IEtlOrchestratorTask pipelineElement,
        string originalTaskCode, string packageName)
    {
        var name = pipelineElement.GetName();
        var refId = (pipelineElement as DtsxControlFlowExecutable)?.RefId.Value.AsString() ?? name;
        return new SsisUnsupportedTask(name, refId, pipelineElement.GetPlatformTaskType(), originalTaskCode,
            packageName);
    }
}
