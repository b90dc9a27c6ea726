using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Snowflake task emitter for SSIS orchestrators. Adds the <c>WHEN</c> guard that takes
/// over SSIS precedence-connector expressions (<c>@Var &gt; 0</c>, <c>@Failed == TRUE</c>)
/// and, when those expressions decide whether a task body runs, prefixes the body with an
/// equivalent early-return guard.
/// </summary>
[Export("SsisToDbt", typeof(ISfCreateTaskEmitter))]
public class SsisSfCreateTaskEmitter : SfCreateTaskEmitter
{
	/// <summary>
	/// Literal argument to SYSTEM$PREDECESSORS_STATE that is combined with any expression condition
	/// in the WHEN clause.
	/// </summary>
	private const string NoneSkipped = "NONE_SKIPPED";

	/// <summary>
	/// How an SSIS task's incoming edges combine expression-only precedence with
	/// outcome-based precedence.
	/// </summary>
	private enum ExpressionOnlyIncoming
	{
		None,
		AcceptsEveryEndState,
		MixedWithOutcome,
	}

	private readonly IIssueCommentGenerator issueCommentGenerator;

	[ImportingConstructor]
	public SsisSfCreateTaskEmitter(
		IObjectTaggingProvider objectTaggingProvider,
		[Import("SsisToDbt")] ITaskConfigJsonGenerator configJsonGenerator,
		IIssueCommentGenerator issueCommentGenerator,
		[Import(AllowDefault = true)] IEtlOrchestrationLocation? orchestrationLocation = null)
		: base(objectTaggingProvider, configJsonGenerator, orchestrationLocation)
	{
		this.issueCommentGenerator = issueCommentGenerator;
	}

	private static SqlEmit Sql => SqlEmit.Instance;

	protected override string GetRootTaskOrchestratorName(
		IEtlOrchestrator orchestrator,
		IOrchestrationConversionContext conversionContext)
	{
		if (orchestrator is DtsxExecutable)
		{
			return conversionContext.GetRootTaskName();
		}

		return base.GetRootTaskOrchestratorName(orchestrator, conversionContext);
	}

	/// <inheritdoc/>
	public override ISqlStatement EmitCreateTaskStatement(
		IOrchestratorTask orchestratorTask,
		IOrchestratorTaskTranslationContext translationContext,
		IEnumerable<ISqlStatement>? sqlStatements = null,
		bool shouldEncapsulate = true)
	{
		var taskDefinition = base.EmitCreateTaskStatement(
			orchestratorTask, translationContext, sqlStatements, shouldEncapsulate);

		// Only a mix of expression-only and outcome-based incoming edges gets the completion-only
		// issue; other tasks keep the base definition unchanged.
		if (ClassifyIncoming(orchestratorTask, translationContext)
		    != ExpressionOnlyIncoming.MixedWithOutcome)
		{
			return taskDefinition;
		}

		translationContext.OrchestratorAssessmentBuilder.RegisterEwi(
			orchestratorTask.FullName, IssueName.SsisPrecedenceIsCompletionOnly, new object[] { orchestratorTask.Name });
		return issueCommentGenerator.AddIssueCommentToSqlNode(
			taskDefinition, (IssueName.SsisPrecedenceIsCompletionOnly, new object[] { orchestratorTask.Name }));
	}

	protected override IEnumerable<ISfCreateTaskOption> GetAdditionalTaskOptions(
		IOrchestratorTask orchestratorTask,
		IOrchestratorTaskTranslationContext translationContext)
	{
		var guard = SsisPrecedenceExpressionGuardBuilder.Plan(
			orchestratorTask,
			translationContext,
			allowTaskWhen: true);
		var condition = guard.WhenCondition;
		// Issue comments go on the WHEN condition only when the plan produced one.
		if (condition is not null)
		{
			foreach (var (issueName, args) in guard.Issues)
			{
				condition = issueCommentGenerator.AddIssueCommentToSqlNode(condition, (issueName, args));
			}
		}

		// When every incoming edge accepts any predecessor end state, the predecessor-state check
		// is ANDed in front of any expression condition.
		if (ClassifyIncoming(orchestratorTask, translationContext)
		    == ExpressionOnlyIncoming.AcceptsEveryEndState)
		{
			condition = Sql.FunctionExpr(
					Sql.SingleNameExpr("SYSTEM$PREDECESSORS_STATE"),
					Sql.ArgumentList(Sql.Argument(Sql.LiteralExpr(NoneSkipped))))
				.AndIfPresent(condition);
		}

		return condition is null
			? Array.Empty<ISfCreateTaskOption>()
			: [SfEmit.Instance.WhenClause(condition)];
	}

	/// <summary>
	/// Classifies the task's incoming edges: no expression-only edge, every edge accepting
	/// every predecessor end state, or expression-only edges mixed with outcome-based ones.
	/// </summary>
	/// <param name="task">The executing task, whose incoming edges decide the outcome.</param>
	/// <param name="context">The translation context carrying the orchestration pipeline.</param>
	/// <returns>The class of the incoming edge set.</returns>
	private static ExpressionOnlyIncoming ClassifyIncoming(
		IOrchestratorTask task,
		IOrchestratorTaskTranslationContext context)
	{
		var edges = context.OrchestratorPipeline?.Edges
			.Where(edge => SSISOrchestratorDagBuilder.IsEdgeTo(edge, task.FullName))
			.ToList() ?? new List<DagEdge<IOrchestratorTask>>();
		// Any list without an expression-only edge, including an empty one, counts as None.
		if (!edges.Any(SSISOrchestratorDagBuilder.IsExpressionOnly))
		{
			return ExpressionOnlyIncoming.None;
		}

		return edges.All(AcceptsEveryEndState)
			? ExpressionOnlyIncoming.AcceptsEveryEndState
			: ExpressionOnlyIncoming.MixedWithOutcome;
	}

	/// <summary>
	/// An edge accepts every end state when it is expression-only, or a completion edge that
	/// carries no expression with it.
	/// </summary>
	private static bool AcceptsEveryEndState(DagEdge<IOrchestratorTask> edge) =>
		SSISOrchestratorDagBuilder.IsExpressionOnly(edge)
		|| (SSISOrchestratorDagBuilder.IsCompletion(edge)
		    && !SSISOrchestratorDagBuilder.IsExpressionOrConstraint(edge));

	/// <summary>
	/// Inserts the equivalent precedence expression guard after the body's leading
	/// declarations, so a SQLScript `RETURN` only skips the body. Untranslated guards
	/// replace the whole list with a blocked branch. Disabled tasks are left unguarded.
	/// </summary>
	protected override ISqlStatement BuildTaskBodyStatement(
		IEnumerable<ISqlStatement> sqlStatements,
		bool shouldEncapsulate,
		IOrchestratorTask? task = null,
		IOrchestratorTaskTranslationContext? context = null)
	{
		var statements = sqlStatements?.ToList() ?? new List<ISqlStatement>();
		// Disabled SSIS tasks keep their body without a guard.
		if (task is not null && context is not null && task is not SsisOrchestratorTask { IsDisabled: true })
		{
			statements = ApplyExpressionGuard(task, context, statements);
		}

		return base.BuildTaskBodyStatement(statements, shouldEncapsulate, task, context);
	}

	/// <summary>
	/// Plans the task's expression guard and applies it to the body statements.
	/// </summary>
	private List<ISqlStatement> ApplyExpressionGuard(
		IOrchestratorTask task,
		IOrchestratorTaskTranslationContext context,
		List<ISqlStatement> statements)
	{
		var guard = SsisPrecedenceExpressionGuardBuilder.Plan(
			task, context, allowTaskWhen: true);
		if (!guard.HasWork || guard.WhenCondition is not null)
		{
			// A WHEN condition already carries the expression.
			RegisterIssues(task, context, guard);
			return statements;
		}

		// An untranslated guard, or one with no body condition, replaces the whole body with a
		// blocked branch rather than an early return.
		if (guard.BlockUntranslated || guard.BodyCondition is null)
		{
			return [Annotate(
				SsisPrecedenceExpressionGuardBuilder.BuildBlockedBranch(statements),
				task, context, guard)];
		}

		// The guard goes after the leading declarations so its RETURN skips only the body, and the
		// guard avoids names those declarations already define.
		var leadingDeclarations = SsisPrecedenceExpressionGuardBuilder
			.LeadingDeclarationCount(statements);
		var result = SsisPrecedenceExpressionGuardBuilder.BuildEarlyReturnGuard(
				guard.BodyCondition,
				guard.ReferencedVariables,
				context.OrchestratorName,
				SsisPrecedenceExpressionGuardBuilder.DeclaredNames(
					statements.Take(leadingDeclarations)))
			.ToList();
		// Issues are registered once: through Annotate on the last guard statement, or directly
		// when the guard produced no statements.
		if (result.Count > 0)
		{
			result[^1] = Annotate(result[^1], task, context, guard);
		}
		else
		{
			RegisterIssues(task, context, guard);
		}

		// A guard declaration sharing a name with a later body declaration would be
		// ambiguous; nest the guard in its own block.
		if (SsisPrecedenceExpressionGuardBuilder.DeclaredNames(result)
		    .Overlaps(SsisPrecedenceExpressionGuardBuilder.DeclaredNames(
			    statements.Skip(leadingDeclarations))))
		{
			result =
			[
				SfEmit.Instance.Stat(
					SqlEmit.Instance.CompoundStat(result.ToArray()),
					semicolon: true)
			];
		}

		statements.InsertRange(leadingDeclarations, result);

		return statements;
	}

	private void RegisterIssues(
		IOrchestratorTask task,
		IOrchestratorTaskTranslationContext context,
		SsisPrecedenceExpressionGuardBuilder.GuardPlan plan)
	{
		foreach (var (issueName, args) in plan.Issues)
		{
			context.OrchestratorAssessmentBuilder.RegisterEwi(task.FullName, issueName, args);
		}
	}

	// Registers the plan's issues and attaches them as comments to a compound statement.
	private ISqlStatement Annotate(
		ISqlStatement statement,
		IOrchestratorTask task,
		IOrchestratorTaskTranslationContext context,
		SsisPrecedenceExpressionGuardBuilder.GuardPlan plan)
	{
		// A statement that can't carry comments still has its issues registered, so the assessment
		// never loses them.
		if (statement is not ISqlCompound compound)
		{
			RegisterIssues(task, context, plan);
			return statement;
		}

		ISqlCompound annotated = compound;
		foreach (var (issueName, args) in plan.Issues)
		{
			context.OrchestratorAssessmentBuilder.RegisterEwi(task.FullName, issueName, args);
			annotated = issueCommentGenerator.AddIssueCommentToSqlNode(annotated, (issueName, args));
		}

		return annotated as ISqlStatement ?? statement;
	}
}
