// Written for this build from its callers (SsisScriptFileWriteTaskConfigurator and its translator); the first
// commit does not hold this class. Only the members they call are here.
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>An SSIS Script task whose code only writes a text file (the WriteAllText pattern).</summary>
public class SsisScriptFileWriteTask : SsisOrchestratorTask
{
    public SsisScriptFileWriteTask(string name, string refId, SsisScriptFileWrite write,
        IReadOnlyList<SsisEventHandlerTask> eventHandlerTasks, IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyDictionary<string, string> variables, string packageName)
        : base(name, refId, eventHandlerTasks, propertyExpressions, variables, packageName)
    {
        Write = write;
    }

    public override string PlatformTaskType => "Microsoft.ScriptTask";

    public SsisScriptFileWrite Write { get; }
}
