/*
 * Translates the start task, which produces no SQL of its own. Its only output is assessment data:
 * the base details plus the list of tasks that follow it, recorded through the shared successors
 * helper.
 */
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica;

[Export(
  "InfPcToDbtAndSnowflakeScripting",
  typeof(IOrchestratorTaskTranslator)
)]

public class InfPcStarTaskTranslator : OrchestratorTaskTranslator<InfPcStartExecutionTask, IOrchestratorTaskTranslationContext>
{

  [ImportingConstructor]
  public InfPcStarTaskTranslator(IIssueCommentGenerator issueCommentGenerator)
    : base(issueCommentGenerator)
  {
  }

  protected override void RegisterInitialAssessmentDetails(InfPcStartExecutionTask task, IOrchestratorTaskTranslationContext context)
  {
    base.RegisterInitialAssessmentDetails(task, context);
    InfPcOrchestratorSuccessorsHelper.RegisterSuccessors(task, context);
  }

  protected override ISqlStatement? CreateSqlStatement(
    InfPcStartExecutionTask task,
    IOrchestratorTaskTranslationContext context
  )
  {
    // Returning null means this task adds no statement to the generated orchestration.
    return null;
  }
}
