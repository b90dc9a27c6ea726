// Written for this build from its callers (SsisSequenceContainerConfigurator, its translator and variable wrapper,
// SsisOnErrorHandlerWrapper); the first commit does not hold this class. Only the members they call are here.
using System.Collections.Generic;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// An SSIS Sequence container: its inner tasks and links are walked as a package's are.
/// </summary>
public class SsisSequenceContainerTask : SsisContainerTask
{
    public SsisSequenceContainerTask(string name, string refId, DtsxControlFlowExecutable containerExecutable,
        IReadOnlyDictionary<string, string> propertyExpressions, IReadOnlyDictionary<string, string> variables,
        string packageName, bool isDisabled = false, IReadOnlyList<SsisEventHandlerTask>? eventHandlerTasks = null)
        : base(name, refId, containerExecutable, propertyExpressions, variables, packageName, isDisabled, eventHandlerTasks)
    {
    }

    public override string PlatformTaskType => "STOCK:SEQUENCE";
}
