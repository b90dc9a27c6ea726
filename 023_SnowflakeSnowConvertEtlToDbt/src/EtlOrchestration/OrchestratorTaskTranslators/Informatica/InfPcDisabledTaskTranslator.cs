using Zenletia.Common.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica;

/// <summary>
/// Translator for <see cref="InfPcDisabledOrchestratorTask"/>.
///
/// - Workflow mode: the wrapped inner task is translated by its own
///   translator, tagged with the disabled-task issue, and followed by an
///   ALTER TASK ... SUSPEND statement.
/// - Worklet stored-procedure mode: the inner task is dropped and a single
///   <c>SELECT NULL</c> statement tagged with the disabled-task issue is
///   emitted instead.
/// </summary>
[Export(InfPcContractNames.InfPcToDbtAndSnowflakeScripting, typeof(IOrchestratorTaskTranslator))]
public class InfPcDisabledTaskTranslator : OrchestratorTaskTranslator<InfPcDisabledOrchestratorTask, IOrchestratorTaskTranslationContext>
{
    /// <summary>
    /// Built lazily because the translator catalog contains this translator itself; resolving it
    /// eagerly during construction would recurse into the same export.
    /// </summary>
    private readonly Lazy<IReadOnlyDictionary<string, IOrchestratorTaskTranslator>> innerTranslators;
    private readonly IEtlOrchestrationLocation orchestrationLocation;

    [ImportingConstructor]
    public InfPcDisabledTaskTranslator(
        IIssueCommentGenerator issueCommentGenerator,
        [ImportMany(InfPcContractNames.InfPcToDbtAndSnowflakeScripting)] IEnumerable<Lazy<IOrchestratorTaskTranslator>> allTranslators,
        [Import(AllowDefault = true)] IEtlOrchestrationLocation? orchestrationLocation = null
    ) : base(issueCommentGenerator)
    {
        // Falls back to the default location when no IEtlOrchestrationLocation is exported, so the
        // suspend statement always has a schema.
        this.orchestrationLocation = orchestrationLocation ?? EtlOrchestrationLocation.Default;
        // This translator is registered under the same contract, so it is
        // excluded from the inner translator catalog.
        var thisType = GetType();
        // Keys are task type names compared case-insensitively; two translators reporting the same
        // type make ToDictionary throw on first use.
        innerTranslators = new Lazy<IReadOnlyDictionary<string, IOrchestratorTaskTranslator>>(
            () => allTranslators
                .Select(l => l.Value)
                .Where(t => t != this)
                .ToDictionary(t => t.OrchestratorTaskType, StringComparer.OrdinalIgnoreCase)
        );
    }

    /// <summary>
    /// Registers the disabled task's own status in the orchestrator assessment.
    /// </summary>
    protected override void RegisterInitialAssessmentDetails(InfPcDisabledOrchestratorTask task, IOrchestratorTaskTranslationContext context)
    {
        base.RegisterInitialAssessmentDetails(task, context);
        // The disabled wrapper gets its own status entry, separate from whatever the inner
        // translator registers for the inner task.
        context.OrchestratorAssessmentBuilder.RegisterStatus(task.FullName, EtlReplatformStatus.NotReplatformed);
    }

    protected override ISqlStatement CreateSqlStatement(InfPcDisabledOrchestratorTask task, IOrchestratorTaskTranslationContext context)
    {
        // Stored-procedure generation cannot suspend a task, so the inner task is dropped rather
        // than emitted.
        if (IsWorkletStoredProcedureMode(context))
        {
            return EmitSuppressedBodyForWorklet(task, context);
        }

        return EmitSuspendedTaskForWorkflow(task, context);
    }

    private static bool IsWorkletStoredProcedureMode(IOrchestratorTaskTranslationContext context)
        => context.OrchestrationContext is InfPcOrchestrationConversionContext infPcContext &&
           infPcContext.IsGeneratingStoredProcedure;

    private ISqlStatement EmitSuppressedBodyForWorklet(
        InfPcDisabledOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // SELECT NULL keeps the procedure body non-empty while the inner task is dropped.
        var selectBody = Sql.SelectBody(
            null,
            new List<SqlExpr> { Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)) },
            null);
        var selectStatement = Sql.Select(selectBody);
        var withIssue = AddTaskIssue(selectStatement, IssueName.DisabledTaskNotSupported, task, context, task.FullName);
        return Sf.Stat(withIssue);
    }

    private ISqlStatement EmitSuspendedTaskForWorkflow(
        InfPcDisabledOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // A missing translator is a configuration error, so it fails loudly instead of silently
        // omitting the inner task.
        if (!innerTranslators.Value.TryGetValue(task.Inner.TaskType, out var innerTranslator))
        {
            throw new InvalidOperationException(
                $"No translator registered for inner task type '{task.Inner.TaskType}' (disabled task '{task.FullName}'). " +
                "Every concrete InfPcOrchestratorTask must have a corresponding translator exported under InfPcContractNames.InfPcToDbtAndSnowflakeScripting.");
        }

        // Translate is called with the same context, so the inner translator also registers its
        // own assessment details and issues.
        var innerStatement = innerTranslator.Translate(task.Inner, context)
            ?? throw new InvalidOperationException(
                $"Inner translator for '{task.Inner.TaskType}' returned null for disabled task '{task.FullName}'.");

        var statementWithIssue = AddTaskIssue(innerStatement, IssueName.DisabledTaskNotSupported, task, context, task.FullName);
        var alterSuspend = BuildAlterTaskSuspendStatement(task);
        // The issue is attached to the inner statement before compounding, so the comment sits on
        // the created task rather than on the suspend.
        var compoundTransactionBlock = Sql.CompoundStat(new[] { statementWithIssue, alterSuspend });

        return Sf.Stat(compoundTransactionBlock);
    }

    /// <summary>
    /// Only reachable in workflow mode — the worklet path emits its own
    /// <c>SELECT NULL</c> marker via <see cref="EmitSuppressedBodyForWorklet"/>
    /// and never calls this helper.
    /// </summary>
    private ISqlStatement BuildAlterTaskSuspendStatement(InfPcDisabledOrchestratorTask task)
    {
        // Escape any single quotes in the identifier defensively.
        var safeName = task.DdlIdentifierName.Replace("'", "''");
        // The name is embedded inside a string literal for EXECUTE IMMEDIATE, which is why quotes
        // were doubled above.
        var sql = $"ALTER TASK {orchestrationLocation.TaskSchema}.{safeName} SUSPEND";
        return Sql.StatementWithTermination(
            Sql.Execute(
                Sql.ExecuteImmediate(),
                Sql.ExecuteBodyExpr(Sql.LiteralExpr(Sql.Literal(sql)))
            )
        );
    }
}
