/*
 * Gives assessment tasks that run outside a tree walk a minimal IAssessmentContext: a code model
 * writer, a logger, an issue manager and a settable current item. Issues are reported against the
 * supplied assessment context, or against this object when none is given.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Issues;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

public class PySclTasksContext : IAssessmentContext
{
    public AssessmentState AssessmentState { get; set; } = new();

    public PySclTasksContext(
        ICodeModelWriter codeModelWriter,
        IAssessmentContext assessmentContext,
        ILogger logger,
        IEwiCatalog ewiCatalog)
    {
        Logger = logger;
        // A null assessmentContext makes this object the issue manager's owner, so it reports
        // through this context's own AssessmentState.
        IssueManager = new IssueManager(assessmentContext ?? this, logger, ewiCatalog);
        CodeModelWriter = codeModelWriter;
    }

    public ICodeModelWriter CodeModelWriter { get; set; }

    public IssueManager IssueManager { get; set; }
    public Action<AstSourceBuilder> OverrideInstanceAsFailed { get; set; }

    public ILogger Logger { get; }

    public ContextItem CurrentItem { get; set; }
}
