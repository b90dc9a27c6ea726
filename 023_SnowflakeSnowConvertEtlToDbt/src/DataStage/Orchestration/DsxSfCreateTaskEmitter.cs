namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// DataStage implementation of <see cref="SfCreateTaskEmitter"/>. Inherits the
/// shared orchestrator wiring and overrides the predecessor clause for the
/// exception handler plus the DataStage-only sequencer <c>WaitOnWarning</c> hook.
/// </summary>
[Export("DataStageToDbt", typeof(ISfCreateTaskEmitter))]
public class DsxSfCreateTaskEmitter : SfCreateTaskEmitter
{
    /// <summary>
    /// The orchestration location is optional; when no export supplies it, MEF passes null and the
    /// base class receives null.
    /// </summary>
    [ImportingConstructor]
    public DsxSfCreateTaskEmitter(
        IObjectTaggingProvider objectTaggingProvider,
        [Import("DataStageToDbt")] ITaskConfigJsonGenerator configJsonGenerator,
        [Import(AllowDefault = true)] IEtlOrchestrationLocation orchestrationLocation = null)
        : base(objectTaggingProvider, configJsonGenerator, orchestrationLocation)
    {
    }

    /// <summary>
    /// The exception handler task is placed after the root task of the DAG; every
    /// other task uses the shared predecessor clause.
    /// </summary>
    protected override ISfCreateTaskOption BuildPredecessorClause(
        IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext)
    {
        // The DataStage Exception Handler is scheduled after the root task
        // instead of after a regular predecessor.
        if (orchestratorTask is DsxExceptionHandlerTask)
        {
            // Emits AFTER with the root task's name, so the handler depends on the root rather
            // than on any sibling step.
            return SfEmit.Instance.AfterClause(Zenletia.Common.AST.Sequence.Create<ISqlName, SqlComma>(
                new ISqlName[] { GetRootTaskName(translationContext) }, null, false));
        }

        // Every task other than the exception handler keeps the shared predecessor rules.
        return base.BuildPredecessorClause(orchestratorTask, translationContext);
    }

    /// <summary>
    /// Extra <c>CREATE TASK</c> options contributed by the DataStage-only sequencer
    /// hooks: a sequencer flagged with <c>WaitOnWarning</c> receives a
    /// <c>WHEN false</c> condition. Other tasks contribute nothing.
    /// </summary>
    protected override IEnumerable<ISfCreateTaskOption> GetAdditionalTaskOptions(
        IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext)
    {
        // Only sequencers with WaitsOnWarning set get a condition; the property pattern also
        // rejects other task kinds.
        if (orchestratorTask is DsxSequencerTask { WaitsOnWarning: true })
        {
            // A WHEN clause whose condition is the literal false, so the task's condition is never
            // true.
            return [SfEmit.Instance.WhenClause(
                SqlEmit.Instance.LiteralExpr(
                    SqlEmit.Instance.Literal(LiteralValue.False)))];
        }

        // An empty sequence, not null, so callers can append it without a check.
        return Array.Empty<ISfCreateTaskOption>();
    }
}
