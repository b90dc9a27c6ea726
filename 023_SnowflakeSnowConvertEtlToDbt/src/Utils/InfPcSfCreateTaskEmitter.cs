using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

[Export("InfPcToDbtAndSnowflakeScripting", typeof(ISfCreateTaskEmitter))]
public class InfPcSfCreateTaskEmitter : SfCreateTaskEmitter
{
    private const string DefaultTaskScheduleTimezone = "America/Toronto";
    private readonly IIssueCommentGenerator issueCommentGenerator;
    private readonly string taskScheduleTimezone;
    private readonly bool isDefaultTimezone;

    // Literal compared against GetPredecessorReturnValue(...) for outgoing link predicates.
    // Values come from the DDL helper: SUCCEEDED, FAILED, SKIPPED.
    private const string SucceededStatus = "SUCCEEDED";
    private const string FailedStatus = "FAILED";
    private const string GetPredecessorReturnValueFunction = "SYSTEM$GET_PREDECESSOR_RETURN_VALUE";
    // Property name on a task property access (Decision.Condition) compared in decision
    // outcome links.
    private const string DecisionConditionPropertyName = "Condition";
    private const string FalseLiteral = "FALSE";
    private const string TrueLiteral = "TRUE";

    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Informatica expression translator used to resolve outgoing link conditions on InfPC tasks.
    /// </summary>
    private readonly InformaticaExpressionTranslator expressionTranslator = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="InfPcSfCreateTaskEmitter"/> class.
    /// </summary>
    /// <param name="objectTaggingProvider"> Object tagging provider </param>
    /// <param name="configJsonGenerator"> Task configuration json generator </param>
    /// <param name="issueCommentGenerator"> Issue comment generator </param>
    /// <param name="taskScheduleTimezone"> Optional IANA timezone for workflow Cron schedules. Defaults to America/Toronto. </param>
    [ImportingConstructor]
    public InfPcSfCreateTaskEmitter(
        IObjectTaggingProvider objectTaggingProvider,
        [Import("InfPcToDbtAndSnowflakeScripting")] ITaskConfigJsonGenerator configJsonGenerator,
        IIssueCommentGenerator issueCommentGenerator,
        [Import("TaskScheduleTimezone", AllowDefault = true)] string? taskScheduleTimezone = null,
        [Import(AllowDefault = true)] IEtlOrchestrationLocation? orchestrationLocation = null)
        : base(objectTaggingProvider, configJsonGenerator, orchestrationLocation)
    {
        this.issueCommentGenerator = issueCommentGenerator;
        // The flag is taken from the raw argument before the fallback is applied, so an explicitly
        // configured zone equal to the default still counts as non-default and gets no
        // implicit-timezone EWI.
        isDefaultTimezone = string.IsNullOrWhiteSpace(taskScheduleTimezone);
        this.taskScheduleTimezone = string.IsNullOrWhiteSpace(taskScheduleTimezone)
            ? DefaultTaskScheduleTimezone
            : taskScheduleTimezone!;
    }

    /// <summary>
    /// Root TASK wrapping: when the workflow imports a parameter file, tags the task with the
    /// parameter import EWI and registers its alias; also surfaces scheduler EWIs (unsupported
    /// schedule or implicit default timezone).
    /// </summary>
    public override ISqlStatement EmitRootCreateTaskStatement(
        IEtlOrchestrator orchestrator,
        IOrchestrationConversionContext conversionContext,
        IEnumerable<ISqlStatement>? sqlStatements = null,
        bool shouldEncapsulate = false)
    {
        var rootTask = base.EmitRootCreateTaskStatement(orchestrator, conversionContext, sqlStatements, shouldEncapsulate);

        // The parameter-file EWI is attached only when the base result is a compound statement;
        // otherwise only the alias and assessment entries are skipped.
        if (rootTask is SqlCompound compound
            && conversionContext is InfPcOrchestrationConversionContext infPcConversionContext
            && infPcConversionContext.HasWorkflowParameterFile)
        {
            var orchestratorName = GetRootTaskOrchestratorName(orchestrator, conversionContext);
            var taskName = FormatRootTaskName(orchestratorName);
            // Alias text registered with the assessment; it is built from the same sanitized name
            // as the task.
            var aliasTaskName = $"public.{taskName}";

            conversionContext.AssessmentInfoBuilder.RegisterEwiEntry(
                orchestratorName, IssueName.TaskWorkflowParameterImport);
            rootTask = (ISqlStatement)issueCommentGenerator.AddIssueCommentToSqlNode(
                compound,
                (IssueName.TaskWorkflowParameterImport, [ ]));

            conversionContext.AssessmentInfoBuilder.RegisterEwiEntry(
                orchestratorName,
                IssueName.ObjectAlias,
                aliasTaskName);
        }

        if (orchestrator is InfPcWorkflow infPcWorkflow && infPcWorkflow.Scheduler.HasValue)
        {
            var schedulerCron = InfPcSchedulerCronBuilder.BuildCronExpression(infPcWorkflow.Scheduler.Value);

            // The scheduler EWI is added only when no Cron could be built and a note exists; the
            // timezone EWI is added only when a Cron is emitted with the default zone.
            if (schedulerCron.Cron is null && schedulerCron.EwiNote is { } note)
            {
                rootTask = issueCommentGenerator.AddIssueCommentToSqlNode(rootTask,
                    (IssueName.TaskWorkflowSchedulerNotSupported, [ note ]));
            }
            else if (schedulerCron.Cron is not null && isDefaultTimezone)
            {
                rootTask = issueCommentGenerator.AddIssueCommentToSqlNode(rootTask,
                    (IssueName.TaskWorkflowTimezoneImplicitDefault, [ taskScheduleTimezone ]));
            }
        }

        return rootTask;
    }

    /// <summary>
    /// Use the InfPc workflow name directly as the Snowflake task name; DAG nodes annotate task
    /// identity separately with source display and stored procedure names.
    /// </summary>
    protected override string FormatRootTaskName(string orchestratorName)
    {
        // Trimmed before sanitizing so surrounding whitespace in the workflow name does not become
        // part of the identifier.
        return EtlNameUtilities.SanitizeIdentifier(orchestratorName.Trim());
    }

    /// <summary>
    /// Workflow-level CREATE TASK options derived from the workflow Informatica <c>&lt;SCHEDULER&gt;</c>,
    /// e.g. <c>USING CRON 0 0 * * *</c>. No option is emitted when the scheduler yields no Cron expression.
    /// </summary>
    protected override IEnumerable<ISfCreateTaskOption> GetRootTaskAdditionalOptions(
        IEtlOrchestrator orchestrator,
        IOrchestrationConversionContext conversionContext)
    {
        if (orchestrator is not InfPcWorkflow infPcWorkflow || !infPcWorkflow.Scheduler.HasValue)
            return [ ];

        var schedulerCron = InfPcSchedulerCronBuilder.BuildCronExpression(infPcWorkflow.Scheduler.Value);

        if (schedulerCron.Cron is null)
            return [ ];

        var usingCronKeyword = Sf.DdlConfigurationKeyword(DdlConfigurationOption.Schedule);
        // The timezone follows the Cron text, for example "USING CRON 0 0 * * * America/Toronto"
        // when none is configured.
        var usingCronValue = Sf.DdlLiteralConfigurationValue(Sql.Literal($"USING CRON {schedulerCron.Cron} {taskScheduleTimezone}"));

        return [ Sf.SimpleDdlConfigurationElement(usingCronKeyword, usingCronValue) ];
    }

    /// <summary>
    /// Adds a Snowflake <c>WHEN</c> clause derived from the InfPc link <c>LinkCondition</c>,
    /// parsed as infExpr and translated to a SQL expression over Task properties.
    /// Returns an empty sequence when no <c>WHEN</c> clause resolves.
    /// </summary>
    protected override IEnumerable<ISfCreateTaskOption> GetAdditionalTaskOptions(
        IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext)
    {
        var whenClause = ResolveWhenExpression(orchestratorTask, translationContext);
        return whenClause is null ? [ ] : [ whenClause ];
    }

    /// <summary>
    /// Resolves the <c>WHEN</c> expression for an InfPc task from every conditional incoming
    /// <c>LinkCondition</c>.
    ///
    /// Combinator rules: conditions are AND-joined when <see cref="InfPcLinkConditionGuardBuilder.TreatsInputLinksAsAnd"/>
    /// is true (single incoming edge or <c>&lt;LINKCONDITION&gt;True&lt;/LINKCONDITION&gt;</c>), OR-joined otherwise
    /// (multi-edge with an explicit <c>True</c> combinator; in that mode every conditional edge
    /// after the first surfaces an EWI).
    /// </summary>
    private SfWhenClause? ResolveWhenExpression(IOrchestratorTask orchestratorTask, IOrchestratorTaskTranslationContext translationContext)
    {
        var pipeline = translationContext.OrchestratorPipeline;
        if (pipeline is null)
            return null;

        // Task identity in edges is compared without regard to case, which matches the
        // case-insensitive lookups used everywhere else in this class.
        var incomingEdges = pipeline.Edges.Where(edge => string.Equals(edge.To.Id, orchestratorTask.Name, StringComparison.OrdinalIgnoreCase));

        // Decision task names are authored in InfPC; the Snowflake-side DDL helpers are
        // materialized per-task with sanitized identifier names. Decision outcome resolution
        // needs the sanitized DdlIdentifierName, not the raw task name.
        var decisionDdlNames = pipeline.Nodes
            .Select(n => n.Element)
            .Select(t => t is IDisabledOrchestratorTask disabled ? disabled.Inner : t)
            .OfType<InfPcDecisionTask>()
            .ToDictionary(
                d => d.Name,
                d => d.DdlIdentifierName.ToUpperInvariant(),
                StringComparer.OrdinalIgnoreCase);

        var conditionalEdges = new List<(DagEdge<IOrchestratorTask> Edge, string Condition)>();
        foreach (var edge in incomingEdges)
        {
            if (!edge.TryGetMetadata("LinkCondition", out string? rawLinkCondition))
                continue;

            if (string.IsNullOrWhiteSpace(rawLinkCondition))
                continue;

            var trimmedCondition = rawLinkCondition.Trim();

            // A link from a disabled task cannot be evaluated at run time; it is reported and left
            // out of the WHEN clause rather than translated.
            if (edge.From.Element is IDisabledOrchestratorTask)
            {
                translationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                    orchestratorTask.FullName,
                    IssueName.TaskPropertyNotSupported,
                    trimmedCondition);
                continue;
            }

            conditionalEdges.Add((edge, trimmedCondition));
        }

        var treatAsAnd = InfPcLinkConditionGuardBuilder.TreatsInputLinksAsAnd(orchestratorTask, pipeline);
        var equalityGatedPredecessors = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        SfWhenClause? linkWhen = null;
        if (conditionalEdges.Count > 0)
        {
            // OR mode needs both an explicit True combinator and at least two conditional edges; a
            // single conditional edge always takes the AND path.
            if (!treatAsAnd && conditionalEdges.Count > 1)
                linkWhen = ResolveOrJoin(conditionalEdges, decisionDdlNames, orchestratorTask, translationContext, equalityGatedPredecessors);
            else
                linkWhen = ResolveAndJoin(conditionalEdges, decisionDdlNames, orchestratorTask, translationContext, equalityGatedPredecessors);
        }

        // The skipped-predecessor gate is applied even when no link condition produced a WHEN
        // clause, so a task can get a WHEN made only of gates.
        return AppendSkippedPredecessorGate(linkWhen, translationContext, incomingEdges, treatAsAnd, equalityGatedPredecessors);
    }

    /// <summary>
    /// Default AND-mode join: translated link conditions are conjoined. Conditions that fail to
    /// translate wrap the combined expression with an EWI each; when nothing translated, an
    /// EWI-wrapped <c>TRUE</c> placeholder is emitted instead.
    /// </summary>
    private SfWhenClause? ResolveAndJoin(
        IReadOnlyList<(DagEdge<IOrchestratorTask> Edge, string Condition)> conditionalEdges,
        IReadOnlyDictionary<string, string> decisionDdlNames,
        IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext,
        ISet<string> equalityGatedPredecessors)
    {
        SqlExpr? combined = null;
        var unsupportedConditions = new List<string>();

        foreach (var (edge, linkCondition) in conditionalEdges)
        {
            if (!TryTranslateLinkWhen(
                    linkCondition,
                    edge,
                    decisionDdlNames,
                    orchestratorTask,
                    translationContext,
                    equalityGatedPredecessors,
                    out var translated))
            {
                unsupportedConditions.Add(linkCondition);
                continue;
            }

            // True with a null fragment means nothing to add, for example a variable-only
            // condition, and unlike a failure it is not reported.
            if (translated is null)
                continue; // variable-only link condition folded into the SKIPPED gate

            combined = InfPcWorkflowLinkSql.CombineAnd(combined, translated);
        }

        // If nothing translated but some conditions failed, a TRUE placeholder carries one EWI per
        // failed condition so the task still runs and every source expression stays visible.
        if (combined is null)
        {
            if (unsupportedConditions.Count == 0)
                return null;

            // With conditions A and B failing, the result is TRUE wrapped with A's EWI, then
            // wrapped again with B's EWI.
            var placeholder = BuildEwiExpression(unsupportedConditions[0]);
            for (var i = 1; i < unsupportedConditions.Count; i++)
                placeholder = WrapWithLinkConditionEwi(placeholder, unsupportedConditions[i]);
            return Sf.WhenClause(placeholder);
        }

        foreach (var condition in unsupportedConditions)
            combined = WrapWithLinkConditionEwi(combined, condition);

        return Sf.WhenClause(combined);
    }

    /// <summary>
    /// OR-mode join (multi-edge with explicit <c>&lt;LINKCONDITION&gt;True&lt;/LINKCONDITION&gt;</c>):
    /// the first conditional edge drives the result; further conditional edges surface an EWI.
    /// </summary>
    private SfWhenClause? ResolveOrJoin(
        IReadOnlyList<(DagEdge<IOrchestratorTask> Edge, string Condition)> conditionalEdges,
        IReadOnlyDictionary<string, string> decisionDdlNames,
        IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext,
        ISet<string> equalityGatedPredecessors)
    {
        // Only the first conditional edge is translated; the order follows the pipeline edge
        // order.
        var (sourceEdge, linkCondition) = conditionalEdges[0];
        SqlExpr? combined = null;
        if (!TryTranslateLinkWhen(
                linkCondition,
                sourceEdge,
                decisionDdlNames,
                orchestratorTask,
                translationContext,
                equalityGatedPredecessors,
                out combined))
        {
            combined = BuildEwiExpression(linkCondition);
        }

        for (var i = 1; i < conditionalEdges.Count; i++)
        {
            var nextCondition = conditionalEdges[i].Condition;
            translationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                orchestratorTask.FullName,
                IssueName.TaskPropertyNotSupported,
                nextCondition);

            // combined can be null here when the first condition was variable-only; in that case
            // the next condition starts a fresh TRUE placeholder.
            combined = combined is null
                ? BuildEwiExpression(nextCondition)
                : WrapWithLinkConditionEwi(combined, nextCondition);
        }

        return combined is null ? null : Sf.WhenClause(combined);
    }

    /// <summary>
    /// Tries to turn one link <c>infExpr</c> string into a WHEN-clause expression.
    /// </summary>
    /// <returns>
    /// <c>true</c> when the caller should continue (translated fragment or <c>null</c> to skip, e.g. variable-only);
    /// <c>false</c> when the link should be reported as an EWI for the consumer.
    /// </returns>
    private bool TryTranslateLinkWhen(
        string linkCondition,
        DagEdge<IOrchestratorTask> edge,
        IReadOnlyDictionary<string, string> decisionDdlNames,
        IOrchestratorTask orchestratorTask,
        IOrchestratorTaskTranslationContext translationContext,
        ISet<string> equalityGatedPredecessors,
        out SqlExpr? whenExpression)
    {
        whenExpression = null;

        var parser = new InfExprParser();
        var ast = parser.ParseExpr(linkCondition);

        if (ast is null)
        {
            translationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                orchestratorTask.FullName,
                IssueName.TaskPropertyNotSupported,
                linkCondition);
            return false;
        }

        // A plain status comparison is tried before the general translator so it binds to the
        // predecessor's DDL name.
        if (TryBuildStatusGate(ast, edge, equalityGatedPredecessors, out var statusGate))
        {
            whenExpression = statusGate;
            return true;
        }

        // Variable-only links pair with a matching constant ($$NAME = 'value') that a
        // downstream sibling already covers — skip rather than emit an always-true EWI.
        // Handled here because the mixed split below would otherwise
        // leave the variable side as filler next to the SKIPPED gate.
        if (InfPcLinkConditionGuardBuilder.IsVariableOnlyCondition(ast))
            return true;

        // For a status-and-variable mix, only the status side becomes the gate and the variable
        // side is dropped. If the status side does not match, the whole condition is reported.
        if (InfPcLinkConditionGuardBuilder.TrySplitMixedStatusAndVariable(ast, out var statusSide, out var variableSide))
        {
            if (TryBuildStatusGate(statusSide!, edge, equalityGatedPredecessors, out var splitStatusGate))
            {
                whenExpression = splitStatusGate;
                return true;
            }

            translationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                orchestratorTask.FullName,
                IssueName.TaskPropertyNotSupported,
                linkCondition);
            return false;
        }

        // Only decision-outcome resolution and issue reporting are wired; variables and parameters
        // are null because link conditions are translated without a session or mapping scope.
        var context = new InformaticaExpressionTranslator.TranslationContext(
            functionRenamings: InformaticaFunctionMappings.FunctionMappings,
            issueReporter: (compound, issueName, args) =>
            {
                translationContext.OrchestratorAssessmentBuilder.RegisterEwi(orchestratorTask.FullName, issueName, args);
                return compound;
            },
            isControlFlowContext: true,
            decisionDdlNameResolver: decisionTaskName => ResolveDecisionDdlName(decisionTaskName, edge, decisionDdlNames),
            orchestratorName: translationContext.OrchestratorName,
            folderName: (orchestratorTask as InfPcOrchestratorTask)?.FolderName);

        // Translator failures of these two kinds are turned into an EWI for this link, so one bad
        // condition does not stop conversion of the workflow.
        try
        {
            whenExpression = expressionTranslator.Translate(ast, context);
            return true;
        }
        catch (UnsupportedTaskPropertyException)
        {
            translationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                orchestratorTask.FullName,
                IssueName.TaskPropertyNotSupported,
                linkCondition);
            return false;
        }
        catch (InvalidOperationException)
        {
            translationContext.OrchestratorAssessmentBuilder.RegisterEwi(
                orchestratorTask.FullName,
                IssueName.TaskPropertyNotSupported,
                linkCondition);
            return false;
        }
    }

    /// <summary>
    /// Resolver hook that the expression translator uses to look up a decision outcome
    /// via its sanitized Snowflake-side DDL helper function/table name.
    /// </summary>
    private string? ResolveDecisionDdlName(
        string decisionTaskName,
        DagEdge<IOrchestratorTask> edge,
        IReadOnlyDictionary<string, string> decisionDdlNames)
    {
        // A decision outcome resolves only when the referenced decision is this edge's own source;
        // a reference to any other decision yields null for the translator to handle.
        if (!string.Equals(edge.From.Id, decisionTaskName, StringComparison.OrdinalIgnoreCase))
            return null;
        return decisionDdlNames.TryGetValue(decisionTaskName, out var ddlName) ? ddlName : null;
    }

    /// <summary>
    /// Builds an EWI-wrapped TRUE placeholder, used when no translated WHEN expression is available.
    /// </summary>
    private SqlExpr BuildEwiExpression(string linkCondition)
    {
        var placeholder = Sql.SingleNameExpr(TrueLiteral);
        return WrapWithLinkConditionEwi(placeholder, linkCondition);
    }

    /// <summary>
    /// EWI-wraps any <see cref="SqlExpr"/> tagged with the link-condition issue so consumers
    /// see the original legacy expression wherever the metadata-driven fallback path emits.
    /// </summary>
    private SqlExpr WrapWithLinkConditionEwi(SqlExpr expr, string condition)
    {
        return issueCommentGenerator.AddIssueCommentToSqlNode(expr, (IssueName.TaskPropertyNotSupported, [ condition ]));
    }

    /// <summary>
    /// Appends a not-SKIPPED gate for every active predecessor whose own incoming link condition
    /// is variable-only and that is not already gated by an equality status comparison.
    /// </summary>
    private SfWhenClause? AppendSkippedPredecessorGate(
        SfWhenClause? linkWhen,
        IOrchestratorTaskTranslationContext translationContext,
        IEnumerable<DagEdge<IOrchestratorTask>> incomingEdges,
        bool treatAsAnd,
        ISet<string> equalityGatedPredecessors)
    {
        var activeIncoming = incomingEdges
            .Where(edge => edge.From.Element is not IDisabledOrchestratorTask)
            .ToList();

        // AND gate on every variable-only predecessor even with multiple incoming links:
        // the combined BCP gate exposes one predecessor statement,
        // so per-link matching statuses cannot be attributed. Only skip the gate for OR mode
        // (multiple links, explicit True combinator), where OR semantics must not be overridden.
        if (!treatAsAnd && activeIncoming.Count > 1)
            return linkWhen;

        SqlExpr? gate = linkWhen?.Expression;

        foreach (var incomingEdge in activeIncoming)
        {
            var predecessor = incomingEdge.From.Element;
            if (!InfPcLinkConditionGuardBuilder.HasVariableOnlyIncomingCondition(predecessor, translationContext))
                continue;

            // Upper-cased so it matches the names recorded by TryBuildStatusGate, which
            // upper-cases the same DdlIdentifierName.
            var predecessorDdlName = predecessor.DdlIdentifierName.ToUpperInvariant();
            // A predecessor already compared with '=' against a status cannot be SKIPPED when that
            // comparison holds, so a second gate would be redundant.
            if (equalityGatedPredecessors.Contains(predecessorDdlName))
                continue;

            var predecessorNotSkipped = BuildPredecessorNotSkipped(predecessorDdlName);
            gate = InfPcWorkflowLinkSql.CombineAnd(gate, predecessorNotSkipped);
        }

        if (gate is null)
            return null;

        // When no gate was appended, gate is still the original expression object, so the existing
        // clause is reused instead of building an identical one.
        if (linkWhen is not null && ReferenceEquals(gate, linkWhen.Expression))
            return linkWhen;

        return Sf.WhenClause(gate);
    }

    /// <summary>
    /// <c>SYSTEM$GET_PREDECESSOR_RETURN_VALUE('&lt;ddl name&gt;') &lt;&gt; 'SKIPPED'</c>.
    /// </summary>
    private SqlExpr BuildPredecessorNotSkipped(string predecessorDdlName)
    {
        var kw = Sql.SingleNameExpr(GetPredecessorReturnValueFunction);
        var args = Sql.ArgumentList(new[] {
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(predecessorDdlName)))
        });
        var fcall = Sql.FunctionExpr(kw, args);
        return Sql.Different(fcall, Sql.LiteralExpr(Sql.Literal("SKIPPED")));
    }

    /// <summary>
    /// When an outgoing link tests this task's status or an incoming link condition is
    /// variable-only, the body is wrapped so it sets its own success/failure return value;
    /// otherwise the base body is used.
    /// </summary>
    protected override ISqlStatement BuildTaskBodyStatement(
        IEnumerable<ISqlStatement>? sqlStatements,
        bool shouldEncapsulate,
        IOrchestratorTask? task = null,
        IOrchestratorTaskTranslationContext? context = null)
    {
        if (task is not null && context is not null)
        {
            var statusBranch = TryGetStatusBranchInfo(task, context, out var swallowFailure);
            var variableOnly = InfPcLinkConditionGuardBuilder.HasVariableOnlyIncomingCondition(task, context);
            
            // Wrapping is needed whenever a successor reads this task's return value: either
            // through a status branch, or through the not-SKIPPED gate added for variable-only
            // links.
            if (statusBranch || variableOnly)
            {
                var bodyStatements = PrependRunContextIfNeeded(sqlStatements, task, context);
                return WrapBodyWithStatusReturnValue(bodyStatements, swallowFailure);
            }
        }

        return base.BuildTaskBodyStatement(sqlStatements, shouldEncapsulate, task, context);
    }

    /// <summary>
    /// Skip the shared <c>BuildDbtVarsJsonUDF</c> prelude when the task has a variable-only
    /// incoming condition but the body does not name that routine.
    /// </summary>
    protected override bool ShouldPrependRunContext(
        IReadOnlyList<ISqlStatement> statements,
        IOrchestratorTask? task,
        IOrchestratorTaskTranslationContext? context = null)
    {
        // Returning false here only skips the prelude; in every other case the base rule decides.
        if (task is not null
            && context is not null
            && InfPcLinkConditionGuardBuilder.HasVariableOnlyIncomingCondition(task, context)
            && !SfCreateTaskEmitter.BodyNamesRoutine(statements, "public.BuildDbtVarsJsonUDF"))
        {
            return false;
        }

        return base.ShouldPrependRunContext(statements, task, context);
    }

    /// <summary>
    /// Detects an outgoing link <c>GetPredecessorReturnValue(&lt;ddl&gt;) = '&lt;status&gt;'</c>
    /// and determines whether the task procedure must swallow failures with an EXCEPTION WHEN OTHER.
    /// </summary>
    private bool TryGetStatusBranchInfo(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context,
        out bool swallowFailure)
    {
        swallowFailure = false;
        var pipeline = context.OrchestratorPipeline;
        if (pipeline is null)
            return false;

        var outgoingEdges = pipeline.Edges.Where(edge =>
            string.Equals(edge.From.Id, task.Name, StringComparison.OrdinalIgnoreCase));

        var hasStatusBranch = false;
        foreach (var edge in outgoingEdges)
        {
            if (!edge.TryGetMetadata("LinkCondition", out string? raw) || string.IsNullOrWhiteSpace(raw))
                continue;

            // A condition that cannot be parsed is ignored here; the incoming side reports it when
            // the successor is translated.
            var ast = new InfExprParser().ParseExpr(raw.Trim());
            if (ast is null)
                continue;

            if (!TryGetOutgoingStatusComparison(ast, out var status, out var negate))
                continue;

            hasStatusBranch = true;

            // Outcome is "taken when FAILED equals the negate flag": = 'SUCCEEDED' gives false ==
            // false, so true; <> 'FAILED' gives true == true, so true. Only = 'FAILED' or <>
            // 'SUCCEEDED' leave it false, and those require the body to report FAILED instead of
            // raising, so failure must be swallowed.
            var equalsOutcome = string.Equals(status, FailedStatus, StringComparison.Ordinal) == negate;
            if (!equalsOutcome)
            {
                swallowFailure = true;
            }
        }

        foreach (var node in pipeline.Nodes)
        {
            if (node.Element is not InfPcDecisionTask decision
                || string.IsNullOrWhiteSpace(decision.ConditionExpression))
            {
                continue;
            }

            Snowflake.SnowConvert.InfExpr.AST.InfExprExpression parsedCondition;
            try
            {
                // The parse result is null-forgiven here but checked below; a parser exception
                // skips the decision instead of aborting body generation.
                parsedCondition = new InfExprParser().ParseExpr(decision.ConditionExpression.Trim())!;
            }
            catch (Exception)
            {
                continue;
            }

            if (parsedCondition is not null
                && InfPcStatusCondition.ReferencesTask(parsedCondition, task.Name, out var statusEquals))
            {
                // Decisions that cannot be reached from this task never observe its return value,
                // so they neither mark a status branch nor force swallowing.
                if (!pipeline.HasPath(task.Name, node.Id))
                    continue;

                hasStatusBranch = true;

                // A decision that tests this task's status for equality, or that is reached from
                // it only through unconditional links and has a branch for a false outcome, can
                // only see a failure if the task returns FAILED rather than aborting.
                if (statusEquals
                    || (pipeline.HasPath(task.Name, node.Id, IsUnconditional)
                        && HasFalseOutcomeBranch(pipeline, node.Id)))
                {
                    swallowFailure = true;
                }
            }
        }

        return hasStatusBranch;
    }

    /// <summary>
    /// Edge without <c>LinkCondition</c> metadata (InfPC <c>&lt;LINKCONDITION&gt;True&lt;/LINKCONDITION&gt;</c>
    /// on the outgoing link). Only the negative branch of a status test uses this — e.g.
    /// <c>GetPredecessorReturnValue(...) != 'FAILED'</c> with a plain-True ON_SUCCESS edge.
    /// </summary>
    private static bool IsUnconditional(DagEdge<IOrchestratorTask> edge)
    {
        // Blank metadata is treated the same as missing metadata.
        return !edge.TryGetMetadata("LinkCondition", out string? raw) || string.IsNullOrWhiteSpace(raw);
    }

    /// <summary>
    /// True when the decision has an unconditional outgoing link, or one taken when its
    /// condition is false (<c>...Condition = FALSE</c> or <c>...Condition &lt;&gt; TRUE</c>).
    /// </summary>
    private static bool HasFalseOutcomeBranch(DagPipeline<IOrchestratorTask> pipeline, string decisionId)
    {
        foreach (var edge in pipeline.Edges)
        {
            if (!string.Equals(edge.From.Id, decisionId, StringComparison.OrdinalIgnoreCase))
                continue;

            // A missing or blank condition counts as an unconditional link, which also runs on a
            // false outcome.
            if (!edge.TryGetMetadata("LinkCondition", out string raw) || string.IsNullOrWhiteSpace(raw))
                return true;

            var parsed = new InfExprParser().ParseExpr(raw.Trim());
            if (parsed is not InfExprBinaryOperation binary
                || binary.Left is not InfExprTaskPropertyAccess taskProperty
                || binary.Right is not InfExprIdAccess idAccess
                || !string.Equals(taskProperty.PropertyName.Text, DecisionConditionPropertyName, StringComparison.OrdinalIgnoreCase)
                || !string.Equals(
                    InfPcNameUtilities.StripVariablePrefix(taskProperty.TaskRef.Text),
                    decisionId,
                    StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var unwrappedRight = idAccess.Id.Text.Trim();
            // '= FALSE' and '<> TRUE' (in any of the three not-equal spellings) both select the
            // false branch; any other operator does not qualify.
            string? literal = binary switch
            {
                InfExprEqualsThan => FalseLiteral,
                InfExprNotEqualToThan or InfExprDifferent or InfExprCaretNotEqualToThan => TrueLiteral,
                _ => null
            };

            if (literal is not null && string.Equals(unwrappedRight, literal, StringComparison.OrdinalIgnoreCase))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Builds <c>SYSTEM$GET_PREDECESSOR_RETURN_VALUE('&lt;ddl&gt;') = '&lt;status&gt;'</c>, or
    /// <c>&lt;&gt;</c> when the matched comparison is negated; equality gates record the predecessor.
    /// </summary>
    private bool TryBuildStatusGate(
        InfExprExpression ast,
        DagEdge<IOrchestratorTask> edge,
        ISet<string> equalityGatedPredecessors,
        out SqlExpr? whenExpression)
    {
        whenExpression = null;
        if (!TryMatchStatusPattern(ast, out var status, out var negate))
            return false;
        // The status gate always names the edge's source task, whatever task name appears inside
        // the legacy expression.
        var predecessorDdlName = edge.From.Element.DdlIdentifierName.ToUpperInvariant();
        var kw = Sql.SingleNameExpr(GetPredecessorReturnValueFunction);
        var args = Sql.ArgumentList(new[] {
            Sql.Argument(Sql.LiteralExpr(Sql.Literal(predecessorDdlName)))
        });
        var fcall = Sql.FunctionExpr(kw, args);
        var statusLit = Sql.LiteralExpr(Sql.Literal(status));
        // Only equality gates are recorded; a '<>' comparison still holds for SKIPPED, so that
        // predecessor still needs the not-SKIPPED gate.
        if (!negate)
            equalityGatedPredecessors.Add(predecessorDdlName);
        whenExpression = negate ? Sql.Different(fcall, statusLit) : Sql.Eql(fcall, statusLit);
        return true;
    }

    /// <summary>
    /// Matches <c>GetPredecessorReturnValue(Task) = 'SUCCEEDED'</c> or
    /// <c>GetPredecessorReturnValue(Task) &lt;&gt; 'FAILED'</c>.
    /// </summary>
    private static bool TryMatchStatusPattern(InfExprExpression ast, out string status, out bool negate)
    {
        return InfPcStatusCondition.TryMatchComparison(ast, out _, out status, out negate);
    }

    /// <summary>
    /// Detects <c>GetPredecessorReturnValue(Task) = 'SUCCEEDED'</c> (succeeded-only branch),
    /// <c>GetPredecessorReturnValue(Task) &lt;&gt; 'FAILED'</c> (failure swallowed), or the same
    /// when combined with a $$ variable check (only status part participates).
    /// </summary>
    private static bool TryGetOutgoingStatusComparison(InfExprExpression ast, out string status, out bool negate)
    {
        if (TryMatchStatusPattern(ast, out status, out negate))
            return true;

        if (InfPcLinkConditionGuardBuilder.TrySplitMixedStatusAndVariable(ast, out var statusSide, out _)
            && TryMatchStatusPattern(statusSide!, out status, out negate))
        {
            return true;
        }

        // On failure the out values are reset, because the split attempt may have partly assigned
        // them.
        status = string.Empty;
        negate = false;
        return false;
    }

    /// <summary>
    /// Sets <c>procedureResult</c>: <c>RETURN 'SUCCEEDED'</c> on the success path, <c>RETURN 'FAILED'</c>
    /// in <c>EXCEPTION WHEN OTHER</c> (body must exist or downstream consumes NULL). When
    /// <paramref name="swallowFailure"/> is false, failures propagate.
    /// </summary>
    private ISqlStatement WrapBodyWithStatusReturnValue(IEnumerable<ISqlStatement>? statements, bool swallowFailure)
    {
        // The SUCCEEDED return value is appended after the body, so it is set only when every
        // statement before it finishes without error.
        var bodyStatements = (statements?.ToArray()) ?? [ ];
        var successStatements = bodyStatements
            .Append(InfPcWorkflowLinkSql.BuildSetReturnValueStatement(SucceededStatus))
            .ToArray();

        // Without swallowing, an error leaves the return value unset and the task fails, which
        // successors that test only SUCCEEDED rely on.
        if (!swallowFailure)
        {
            var compoundWithHandlers = Sql.CompoundStat(successStatements);
            return Sf.Stat(compoundWithHandlers, true);
        }

        var othersCondition = Sf.ExceptionOther();
        var exceptionHandler = Sql.ExceptionHandler(
            true,
            Sequence.Create<SqlExceptionCondition, SqlComma>(othersCondition),
            true,
            new ISqlStatement[] { InfPcWorkflowLinkSql.BuildSetReturnValueStatement(FailedStatus) });
        var exceptionHandlerSection = Sql.ExceptionHandlerSection(
            DeclareOrExceptionKeyword.Exception,
            null,
            @for: false,
            new[] { exceptionHandler });

        // The handler sets FAILED and ends the block normally, so the task reports a failure
        // status instead of failing.
        return Sf.Stat(Sf.CompoundStat(null, successStatements, exceptionHandlerSection), true);
    }
}
