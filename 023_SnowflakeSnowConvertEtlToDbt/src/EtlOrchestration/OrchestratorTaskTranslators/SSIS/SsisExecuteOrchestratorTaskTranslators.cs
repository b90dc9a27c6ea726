using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

/// <summary>
/// Translator for SSIS external execution orchestrator tasks (execute SSIS package from another package).
/// </summary>
[Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
public class SsisExecuteExternalOrchestratorTaskTranslator
    : SsisExecuteOrchestratorTaskTranslatorBase<SsisExecuteExternalOrchestratorTask>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SsisExecuteExternalOrchestratorTaskTranslator"/> class.
    /// </summary>
    [ImportingConstructor]
    public SsisExecuteExternalOrchestratorTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        ISfCreateProcedureEmitter createProcedureEmitter,
        ITaskVariableWrapperService variableWrapperService,
        ISsisPackageReusabilityTracker reusabilityTracker,
        [Import(AllowDefault = true)] IObjectReferenceCalculator referenceCalculator = null,
        [Import(AllowDefault = true)] IMigrationDataService migrationData = null,
        [Import(AllowDefault = true)] IEtlOrchestrationLocation orchestrationLocation = null
    )
        : base(issueCommentGenerator, createTaskEmitter, variableWrapperService, reusabilityTracker, referenceCalculator, migrationData, orchestrationLocation)
    {
    }

    /// <summary>
    /// Adds EWI specific to external package execution tasks.
    /// Uses the shared IsReferencedPackageReusable(task, context) check.
    /// </summary>
    protected override TStatement? AddTaskSpecificIssues<TStatement>(
        TStatement? executeTaskStatement,
        SsisExecuteExternalOrchestratorTask task,
        IOrchestratorTaskTranslationContext context
    ) where TStatement : class
    {
        // Only external packages get this warning here; a package judged reusable by the shared
        // base check passes through with no issue attached.
        if (!IsReferencedPackageReusable(task, context))
        {
            // The warning is attached to the generated statement rather than raised separately, so
            // the caller must use the returned value and not the argument it passed in.
            return AddTaskIssue(executeTaskStatement, IssueName.SsisPackageConnectionNotReferencedInPackages, task, context);
        }
        
        // A null statement is returned as null when the package is reusable. The base class's
        // handling of the warning path is not shown, so callers should allow for null either way.
        return executeTaskStatement;
    }


}

/// <summary>
/// Translator for SSIS local execution orchestrator tasks (execute SSIS package from the same package).
/// </summary>
[Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
public class SsisExecuteLocalOrchestratorTaskTranslator
    : SsisExecuteOrchestratorTaskTranslatorBase<SsisExecuteLocalOrchestratorTask>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SsisExecuteLocalOrchestratorTaskTranslator"/> class.
    /// </summary>
    [ImportingConstructor]
    public SsisExecuteLocalOrchestratorTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        ITaskVariableWrapperService variableWrapperService,
        ISsisPackageReusabilityTracker reusabilityTracker,
        [Import(AllowDefault = true)] IObjectReferenceCalculator referenceCalculator = null,
        [Import(AllowDefault = true)] IMigrationDataService migrationData = null,
        [Import(AllowDefault = true)] IEtlOrchestrationLocation orchestrationLocation = null
    )
        : base(issueCommentGenerator, createTaskEmitter, variableWrapperService, reusabilityTracker, referenceCalculator, migrationData, orchestrationLocation)
    {
    }
}
