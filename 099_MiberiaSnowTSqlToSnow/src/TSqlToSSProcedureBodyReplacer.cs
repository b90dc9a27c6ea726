using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Snow.TSqlToSnow.Synonyms;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using SqlSource = Miberia.Transact.Sql.Ast.TSqlRoutineBody;
using SqlTarget = Miberia.AnsiSql.AST.SqlRoutineBody;

namespace Miberia.Snow.TSqlToSnow
{
	[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
	[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
	public class TSqlToSSProcedureBodyReplacer : TSqlSingleReplaceAstDelegate<TSqlRoutineBody, SqlRoutineBody, TSqlToSnowContext>
	{
		private const string GotoMainProcedureName = "SC_PROCESS";
		private const string GotoReturnVariableName = "SC_EXIT_CODE";

		private readonly TSqltoSSCompoundHandler CompoundHandler;
		private readonly ITSqlSynonymTransformerManager synonymTransformer;

		/// <summary>
		/// True when the routine body carries a declared BEGIN...END block: the source-language
		/// equivalent of a SNOWFLAKE/SCRIPT body block, which is what the procedure handler detects
		/// (HasBodyBlockAsLastStatement via GetDeclaredBodyBlock), not what it synthesises.
		/// </summary>
		private static bool HasDeclaredBodyBlock(SqlSource node, TSqlToSnowContext context)
		{
			var originalNode = TSqlOriginalNodeUtils.GetOriginal(context.OriginalNode, node);
			return TSqlRoutineBodyHelper.GetDeclaredBodyBlock(originalNode) is not null;
		}

		public override PriorityLevel SCPriority => PriorityLevel.HighestPriority;

		/// <summary>
		/// Initializes a new instance of the <see cref="TSqlToSSProcedureBodyReplacer"/>.
		/// </summary>
		[ImportingConstructor]
		public TSqlToSSProcedureBodyReplacer(
			[Import(AllowDefault = true)] TSqltoSSCompoundHandler compoundHandler,
			ITSqlSynonymTransformerManager synonymTransformer)
			=> (this.CompoundHandler, this.synonymTransformer) = (compoundHandler, synonymTransformer);

		protected override void BeforeChildren(SqlSource node, TSqlToSnowContext ctx)
		{
			// Per-body state is reset here because the context is shared across bodies; values
			// left from an earlier body would change how this one is converted.
			ctx.DynamicProcedureCallIndex = 0;
			MarkDynamicProcedureMultipleResultContract(node, ctx);
			ctx.DontExecuteVariable.Clear();
			ctx.InlinedDynamicSqlSourceVariables.Clear();
			ctx.ParameterizedStatementBlocks.Clear();
			ctx.NestedCapturedResultSetCount = 0;
			ctx.ResultSetAssignedConditionally = false;
			ctx.ValuelessSourceReturns.Clear();
			ctx.ScalarReturns.Clear();

			// A new dictionary is created instead of cleared, so anything that still holds the
			// previous body's dictionary keeps it unchanged.
			ctx.VariablesWithSelect = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
			ctx.VariableStringTemplates.Clear();
			// Only cursors passed as OUTPUT to a call whose procedure resolves are collected; a
			// call the synonym transformer cannot resolve does not mark its cursor.
			ctx.CursorVariablesUsedAsOutParameters = CollectCursorsBoundByOutputArguments(node, ctx);
			// A previous body in a multi-body statement must not leak its bind state into this
			// one: a dynamic SQL call compiled after it would pull in parameter declarations
			// of cursors that are not in this body's declaration section.
			TSqlToSSCursorBindingUtils.ClearBindArguments(ctx);
			ctx.GotoReturnValueVariable = GotoReturnVariableName;
			// A previous body or statement block must not leak scope state into this one:
			// lock_timeout is tagged when the procedure body is replaced, date_format during the
			// body's own statements - wrapping a body with inherited state would re-wrap a
			// procedure or block that translated nothing itself.
			ctx.ProcedureScopesLockTimeout = false;
			ctx.ProcedureScopesDateInputFormat = false;

			var isLabeledBlock = false;
			var hasAnyGoto = false;
			try
			{
				// The GOTO shape analysis below must all be done before children are converted,
				// since the statement handlers read these context flags while they run.
				hasAnyGoto = TSqlDecorations.IsProcedureWithGoto(node, ctx.ItemInstance);

				// Backward shapes first: a GOTO running back to a label must not be claimed as the
				// forward shape. Claimed labels are then excluded from the forward collection,
				// so a procedure mixing both shapes only gets the others.
				Dictionary<string, int> backwardGotoLoopLabels = null;
				if (hasAnyGoto)
				{
					// Backward loop labels are found first with nothing claimed yet, so a GOTO
					// running back to a label is never mistaken for a forward section.
					backwardGotoLoopLabels = TSqlBackwardGotoLoopShape.Collect(node, new HashSet<string>());
				}

				// The labeled-block translation is used only when there is a GOTO, a label that is
				// not a loop label, and no backward jump among the section labels.
				isLabeledBlock = hasAnyGoto && HasLabels(node, backwardGotoLoopLabels)
					&& !ContainsBackwardGoto(node, backwardGotoLoopLabels);

				// Flat RETURN-under-GOTO procedure: each RETURN is a real exit and GOTO edges are
				// forward skips, so rows after the last label chunk still belong to the caller.
				TSqlForwardGotoSkipClaim forwardSkipClaim = null;
				var loopLabels = backwardGotoLoopLabels;
				if (isLabeledBlock)
				{
					// A flat body where each RETURN is a real exit and GOTOs only skip forward is
					// taken as a forward skip instead; the backward loop labels are dropped in
					// that case.
					var flatReturnSkipClaim = TSqlForwardGotoSkipShape.CollectRowReturningIfElseSections(node);
					if (flatReturnSkipClaim is not null && !flatReturnSkipClaim.IsEmpty)
					{
						isLabeledBlock = false;
						forwardSkipClaim = flatReturnSkipClaim;
						loopLabels = new Dictionary<string, int>();
					}
				}

				if (isLabeledBlock)
				{
					TSqlDecorations.SetIsProcedureWithGotoLabel(node, ctx.ItemInstance);
					ctx.GotoDecomposedLabelNames = CollectTopLevelLabelNames(node);
				}
				else
				{
					ctx.GotoDecomposedLabelNames = null;

					// Forward shape second, over the labels the backward shapes left unclaimed.
					if (hasAnyGoto && forwardSkipClaim is null)
					{
						// The callback lets the forward collection re-check backward loops against
						// the labels it has claimed so far.
						forwardSkipClaim = TSqlForwardGotoSkipShape.Collect(node,
							claimed => TSqlBackwardGotoLoopShape.Collect(node, claimed));
						// Backward loops are collected again over the labels the forward shape
						// claimed, so one label is never handled by both shapes.
						loopLabels = TSqlBackwardGotoLoopShape.Collect(node, forwardSkipClaim.Labels);
					}
				}

				ctx.GotoForwardSkipClaim = forwardSkipClaim;
				ctx.GotoBackwardLoopLabels = loopLabels;
				// The BEGIN TRY...CATCH exit shape is only judged once the other shapes are settled:
				// their labels must not be claimed as an exit block.
				ctx.GotoTryExitLabelClaim = null;
				if (hasAnyGoto && !isLabeledBlock)
				{
					ctx.GotoTryExitLabelClaim = TSqlTryExitLabelShape.Collect(
						TSqlDecorations.GetTryExitLabelCandidates(node, ctx.ItemInstance),
						label => forwardSkipClaim?.ContainsLabel(label) == true || loopLabels?.ContainsKey(label) == true);
				}
				if (hasAnyGoto)
				{
					ctx.GotoNestedLabelNames = CollectNestedLabelNames(node);
				}
				else
				{
					ctx.GotoNestedLabelNames = null;
				}
			}
			catch (System.Exception)
			{
				isLabeledBlock = false;
				ctx.GotoDecomposedLabelNames = null;
				ctx.GotoNestedLabelNames = null;
				ctx.GotoBackwardLoopLabels = null;
				ctx.GotoForwardSkipClaim = null;
				ctx.GotoTryExitLabelClaim = null;
			}
			ctx.IsInsideProcedureWithGotoLabel = isLabeledBlock;
			ctx.IsInsideProcedureWithAnyGoto = hasAnyGoto;
			// The count is taken only after the GOTO state is set and before children run, so
			// handlers converting child SELECTs see it.
			ctx.ProcedureResultSetCount = CountResultSetsFromSource(node, ctx);

			base.BeforeChildren(node, ctx);
		}

		private ISet<string> CollectCursorsBoundByOutputArguments(SqlSource node, TSqlToSnowContext ctx)
		{
			var cursorsToConvert = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

			foreach (var (cursorName, callStatements) in TSqlDecorations.GetCursorVariablesUsedAsOutputParameters(node, ctx.ItemInstance))
			{
				var usedAsOutputOnConvertedCall = callStatements.Any(call =>
					synonymTransformer.ResolveExecutedProcedure(call, ctx.SymbolResolver) != null);

				if (usedAsOutputOnConvertedCall)
					cursorsToConvert.Add(cursorName);
			}

			return cursorsToConvert;
		}

		/// <summary>
		/// Flags a procedure as multiple-result capable when its source result sets together with
		/// the dynamic procedure calls it executes add up to more than one, before any body is
		/// converted.
		/// </summary>
		private static void MarkDynamicProcedureMultipleResultContract(SqlSource node, TSqlToSnowContext context)
		{
			var sourceSetCount = TSqlDecorations.GetProcedureResultsetCount(node, context.ItemInstance);

			// A negative count from the decorations means the result sets are unknown, and the
			// contract is left unmarked.
			if (sourceSetCount < 0 || TSqlRoutineBodyHelper.GetStatements(node) is not { } enclosingStatements)
				return;

			// A dynamic-procedure callee with no SELECT of its own still yields one result set
			// through its callee dispatch, so it counts as one.
			if (sourceSetCount is 0 && TSqlDecorations.IsDynamicProcedureCallee(node, context.ItemInstance))
			{
				sourceSetCount = 1;
			}

			// An explicit scalar RETURN already carries the contract.
			if (TSqlDecorations.HasProcedureExplicitScalarReturn(node, context.ItemInstance))
				return;

			// Only top-level EXEC statements that the dynamic-procedure replacer can transform add
			// to the count; the loop stops at the first one that pushes the total past one.
			foreach (var statement in enclosingStatements)
			{
				if (statement is not TSqlStat { Stat: SqlExecute executeStat }
					|| !TSqlDynamicProcedureExecuteReplacer.CanTransform(executeStat, context))
				{
					continue;
				}

				if (++sourceSetCount > 1)
				{
					TSqlDecorations.MarkDynamicProcedureMultipleResultContract(node, context.ItemInstance);
					return;
				}
			}
		}

		protected override void AfterChildren(SqlSource node, TSqlToSnowContext ctx)
		{
			// The GOTO flags are cleared after the children, so a later body in the same statement
			// does not see this body's GOTO analysis.
			ctx.VariablesWithSelect = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
			ctx.VariableStringTemplates.Clear();
			ctx.IsInsideProcedureWithGotoLabel = false;
			ctx.IsInsideProcedureWithAnyGoto = false;
			ctx.GotoNestedLabelNames = null;
			ctx.GotoBackwardLoopLabels = null;
			ctx.GotoTryExitLabelClaim = null;
			ctx.ProcedureResultSetCount = 0;
		}

		private static int CountResultSetsFromSource(SqlSource node, TSqlToSnowContext ctx)
		{
			var intentCount = TSqlDecorations.GetProcedureResultsetCount(node, ctx.ItemInstance);

			if (TSqlRoutineBodyHelper.GetStatements(node) is not { } statements)
				return intentCount;

			var executeWithSelectCount = CountExecuteStatementsWithReturnValues(statements, ctx);

			// The decorated count plus the top-level EXECs with return values, e.g. two SELECTs
			// and one such EXEC give three.
			return intentCount + executeWithSelectCount;
		}

		private static int CountExecuteStatementsWithReturnValues(IEnumerable<ISqlStatement> statements, TSqlToSnowContext context)
		{
			return statements
				.OfType<TSqlStat>()
				.Count(stat => stat.Stat is SqlExecute executeStat && TSqlDecorations.IsExecuteWithReturnValues(executeStat, context.ItemInstance));
		}

		protected override bool IsApplicable(SqlSource node, TSqlToSnowContext context)
			=> context.GetParents().FirstOrDefault() is SqlCreateProcedure
				&& context.ShouldMigrateToSnowScript;

		protected override SqlTarget NewNode(SqlSource node, TSqlToSnowContext context)
		{
			if (TSqlDecorations.IsProcedureWithGotoLabel(node, context.ItemInstance))
			{
				return BuildGotoLabelBody(node, context);
			}

			// Error-guard rewriting runs over the raw statements before the body-start tables are
			// put in front, so the prepended CREATE TABLEs are not part of the guarded sequence.
			var statements = PrependBodyStartCreateTables(
				TSqlErrorGuardShape.RewriteStatementSequence(TSqlRoutineBodyHelper.GetStatementsFromSf(node), context),
				context);
			var exceptionSection = ExtractExceptionSection(node);
			// The total is fixed before returns are retyped, because the retyped RETURN values are
			// built from this count.
			var totalResultSetCount = CalculateTotalResultSetCount(node, statements, context);

			// Returns are retyped before the statements are processed.
			var retypedReturns = new HashSet<SqlReturnStatement>(ReferenceEqualityComparer.Instance);
			// Returns in the statements and in the exception section share one set, so
			// MarkUnreachedReturns can see every RETURN that was retyped in either place.
			statements = RetypeReturnsForCapturedRows(statements, totalResultSetCount, retypedReturns, context);
			exceptionSection = RetypeHandlerReturnsForCapturedRows(exceptionSection, totalResultSetCount, retypedReturns, context);
			MarkUnreachedReturns(retypedReturns, context);

			var processedStatements = ProcessStatementsWithResultSets(
				statements,
				context,
				totalResultSetCount,
				TSqlDecorations.HasDynamicProcedureResultReturn(node, context.ItemInstance),
				lastStatementIsBodyBlock: HasDeclaredBodyBlock(node, context));
			// Each nested EXEC in a calls-and-returns procedure runs the callee and moves on;
			// the callee's own dispatch decides whether its result set reaches the top level.
			if (TSqlDecorations.IsDynamicProcedureCallee(node, context.ItemInstance)
				&& TSqlDecorations.GetProcedureResultsetCount(node, context.ItemInstance) == 0
				&& totalResultSetCount == 1)
			{
				processedStatements = PrependEmptyResultSetInitialization(processedStatements);
			}

			// The cursor-loop removals come first, then dead dynamic-SQL assignments, then branch
			// guards, so the guards wrap only statements that are actually emitted.
			processedStatements = FilterCursorForLoopRemovedStatements(processedStatements, context);
			processedStatements = FilterDeadDynamicSqlStringAssignments(processedStatements, context.InlinedDynamicSqlSourceVariables);
			processedStatements = TSqlSnowScriptBranchGuard.GuardNestedBlocks(processedStatements, context);

			// Temporary-table drops go in before the final return is added, so they run before the
			// procedure returns.
			var statementsWithDrops = AppendDropStatements(processedStatements, context);
			statementsWithDrops = AddReturnStatementIfNeeded(statementsWithDrops, context, totalResultSetCount);

			var emittedStatements = statementsWithDrops.ToList();
			// The declarations are built after the final statement list is known, because
			// uncaptured cursors are checked against the statements that are emitted.
			var declareStatement = BuildDeclarationSection(
				context, totalResultSetCount, node, processedStatements, emittedStatements, out var uncapturedRowSource);

			processedStatements = TSqlToSSCursorUtils.WithAnchoredRemovalNotes(statementsWithDrops, emittedStatements);

			// Captures the nest level on entry, ahead of the body's statements.
			processedStatements = WithNestLevelCapture(processedStatements, context);

			TSqlForwardGotoSkipShape.MarkUnconsumedJumps(processedStatements, context, EwiProcessor, context.GotoForwardSkipClaim);

			var compoundStat = BuildCompoundStatement(processedStatements, declareStatement, exceptionSection, context);
			// The session-scope wrapper is applied once and its flags are cleared at once, so an
			// enclosing body does not wrap the same scope a second time.
			if (context.ProcedureScopesLockTimeout || context.ProcedureScopesDateInputFormat)
			{
				compoundStat = TSqlProcedureSessionScope.Wrap(
					compoundStat,
					context.ProcedureScopesLockTimeout,
					context.ProcedureScopesDateInputFormat);
				context.ProcedureScopesLockTimeout = false;
				context.ProcedureScopesDateInputFormat = false;
			}

			var sfStatement = PreserveEndComments(node, compoundStat);
			var routineBody = BuildRoutineBody(node, sfStatement);
			MarkRefusedConditionalResultSet(routineBody, context, uncapturedRowSource);

			return routineBody;
		}

		/// <summary>
		/// Prepends the statement that captures the nesting depth on entry, when there is one.
		/// </summary>
		private static Sequence<ISqlStatement> WithNestLevelCapture(
			Sequence<ISqlStatement>? statements, TSqlToSnowContext context)
		{
			var capture = TSqlNestLevelRead.CaptureStatement(context);
			// When no nest-level read is needed the list is returned as it is, null included.
			if (capture is null) return statements;

			var withCapture = new List<ISqlStatement> { capture };
			if (statements is not null)
				withCapture.AddRange(statements);

			return Sequence.Create(withCapture);
		}

		private static List<ISqlStatement> RewriteSectionErrorGuards(
			List<ISqlStatement> statements, TSqlToSnowContext context)
		{
			// A FORWARD-jump label section keeps its statements as they are.
			if (context.GotoForwardSkipLabels is { Count: > 0 })
				return statements.ToList();

			// Null when the section cannot be restructured into the guarded shape: it keeps its
			// flat form rather than failing the whole conversion.
			return TSqlErrorGuardShape.Rewrite(statements, context) ?? statements.ToList();
		}

		private static Sequence<ISqlStatement> FilterCursorForLoopRemovedStatements(
			Sequence<ISqlStatement> statements, TSqlToSnowContext context)
		{
			var filtered = statements
				.Where(s => !ShouldRemoveStatement(s, context))
				.ToArray();

			// The original sequence is returned when nothing was removed, so callers keep the same
			// instance.
			return filtered.Length != statements.Count ? filtered : statements;
		}

		private static Sequence<ISqlStatement> FilterDeadDynamicSqlStringAssignments(
			Sequence<ISqlStatement> statements, HashSet<string> inlinedVariables)
		{
			if (inlinedVariables.Count == 0)
				return statements;

			// Map: variable name -> its assignment statement (only for variables whose exactly one
			// assignment is in the list; reassigned variables are conservatively skipped).
			var assignmentByName = new Dictionary<string, ISqlStatement>(StringComparer.OrdinalIgnoreCase);
			foreach (var stmt in statements)
			{
				var varName = GetStringLiteralAssignmentVarName(stmt);
				if (varName is null || !inlinedVariables.Contains(varName))
					continue;
				// A second literal assignment removes the entry for good; a third one adds it
				// back, so only a variable assigned an odd number of times can be dropped.
				if (assignmentByName.ContainsKey(varName))
					assignmentByName.Remove(varName); // reassigned - skip
				else
					assignmentByName[varName] = stmt;
			}

			if (assignmentByName.Count == 0)
				return statements;

			var assignmentStmts = new HashSet<ISqlStatement>(assignmentByName.Values, ReferenceEqualityComparer.Instance);

			// Collect @varName host-parameter names referenced outside the candidate assignments.
			var referencedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			// Names are collected from every statement except the candidates, so a variable that
			// is only used in its own assignment counts as unreferenced.
			foreach (var stmt in statements)
			{
				if (!assignmentStmts.Contains(stmt))
					CollectHostParameterNames(stmt, referencedNames);
			}

			var deadStmts = new HashSet<ISqlStatement>(
				assignmentByName.Where(kvp => !referencedNames.Contains(kvp.Key)).Select(kvp => kvp.Value),
				ReferenceEqualityComparer.Instance);

			if (deadStmts.Count == 0)
				return statements;

			var filtered = statements.Where(s => !deadStmts.Contains(s)).ToArray();
			return filtered.Length != statements.Count ? filtered : statements;
		}

		private static string? GetStringLiteralAssignmentVarName(ISqlStatement statement)
		{
			SfAssignStat? assign = null;
			if (statement is SfStat { Stat: SfAssignStat sfA }) assign = sfA;
			else if (statement is TSqlStat { Stat: SfAssignStat tA }) assign = tA;
			else if (statement is SfAssignStat directA) assign = directA;

			if (assign is null || assign.Expr is not SqlLiteralExpr)
				return null;

			// Numeric, date, time, timestamp and interval literals are excluded, so only
			// string-like literal assignments can be removed.
			if (assign.Expr is SqlSignedNumericLiteral or SqlDateLiteral or SqlTimeLiteral or SqlTimestampLiteral or SqlIntervalLiteral)
				return null;

			return assign.Name is SqlName varName ? varName.GetName(NameFormat.None) : null;
		}

		private static void CollectHostParameterNames(ISqlStatement statement, HashSet<string> names)
		{
			if (statement is not ICompound compound)
				return;

			foreach (var node in compound.Descendants())
			{
				if (node is SqlHostParameterName hp)
				{
					// Host parameters are compared without their leading colon, matching the plain
					// names used as keys in the assignment map.
					var name = hp.GetName(NameFormat.Parameter)?.TrimStart(':');
					if (name is not null) names.Add(name);
				}
				else if (node is SqlName sn)
				{
					// Plain names count as references too, so a variable used without the colon
					// prefix keeps its assignment.
					var name = sn.GetName(NameFormat.None);
					if (name is not null) names.Add(name);
				}
			}
		}

		private static bool ShouldRemoveStatement(ISqlStatement statement, TSqlToSnowContext context)
		{
			if (statement is SfEmptyQuery)
				return true;

			if (statement is TSqlStat { Stat: SfEmptyQuery })
				return true;

			if (statement is TSqlStat { Stat: ICompound stat } && TSqlDecorations.IsCursorForLoopRemove(stat, context.ItemInstance))
				return true;

			// Also handle SfStat wrapper (e.g. from DECLARE/SET mutation wrapping)
			if (statement is SfStat { Stat: SfEmptyQuery })
				return true;

			return false;
		}

		private static bool TryProcessIfStatement(
			ISqlStatement statement,
			TSqlToSnowContext context,
			List<ISqlStatement> processedStatements,
			bool isSingleResultSet,
			bool captureDynamicProcedureResult,
			ref int currentResultSetIndex)
		{
			var ifNode = GetIfNode(statement);
			if (ifNode is null)
				return false;

			var replacement = TSqlToSSProcedureQueryReplacer.TryProcessIfCondition(
				ifNode,
				context,
				currentResultSetIndex,
				isSingleResultSet,
				captureDynamicProcedureResult
			);

			if (replacement is null)
				return false;

			processedStatements.Add(replacement);
			// A replaced IF uses up one result-set index whatever its branches contain.
			currentResultSetIndex++;
			return true;
		}

		private static SqlBaseIf? GetIfNode(ISqlStatement statement)
			=> statement switch
			{
				TSqlStat { Stat: SqlBaseIf ifNode } => ifNode,
				SqlBaseIf ifNode => ifNode,
				_ => null
			};

		private Sequence<ISqlStatement> ProcessStatementsWithResultSets(
			Sequence<ISqlStatement> statements,
			TSqlToSnowContext context,
			int totalResultSetCount,
			bool captureDynamicProcedureResult,
			bool lastStatementIsBodyBlock)
		{
			var isSingleResultSet = totalResultSetCount == 1;
			var currentResultSetIndex = 1;
			var processedStatements = new List<ISqlStatement>();

			for (var index = 0; index < statements.Count; index++)
			{
				var statement = statements[index];

				// The body block's statements are processed one by one so that its result sets
				// count towards the body's own result sets.
				if (lastStatementIsBodyBlock && index == statements.Count - 1
					&& TryProcessBodyBlock(statement, context, processedStatements, isSingleResultSet, captureDynamicProcedureResult, ref currentResultSetIndex))
				{
					continue;
				}

				ProcessIndividualStatement(statement, context, processedStatements, isSingleResultSet, captureDynamicProcedureResult, ref currentResultSetIndex);
			}

			return processedStatements.ToArray();
		}

		private void ProcessIndividualStatement(
			ISqlStatement statement,
			TSqlToSnowContext context,
			List<ISqlStatement> processedStatements,
			bool isSingleResultSet,
			bool captureDynamicProcedureResult,
			ref int currentResultSetIndex)
		{
			if (TryProcessSelectStatement(statement, context, processedStatements, isSingleResultSet, ref currentResultSetIndex))
				return;

			if (TryProcessIfStatement(statement, context, processedStatements, isSingleResultSet, captureDynamicProcedureResult, ref currentResultSetIndex))
				return;

			if (TryProcessExecuteStatement(statement, context, processedStatements, isSingleResultSet, ref currentResultSetIndex))
				return;

			processedStatements.Add(statement);
		}

		private bool TryProcessBodyBlock(
			ISqlStatement statement,
			TSqlToSnowContext context,
			List<ISqlStatement> processedStatements,
			bool isSingleResultSet,
			bool captureDynamicProcedureResult,
			ref int currentResultSetIndex)
		{
			// A block with an exception section or its own declarations is left whole, since
			// unpacking it would drop its handler or move its variables out of scope.
			if (statement is not TSqlStat { Stat: SqlCompoundStat { Exception.HasValue: false } blockStatement }
				|| ((blockStatement as SfCompoundStat) is { DeclareSection.HasValue: true }))
			{
				return false;
			}

			var indexBeforeBlock = currentResultSetIndex;
			var convertedStatements = new List<ISqlStatement>();
			foreach (var blockChild in blockStatement.Statements)
				ProcessIndividualStatement(blockChild, context, convertedStatements, isSingleResultSet, captureDynamicProcedureResult, ref currentResultSetIndex);

			// When the block produced no result set it is kept as it was; indexes moved by
			// converting its children are not reset.
			if (currentResultSetIndex == indexBeforeBlock || convertedStatements.Count == 0)
				return false;

			// Removal notes anchored on the block move to its first converted statement.
			convertedStatements[0] = TSqlToSSCursorUtils.MoveRemovalNotes(statement, convertedStatements[0], context.ItemInstance);

			processedStatements.AddRange(convertedStatements);
			return true;
		}

		private bool TryProcessSelectStatement(
			ISqlStatement statement,
			TSqlToSnowContext context,
			List<ISqlStatement> processedStatements,
			bool isSingleResultSet,
			ref int currentResultSetIndex)
		{
			if (statement is not TSqlStat selectStat || !TSqlToSSProcedureQueryReplacer.IsApplicable(selectStat, context))
				return false;

			var replacements = TSqlToSSProcedureQueryReplacer.ReplaceNode(selectStat, context, currentResultSetIndex, isSingleResultSet);
			processedStatements.AddRange(replacements);
			currentResultSetIndex++;
			return true;
		}

		private bool TryProcessExecuteStatement(
			ISqlStatement statement,
			TSqlToSnowContext context,
			List<ISqlStatement> processedStatements,
			bool isSingleResultSet,
			ref int currentResultSetIndex)
		{
			// Check if this is a compound statement containing EXEC WITH RESULT SETS
			if (statement is TSqlStat { Stat: SqlCompoundStat compoundStat })
			{
				// A compound is only taken apart when it holds an EXEC WITH RESULT SETS; other
				// compounds go through as single statements.
				var hasExecuteWithResultSets = compoundStat.Statements.Any(s =>
					s is SqlExecute execWithRs && TSqlDecorations.IsExecuteWithReturnValues(execWithRs, context.ItemInstance));

				if (hasExecuteWithResultSets)
				{
					// Process each statement in the compound block individually
					foreach (var nestedStatement in compoundStat.Statements)
					{
						if (nestedStatement is SqlExecute nestedExecStat)
						{
							var replacements = TSqlExecuteSpExecuteSqlHelper.TransformExecuteSpExecuteSqlInsideProcedure(
								nestedStatement,
								nestedExecStat,
								context,
								isSingleResultSet,
								true,
								ref currentResultSetIndex
							);
							processedStatements.AddRange(replacements);
						}
						else
						{
							processedStatements.Add(nestedStatement);
						}
					}
					return true;
				}
			}

			if (statement is TSqlStat { Stat: SqlExecute execStat })
			{
				var replacements = TSqlExecuteSpExecuteSqlHelper.TransformExecuteSpExecuteSqlInsideProcedure(
					statement,
					execStat,
					context,
					isSingleResultSet,
					true,
					ref currentResultSetIndex
				);

				processedStatements.AddRange(replacements);
				return true;
			}

			return false;
		}

		private int CalculateTotalResultSetCount(SqlSource node, Sequence<ISqlStatement> statements, TSqlToSnowContext context)
		{
			var resultSetCount = TSqlDecorations.GetProcedureResultsetCount(node, context.ItemInstance);

			// As in MarkDynamicProcedureMultipleResultContract, a callee with no SELECT counts as
			// one result set.
			if (resultSetCount == 0 && TSqlDecorations.IsDynamicProcedureCallee(node, context.ItemInstance))
			{
				resultSetCount = 1;
			}

			var executeWithSelectCount = CountExecuteStatementsWithSelect(statements, context);

			return IncludeNestedCapturedResultSets(resultSetCount + executeWithSelectCount, context);
		}

		private Sequence<ISqlStatement>? RetypeReturnsForCapturedRows(
			Sequence<ISqlStatement>? statements, int totalResultSetCount,
			HashSet<SqlReturnStatement> retypedReturns, TSqlToSnowContext context)
		{
			// Returns only need retyping when nested captured result sets exist; otherwise the
			// statements are returned as they are.
			if (context.NestedCapturedResultSetCount == 0)
				return statements;

			var rewritten = TSqlCapturedResultSetReturnRewriter.Rewrite(
				statements, original => RetypeReturn(original, totalResultSetCount, retypedReturns, context), context);

			return rewritten is null ? statements : Sequence.Create(rewritten);
		}

		private SqlExceptionHandlerSection? RetypeHandlerReturnsForCapturedRows(
			SqlExceptionHandlerSection? exceptionSection, int totalResultSetCount,
			HashSet<SqlReturnStatement> retypedReturns, TSqlToSnowContext context)
		{
			if (context.NestedCapturedResultSetCount == 0 || exceptionSection is null)
				return exceptionSection;

			return TSqlCapturedResultSetReturnRewriter.RewriteExceptionSection(
				exceptionSection, original => RetypeReturn(original, totalResultSetCount, retypedReturns, context), context) ?? exceptionSection;
		}

		private void MarkUnreachedReturns(
			HashSet<SqlReturnStatement> retypedReturns, TSqlToSnowContext context)
		{
			if (context.NestedCapturedResultSetCount == 0) return;

			TSqlCapturedResultSetReturnRewriter.MarkUnreachedReturns(
				context.ScalarReturns, retypedReturns, context, EwiProcessor);
		}

		private SqlReturnStatement RetypeReturn(
			SqlReturnStatement original, int totalResultSetCount,
			HashSet<SqlReturnStatement> retypedReturns, TSqlToSnowContext context)
		{
			retypedReturns.Add(original);

			// The original RETURN is kept when the emitter does not produce a RETURN with a value.
			var annotated = original;
			if (TSqlToSSReturnResultsetsEmitter.EmitReturnStat(totalResultSetCount, "ProcedureResultSet") is ISqlStatementWithTermination termination
				&& termination.GetStatement() is SqlReturnStatement emitted
				&& emitted.ReturnValue.Value is SqlExpr contractValue)
			{
				// The rewriter's copy is token-tracked.
				annotated = original.Copy(returnValue: contractValue, trackerTokenSource: context);
			}

			// Valueless-source RETURNs got the positional-retyping decoration at parse time.
			if (!context.ValuelessSourceReturns.Contains(original))
			{
				EwiProcessor.AddEwiDecoration(annotated, context,
					IssueName.CapturedResultSetRowsReturnedPositionally, CommentPos.Prior);
			}

			return annotated;
		}


		private static int IncludeNestedCapturedResultSets(int topLevelCount, TSqlToSnowContext context)
			=> topLevelCount + context.NestedCapturedResultSetCount;

		private static Sequence<ISqlStatement> PrependEmptyResultSetInitialization(Sequence<ISqlStatement> statements)
		{
			var loggedNullLiteral = Sql.CastSpecification(
				Sql.CastOperand(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
				Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int))));
			var selectItem = Sql.ExprAlias(loggedNullLiteral, Sql.AsClause(Sql.SimpleName("result_value")));
			var select = Sql.SelectBody(
				startOptions: null,
				columns: Sequence.Create<SqlExpr, SqlComma>(selectItem),
				selectBodyClauses: Sql.SelectBodySequence(Sql.WhereClause(Sql.LiteralExpr(Sql.Literal(LiteralValue.False)))));
			var emptyResultSetInitialization = TSqlToSSReturnResultsetsEmitter.EmitSingleNameAsignment(
				Sql.Select(select),
				resultSetName: "ProcedureResultSet");

			return new ISqlStatement[] { emptyResultSetInitialization }.Concat(statements).ToArray();
		}

		private int CountExecuteStatementsWithSelect(Sequence<ISqlStatement> statements, TSqlToSnowContext context)
		{
			// Count EXEC <proc> WITH RESULT SETS at the top level.
			var topLevelExecCount = CountExecuteStatementsWithReturnValues(statements, context);

			// Count one level deep for statements wrapped by conversion handlers.
			var wrappedExecCount = statements
				.OfType<TSqlStat>()
				.Select(stat => stat.Stat)
				.OfType<SqlCompoundStat>()
				.Sum(c => c.Statements.Count(s =>
					s is SqlExecute ex && TSqlDecorations.IsExecuteWithReturnValues(ex, context.ItemInstance)));

			return topLevelExecCount + wrappedExecCount;
		}

		private Sequence<ISqlStatement> AddReturnStatementIfNeeded(Sequence<ISqlStatement> statements, TSqlToSnowContext context, int totalResultSetCount)
		{
			// With result sets the procedure returns the result-set variable; without them a
			// default return is added only when a converted external table or the compound handler
			// calls for one.
			if (totalResultSetCount > 0)
			{
				if (EndsWithResultSetReturn(statements))
				{
					// The procedure itself ends with the result-set return produced while the
					// SELECT statements ran, so a second dispatch would return a stale variable.
					return statements;
				}

				return CompoundHandler.AddReturnResultSet(statements, totalResultSetCount, context, resultSetName: "ProcedureResultSet");
			}

			if (context.ConvertedPolyBaseExternalTableInProcedure || CompoundHandler.ShouldAddDefaultReturn(statements, context))
				return CompoundHandler.AddDefaultReturn(statements);

			return statements;
		}

		private static bool EndsWithResultSetReturn(Sequence<ISqlStatement> statements)
		{
			if (statements.Last is not ISqlStatementWithTermination termination
				|| termination.GetStatement() is not SqlReturnStatement { ReturnValue.Value: SqlExpr returnValue })
			{
				return false;
			}

			return TSqlToSSResultSetReturnShape.IsResultSetReturn(returnValue);
		}

		private SqlDeclareStatement? BuildDeclarationSection(
			TSqlToSnowContext context,
			int totalResultSetCount,
			SqlSource body,
			Sequence<ISqlStatement>? statements,
			List<ISqlStatement> emittedStatements,
			out string? uncapturedRowSource
		)
		{
			PrepareResultSetDeclarations(context, totalResultSetCount, body, statements, out uncapturedRowSource);

			// Uninitialized cursors may be removed from the declarations, so the count is checked
			// again afterwards and no empty DECLARE section is emitted.
			if (context.SnowScriptProcedureDeclarations is not { Count: > 0 })
				return null;

			TSqlToSSCursorUtils.MarkUninitializedCursorsAsError(context, context.SnowScriptProcedureDeclarations, emittedStatements);
			if (context.SnowScriptProcedureDeclarations.Count == 0) return null;

			var declarationSection = Sql.DeclareStatement(true,
				Sql.DeclarationItemList(context.SnowScriptProcedureDeclarations)
			);

			// The declarations are cleared once used, so a later body starts with no leftover
			// items.
			context.SnowScriptProcedureDeclarations.Clear();
			return declarationSection;
		}

		private void PrepareResultSetDeclarations(
			TSqlToSnowContext context,
			int totalResultSetCount,
			SqlSource body,
			Sequence<ISqlStatement>? statements,
			out string? uncapturedRowSource)
		{
			uncapturedRowSource = null;
			if (totalResultSetCount <= 0)
			{
				return;
			}

			// The declaration list is created once and reused, so each body adds to the same
			// context list.
			context.ResultSetToReturnDeclaration ??= [];
			var returnsTheResultSetBeforeItIsAssigned = TSqlToSSResultSetReturnShape.ReturnsTheResultSetBeforeItIsAssigned(statements);

			// A single result set assigned behind a runtime condition: the competing row source,
			// if any, is reported instead of being returned.
			if (context.ResultSetAssignedConditionally && totalResultSetCount == 1
				&& TSqlDecorations.GetRoutineRowSourceFacts(body, context.ItemInstance) is { } rowSourceFacts)
			{
				// The competing row source is reported instead of returned; when none exists the
				// result set really is returned before being assigned.
				uncapturedRowSource = rowSourceFacts.CompetingRowSourceWithoutDynamicSqlExemption;
				// A nested capture consumes one assignment; when it was the runtime-conditional
				// one, the unconditional first source really is the LAST-RETURN contract.
				if (context.NestedCapturedResultSetCount > 0)
					uncapturedRowSource = rowSourceFacts.CompetingRowSourceWhenDynamicSqlIsCapture;

				returnsTheResultSetBeforeItIsAssigned = uncapturedRowSource is null;
			}

			TSqlToSSReturnResultsetsEmitter.GetReturnVariableDeclaration(
				totalResultSetCount,
				context.ResultSetToReturnDeclaration,
				resultSetName: "ProcedureResultSet",
				returnsTheResultSetBeforeItIsAssigned);

			context.SnowScriptProcedureDeclarations ??= [];
			context.SnowScriptProcedureDeclarations.AddRange(context.ResultSetToReturnDeclaration);
		}

		private void MarkRefusedConditionalResultSet(
			SqlRoutineBody routineBody, TSqlToSnowContext context, string? uncapturedRowSource)
		{
			if (uncapturedRowSource is null) return;

			EwiProcessor.AddEwiDecoration(routineBody, context,
				IssueName.UncapturedDynamicSqlRecordset, CommentPos.Prior, [uncapturedRowSource]);
		}

		private static Sequence<ISqlStatement> PrependBodyStartCreateTables(
			Sequence<ISqlStatement>? statements, TSqlToSnowContext context)
		{
			var createTables = context.BodyStartCreateTableStatements;
			if (createTables is null or { Count: 0 })
				return statements;

			var prepended = new List<ISqlStatement>(createTables);
			prepended.AddRange(statements);
			// The table list is cleared after use so the same CREATE TABLEs are not put in front
			// of a later body.
			createTables.Clear();
			return prepended.ToArray();
		}

		private Sequence<ISqlStatement> AppendDropStatements(Sequence<ISqlStatement> statements, TSqlToSnowContext context)
		{
			if (context.DropTableStatements is not { Count: > 0 })
				return statements;

			// Only a top-level RETURN stops the drops; a RETURN nested inside a block still has
			// the drops appended after it.
			if (IsLastStatementReturn(statements))
			{
				// When the procedure already ends with a RETURN the drops are discarded.
				context.DropTableStatements.Clear();
				return statements;
			}

			var statementsWithDrops = statements.ToList();
			statementsWithDrops.AddRange(context.DropTableStatements);
			context.DropTableStatements.Clear();
			return statementsWithDrops.ToArray();
		}

		private bool IsLastStatementReturn(Sequence<ISqlStatement> statements)
			=> statements.Last is TSqlStat { Stat: SqlReturnStatement };

		// When the statements are a single nested compound, the routine body absorbs it
		// together with its EXCEPTION section instead of keeping the extra nesting level.
		private SfCompoundStat BuildCompoundStatement(
			Sequence<ISqlStatement> statements,
			SqlDeclareStatement? declarationSection,
			SqlExceptionHandlerSection? exceptionSection,
			TSqlToSnowContext context)
		{
			if (!TryGetNestedCompoundStatement(statements, out var compoundStatement, out var nestedExceptionSection))
			{
				return Sf.CompoundStat(declarationSection, statements, exceptionSection);
			}

			// The nested block's own exception section wins over the one taken from the source
			// body.
			var resolvedExceptionSection = nestedExceptionSection ?? exceptionSection;
			var innerStatements = FilterDeadDynamicSqlStringAssignments(compoundStatement.Statements, context.InlinedDynamicSqlSourceVariables);

			var firstStatement = statements[0];
			// A removal note on the outer statement is moved to the first inner statement so it is
			// not lost when the nesting is removed; with no inner statements the nesting is kept.
			if (TSqlToSSCursorUtils.CarriesRemovalNote(firstStatement, context.ItemInstance))
			{
				if (innerStatements.Count == 0)
				{
					return Sf.CompoundStat(declarationSection, statements, exceptionSection);
				}

				var firstInner = innerStatements.ToList();
				firstInner[0] = TSqlToSSCursorUtils.MoveRemovalNotes(firstStatement, firstInner[0], context.ItemInstance);
				innerStatements = Sequence.Create(firstInner.ToArray());
			}

			return Sf.CompoundStat(declarationSection, innerStatements, resolvedExceptionSection);
		}

		private bool TryGetNestedCompoundStatement(
			Sequence<ISqlStatement> statements,
			[NotNullWhen(true)] out SqlCompoundStat? compoundStatement,
			out SqlExceptionHandlerSection? exceptionSection)
		{
			compoundStatement = null;
			exceptionSection = null;

			if (statements.Count != 1
				|| statements[0] is not ISqlStatementWithTermination termination
				|| termination.GetStatement() is not SqlCompoundStat nested)
				return false;

			compoundStatement = nested;
			var nestedException = (nested as SfCompoundStat)?.Exception;
			exceptionSection = nestedException.HasValue ? (SqlExceptionHandlerSection)nestedException.Value : null;
			return true;
		}

		private SqlExceptionHandlerSection? ExtractExceptionSection(SqlSource node)
		{
			// The exception section is taken only when the body is a single compound; any other
			// shape has none.
			if (node.Statements.Count == 1 && node.Statements[0] is TSqlStat { Stat: SfCompoundStat nested })
			{
				return (SqlExceptionHandlerSection)nested.Exception;
			}

			return null;
		}

		private SfStat PreserveEndComments(SqlSource node, SfCompoundStat compoundStatement)
		{
			var sfStatement = Sf.Stat(compoundStatement, semicolon: true);

			if (node.End_.HasValue)
			{
				var commentsMap = Common.CommentUtils.CopyNodeComments(node.End_.Value, EmbeddedCommentsBehavior.All);
				if (commentsMap is not null)
				{
					var flatComments = Common.NodeCommentsUtils.GetFlatComments(commentsMap);
					Common.NodeCommentsUtils.AddOriginalComments(ref sfStatement, below: flatComments);
				}
			}

			return sfStatement;
		}

		private SqlRoutineBody BuildRoutineBody(SqlSource node, SfStat statement)
		{
			var doubleDollarBody = Sf.DoubleDollarSignBody(new ISqlStatement[] { statement });

			if (node.Begin.HasValue)
			{
				doubleDollarBody = Common.CommentUtils.PreserveComments(node.Begin.Value, doubleDollarBody);
			}

			var routineBody = Sf.RoutineBody(doubleDollarBody);

			return Common.CommentUtils.PreserveComments(node, routineBody);
		}
		#region GOTO-based label shape translation

		/// <summary>
		/// Detects if a procedure body is a labeled block-based GOTO pattern:
		/// a labeled block that is neither a loop label nor a backward loop label appears
		/// among the body's statements (e.g. MainLabel: BEGIN...END).
		/// </summary>
		private static bool HasLabels(SqlSource node, Dictionary<string, int> loopLabels)
		{
			if (TSqlRoutineBodyHelper.GetStatementsFromSf(node) is not { } statements)
				return false;

			foreach (var stmt in statements)
			{
				if (stmt is TSqlLabeledMultiStat labeled
					&& !TSqlDecorations.IsLoopLabel(labeled)
					&& !IsBackwardLoopLabel(labeled, loopLabels))
				{
					return true;
				}
			}

			return false;
		}

		private static bool IsBackwardLoopLabel(
			TSqlLabeledMultiStat labeled,
			Dictionary<string, int> loopLabels)
		{
			if (loopLabels is not { Count: > 0 })
				return false;

			var labelName = labeled.Label?.LabelName?.GetName(NameFormat.None);
			return labelName is not null && loopLabels.ContainsKey(labelName);
		}

		private static bool ContainsBackwardGoto(SqlSource node, Dictionary<string, int> loopLabels)
		{
			if (TSqlRoutineBodyHelper.GetStatementsFromSf(node) is not { } statements)
				return false;

			// Track labels seen so far during linear scan - a GOTO targeting a label already seen
			// is a backward jump, which the ordered-section translation can't express.
			var seenLabels = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

			foreach (var stmt in statements)
			{
				if (stmt is TSqlLabeledMultiStat labeled
					&& !TSqlDecorations.IsLoopLabel(labeled)
					&& !IsBackwardLoopLabel(labeled, loopLabels))
				{
					var labelName = labeled.Label?.LabelName?.GetName(NameFormat.None);
					if (labelName is not null)
					{
						// The label is added before its own block is scanned, so a GOTO inside a
						// block that targets that same label also counts as backward.
						seenLabels.Add(labelName);

						// Check if this label's block REFERENCES itself via GOTO inside (e.g. LoopLabel: ...GOTO LoopLabel...)
						// Rough (but sufficient) check: any GOTO within the labeled block referencing labels already seen
						if (AnyGotoTargetsLabels(labeled.Statements, seenLabels))
							return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Checks whether a labeled block (nested statement) contains any GOTO targeting labels in the provided set.
		/// Recursively scans into inner labeled blocks and IF/ELSE branches.
		/// </summary>
		private static bool AnyGotoTargetsLabels(IEnumerable<ISqlStatement> statements, HashSet<string> targetLabels)
		{
			return statements.Any(statement => StatementContainsGotoTargeting(statement, targetLabels));
		}

		/// <summary>
		/// Checks whether one statement (possibly nested within if/while/compound/labeled block)
		/// directly or transitively contains a GOTO targeting one of the scanned labels.
		/// </summary>
		private static bool StatementContainsGotoTargeting(ISqlStatement statement, HashSet<string> targetLabels)
		{
			// Statements appear both wrapped in TSqlStat and unwrapped, so each shape is matched
			// in both forms; TRY/CATCH and labeled blocks are searched recursively.
			return statement switch
			{
				TSqlStat { Stat: SqlGoto g } =>
					g.Label?.GetName(NameFormat.None) is { } name && targetLabels.Contains(name),
				TSqlStat { Stat: SqlBaseIf ifNode } =>
					AnyGotoTargetsLabels(ifNode.Statements, targetLabels) ||
					ifNode.Else.HasValue && AnyGotoTargetsLabels(ifNode.Else.Value.Statements, targetLabels),
				TSqlStat { Stat: SqlWhile whileNode } =>
					whileNode.Body?.Statements is { } ws && AnyGotoTargetsLabels(ws, targetLabels),
				TSqlStat { Stat: SqlCompoundStat compound } =>
					AnyGotoTargetsLabels(compound.Statements, targetLabels),
				TSqlStat { Stat: var inner } =>
					StatementContainsGotoTargeting(inner, targetLabels),

				// Also handle unwrapped statements (SqlGoto, SqlBaseIf, etc.)
				SqlGoto g =>
					g.Label?.GetName(NameFormat.None) is { } name && targetLabels.Contains(name),
				SqlBaseIf ifNode =>
					AnyGotoTargetsLabels(ifNode.Statements, targetLabels) ||
					ifNode.Else.HasValue && AnyGotoTargetsLabels(ifNode.Else.Value.Statements, targetLabels),
				SqlWhile whileNode =>
					whileNode.Body?.Statements is { } ws && AnyGotoTargetsLabels(ws, targetLabels),
				SqlCompoundStat compound =>
					AnyGotoTargetsLabels(compound.Statements, targetLabels),
				TSqlTryCatchStatement tryCatch =>
					(tryCatch.TryStatement is { } tryStatement && AnyGotoTargetsLabels(tryStatement, targetLabels))
					|| (tryCatch.CatchStatement is { } catchStatement && AnyGotoTargetsLabels(catchStatement, targetLabels)),
				TSqlLabeledMultiStat labeled => AnyGotoTargetsLabels(labeled.Statements, targetLabels),
				_ => false
			};
		}

		/// <summary>
		/// Transforms a procedure with labeled blocks + GOTO into a structure with
		/// local procedures (one per label) and a main procedure, where each section that does
		/// not end by assigning the return variable calls the next one.
		/// 
		/// Pattern transformation:
		/// CREATE PROCEDURE test AS
		/// BEGIN
		///   stmt1;
		///   section1: BEGIN
		///     stmt2;
		///   END;
		///   section2: BEGIN
		///     stmt3;
		///   END;
		/// END;
		/// 
		/// Becomes:
		/// DECLARE
		///   SC_EXIT_CODE VARCHAR;
		///   PROCEDURE SC_PROCESS() RETURNS VARCHAR AS
		///   BEGIN stmt1; CALL section1(); END;
		///   PROCEDURE section1() RETURNS VARCHAR AS
		///   BEGIN stmt2; CALL section2(); END;
		///   PROCEDURE section2() RETURNS VARCHAR AS
		///   BEGIN stmt3; END;
		/// BEGIN
		///   CALL SC_PROCESS();
		///   RETURN :SC_EXIT_CODE;
		/// END;
		/// </summary>
		private SqlRoutineBody BuildGotoLabelBody(
			SqlSource node,
			TSqlToSnowContext context)
		{
			// The CREATE TABLE statements collected for the start of the body are put ahead of
			// everything, so they land in the main-procedure section and run before any label
			// section.
			var statements = PrependBodyStartCreateTables(TSqlRoutineBodyHelper.GetStatementsFromSf(node), context);

			var mainProcName = GotoMainProcedureName;
			var returnVarName = GotoReturnVariableName;
			var totalResultSetCount = CalculateTotalResultSetCount(node, statements, context);

			statements = ProcessStatementsWithResultSets(
				statements,
				context,
				totalResultSetCount,
				TSqlDecorations.HasDynamicProcedureResultReturn(node, context.ItemInstance),
				lastStatementIsBodyBlock: HasDeclaredBodyBlock(node, context));

			// A section may end on the same guard shape the whole body does (a DEFAULT label
			// catching the rest): without that shape its inner RETURNs bypass the source's
			// exception handler and carry NULL where a return value belongs.
			statements = TSqlSnowScriptBranchGuard.GuardNestedBlocks(statements, context);

			// Sections are cut only after result sets and guards are processed, so every section
			// holds statements that are already converted.
			var sections = PartitionIntoSections(statements, mainProcName);

			context.SnowScriptProcedureDeclarations ??= [];

			var scExitVar = CreateReturnValueDeclaration(returnVarName);
			// The exit-code variable is inserted at index 0 so it is declared ahead of the nested
			// procedures that assign it.
			context.SnowScriptProcedureDeclarations.Insert(0, scExitVar);

			for (var i = 0; i < sections.Count; i++)
			{
				var (sectionName, sectionStatements) = sections[i];
				var sectionStatementsList = RewriteSectionErrorGuards(sectionStatements, context);
				if (i == sections.Count - 1 && context.DropTableStatements is { Count: > 0 })
				{
					// The drops are skipped when this last section already ends on a RETURN, since
					// statements after it would never run; they stay in the context list instead
					// of being emitted.
					if (sectionStatementsList is not [.., TSqlStat { Stat: SqlReturnStatement }])
					{
						sectionStatementsList.AddRange(context.DropTableStatements);
						context.DropTableStatements.Clear();
					}
				}

				// Every section except the last calls the next one so the source's fall-through
				// from one label into the following label is kept; a section that ends by
				// assigning the exit code has left the procedure, so no call is chained after it.
				if (i < sections.Count - 1 && !EndsWithReturnAssignment(sectionStatementsList, returnVarName))
				{
					var nextLabelName = sections[i + 1].name;
					sectionStatementsList.Add(CreateCallStatement(nextLabelName, context.ItemInstance));
				}

				var guardedSectionStatements = TSqlSnowScriptBranchGuard.GuardStatements(
					Sequence.Create(sectionStatementsList), context);

				var nestedProc = CreateNestedProcedureDefinition(sectionName, guardedSectionStatements);
				context.SnowScriptProcedureDeclarations.Add(
					Sql.DeclarationItemWithSemiColon(nestedProc));
			}

			// Sections are entered through chained calls decided at run time, so any result-set
			// assignment inside them counts as conditional when the declarations are built.
			context.ResultSetAssignedConditionally = true;
			var declareStatement = BuildDeclarationSection(
				context, totalResultSetCount, node, statements, emittedStatements: null, out var uncapturedRowSource);

			var scProcessCall = Sf.Stat(CreateSynthesisedCall(mainProcName, context.ItemInstance), semicolon: true);

			var outerStatements = BuildOuterStatements(scProcessCall, totalResultSetCount, context, returnVarName);

			var topLevelCompound = Sf.CompoundStat(
				declareStatement,
				outerStatements.ToArray(),
				null);

			var sfStatement = PreserveEndComments(node, topLevelCompound);
			var routineBody = BuildRoutineBody(node, sfStatement);
			MarkRefusedConditionalResultSet(routineBody, context, uncapturedRowSource);
			return routineBody;
		}

		private List<ISqlStatement> BuildOuterStatements(
			ISqlStatement mainCall,
			int totalResultSetCount,
			TSqlToSnowContext context,
			string returnVarName)
		{
			if (totalResultSetCount > 0)
			{
				// Reuse AddReturnResultSet to preserve the exact return result set SELECT builder path.
				return CompoundHandler.AddReturnResultSet(
					new ISqlStatement[] { mainCall },
					totalResultSetCount,
					context,
					resultSetName: "ProcedureResultSet"
				);
			}

			// With no result sets the body returns the exit code; the variable has no default
			// value, so it is NULL when no section assigned it.
			var returnStat = Sf.Stat(
				Sql.ReturnStatement(Sql.HostParameterName(Sql.SingleNameExpr(returnVarName))),
				semicolon: true
			);
			return [mainCall, returnStat];
		}

		/// <summary>
		/// Partitions a flat statement list into (name, statements) pairs.
		///   - Loop-flagged labels (TSqlDecorations.IsLoopLabel) stay as statements of the
		///     current section;
		///   - all other labels start a section of their own, their nested labels included.
		/// </summary>
		private static List<(string name, List<ISqlStatement> statements)> PartitionIntoSections(
			Sequence<ISqlStatement> statements, string mainProcName)
		{
			var sections = new List<(string name, List<ISqlStatement> statements)>();
			var currentStatements = new List<ISqlStatement>();
			var currentName = mainProcName;

			FlattenIntoSections(statements, sections, ref currentName, ref currentStatements);
			// The trailing section is added here because the loop only records a section when the
			// next label starts; with no labels at all the result is one section named after the
			// main procedure.
			sections.Add((currentName, currentStatements));
			return sections;
		}

		private static void FlattenIntoSections(
			IEnumerable<ISqlStatement> statements,
			List<(string name, List<ISqlStatement> statements)> sections,
			ref string currentName,
			ref List<ISqlStatement> currentStatements)
		{
			foreach (var stmt in statements)
			{
				if (stmt is TSqlLabeledMultiStat labeled
					&& !TSqlDecorations.IsLoopLabel(labeled))
				{
					// The statements gathered so far close the current section before the label
					// opens a new one; this can add a section with an empty list, e.g. when a
					// label is the very first statement.
					sections.Add((currentName, currentStatements));

					// A label without a readable name still gets a section; the fallback name is
					// built from the section count at that moment, e.g. "SECTION_2" when two
					// sections were already recorded.
					currentName = labeled.Label?.LabelName?.GetName(NameFormat.None)
								   ?? $"SECTION_{sections.Count}";
					currentStatements = [];

					// Nested labels are flattened into the same ordered list, so a label inside a
					// labeled block becomes its own section after the statements that precede it
					// in that block.
					FlattenIntoSections(labeled.Statements, sections, ref currentName, ref currentStatements);
				}
				else
				{
					currentStatements.Add(stmt);
				}
			}
		}

		private static SfNestedProcedureDefinition CreateNestedProcedureDefinition(
			string name,
			IEnumerable<ISqlStatement> sectionStatements)
		{
			var heading = Sf.NestedProcedureHeading(
				Sql.SimpleName(name),
				Sql.ParameterList()
			);

			var returnType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
			var returns = Sql.ReturnsClause(Sql.ReturnsDataType(returnType));

			var compoundStat = Sf.CompoundStat(
				null,
				sectionStatements.ToArray(),
				null // NULL for EXCEPTION
			);

			var statement = Sf.Stat(compoundStat, semicolon: false);

			var body = Sf.NestedProcedureBody(new ISqlStatement[] { statement });

			return Sf.NestedProcedureDefinition(heading, returns, body);
		}

		private static SfStat CreateCallStatement(string labelName, Zenletia.Common.AST.IDecorable instance)
		{
			return Sf.Stat(CreateSynthesisedCall(labelName, instance), semicolon: true);
		}

		private static SqlCall CreateSynthesisedCall(string sectionName, Zenletia.Common.AST.IDecorable instance)
		{
			var call = Sql.Call(Sql.RoutineInvocation(Sql.SimpleName(sectionName), Sql.ArgumentList()));
			// The call is marked as produced by the conversion, so later handlers can tell it from
			// a CALL written in the source.
			TSqlDecorations.MarkAsConversionSynthesisedCall(call, instance);
			return call;
		}

		private static SqlDeclarationItemWithSemiColon CreateReturnValueDeclaration(string varName)
		{
			var returnType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar));
			var typeAttr = Sql.DataTypeAttribute(returnType);

			var varDeclare = Sql.LocalVariableDeclare(
				Sql.NameList(new List<SqlName> { Sql.SimpleName(varName) }),
				typeAttr
				// No default value.
			);

			return Sql.DeclarationItemWithSemiColon(varDeclare);
		}

		private static bool EndsWithReturnAssignment(List<ISqlStatement> statements, string returnVarName)
		{
			if (statements.Count == 0) return false;
			var lastStatement = statements[^1];
			return IsReturnValueAssignment(lastStatement, returnVarName);
		}

		private static bool IsReturnValueAssignment(ISqlStatement statement, string returnVarName)
		{
			SfAssignStat? assignStat = statement switch
			{
				SfAssignStat directAssign => directAssign,
				TSqlStat { Stat: SfAssignStat sfAssign } => sfAssign,
				SfStat { Stat: SfAssignStat sfWrappedAssign } => sfWrappedAssign,
				_ => null
			};

			return assignStat is not null && IsAssignToName(assignStat, returnVarName);
		}

		private static bool IsAssignToName(SfAssignStat assign, string expectedName)
		{
			return assign.Name is SqlName sn &&
				   string.Equals(sn.GetName(NameFormat.None), expectedName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Collects the label names that become nested procedures, together with the generated
		/// main procedure name. Loop-flagged labels are excluded - they stay inside their
		/// section and get no nested procedure of their own.
		/// </summary>
		private static HashSet<string> CollectTopLevelLabelNames(SqlSource node)
		{
			// The generated main procedure name is reserved as well.
			var labelNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
			{
				GotoMainProcedureName
			};

			if (TSqlRoutineBodyHelper.GetStatementsFromSf(node) is not { } statements)
				return labelNames;

			CollectLabelNamesFromFlattenable(statements, labelNames);
			return labelNames;
		}

		private static HashSet<string> CollectNestedLabelNames(SqlSource node)
		{
			var nestedLabelNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

			if (TSqlRoutineBodyHelper.GetStatementsFromSf(node) is not { } statements)
				return nestedLabelNames;

			var topLevelLabelNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			CollectLabelNamesFromFlattenable(statements, topLevelLabelNames);

			// Nested labels are any non-loop labels deeper in the body that are not already
			// counted as top-level section labels.
			foreach (var labeled in node.Descendants().OfType<TSqlLabeledMultiStat>())
			{
				if (TSqlDecorations.IsLoopLabel(labeled))
					continue;

				var labelName = labeled.Label?.LabelName?.GetName(NameFormat.None);
				if (labelName is null || topLevelLabelNames.Contains(labelName))
					continue;

				nestedLabelNames.Add(labelName);
			}

			return nestedLabelNames;
		}

		private static void CollectLabelNamesFromFlattenable(
			IEnumerable<ISqlStatement> statements,
			HashSet<string> labels)
		{
			foreach (var stmt in statements)
			{
				if (stmt is TSqlLabeledMultiStat labeled && !TSqlDecorations.IsLoopLabel(labeled))
				{
					var labelName = labeled.Label?.LabelName?.GetName(NameFormat.None);
					if (labelName is not null)
						labels.Add(labelName);
					CollectLabelNamesFromFlattenable(labeled.Statements, labels);
				}
			}
		}
		#endregion
	}
}
