/*
 * Replaces a Teradata procedure body with a Snowflake Scripting routine body wrapped in a
 * double-dollar block, but only when the context asks for Snow Script output. BeforeChildren
 * resets per-procedure cursor and PREPARE state on the shared context, opens a declaration scope,
 * copies precomputed decorations into context sets and counts cursors that return result sets.
 * NewNode gathers comments and builds a new BEGIN...END with the merged exception handlers and,
 * for returnable cursors, an appended RETURN. It reads the DECLARE section only after the inner
 * statements are replaced, then closes the scope and clears the handlers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// The MEF export under this contract name lets the composition host find this replacer as an
	/// IExtensibleAstDelegate.
	/// </summary>
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdToSSProcedureBodyReplacer : TdSingleReplaceAstDelegate<TdProcedureBody, SqlRoutineBody,T12ToSnowReplacerContext>
	{
		/// <summary>
		/// Imported with AllowDefault, so composition may leave this null when no implementation is
		/// exported.
		/// </summary>
		private readonly IOutParameterHelper OutParameterHelper; 
		/// <summary>
		/// May also be null through AllowDefault, but GetDeclarations calls it with the
		/// null-forgiving operator, so building a body needs an exported emitter.
		/// </summary>
		private readonly ITdDeclareStatementEmitter TdDeclareStatementEmitter;

		public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

		/// <summary>
		/// False because ExtractCommentsFromNode collects the comments by hand and
		/// EmitBodyCompoundStat attaches them to the new compound.
		/// </summary>
		public override bool AutoPreserveComments => false;

		[ImportingConstructor]
		public TdToSSProcedureBodyReplacer(
		[Import(AllowDefault = true)] IOutParameterHelper outParameterHelper,
		[Import(AllowDefault = true)] ITdDeclareStatementEmitter tdDeclareStatementEmitter)
			: base()
		{
			this.OutParameterHelper = outParameterHelper;
			this.TdDeclareStatementEmitter = tdDeclareStatementEmitter;
		}

		/// <summary>
		/// Clears the prepared-cursor collections once the children are done, so state from this
		/// procedure does not carry into the next one that shares the context.
		/// </summary>
		protected override void AfterChildren(TdProcedureBody node, T12ToSnowReplacerContext ctx)
		{
			ctx.IsLabelProcEmpty = false;
			ResetPreparedCursorState(ctx);
		}

		/// <summary>
		/// Shared by BeforeChildren and AfterChildren, so both hooks empty the same six
		/// collections.
		/// </summary>
		private static void ResetPreparedCursorState(T12ToSnowReplacerContext ctx)
		{
			ctx.LocalPreparedCursorStatements.Clear();
			ctx.CursorPreparedStatements.Clear();
			ctx.ReturnablePreparedCursorStatements.Clear();
			ctx.OpenedPreparedCursorNames.Clear();
			ctx.PreparedCursorIdentifiers.Clear();
			ctx.CharacterPreparedStatements.Clear();
		}

		/// <summary>
		/// Every step here must run before the children are visited, because the child replacers
		/// read these context fields.
		/// </summary>
		protected override void BeforeChildren(TdProcedureBody node, T12ToSnowReplacerContext ctx)
		{
			// Cursor PREPARE pattern tracking — reset per procedure
			ctx.CurrentPrepareCursorNameCount = 0;
			ctx.CursorPrepareWithQueryNames.Clear();
			ctx.PreparePatternUsingItems.Clear();
			ctx.PreparePatternUsingAppliedFor.Clear();
			ctx.UncapturablePreparedStatements.Clear();
			ctx.ConvertedPreparedStatementNames.Clear();
			ResetPreparedCursorState(ctx);
			ctx.CurrentPrepareCursorNameScoped = string.Empty;
			// Create a new scope for declare statement for the CreateProcedure/CreateFunction statement
			ctx.ProcedureDeclarationItemTracker.CreateScope();
			// The CUSTOM_SQLERRM declaration is added after CreateScope, so it lands in this
			// procedure's scope and not in an outer one.
			ctx.ProcedureHasNonLiteralExceptionMessages = node.GetDecorationHasNonLiteralExceptionMessage(ctx.ItemInstance);
			if (ctx.ProcedureHasNonLiteralExceptionMessages)
			{
				AddCustomErrorVariableToDeclarations(ctx);
			}

			// Only a label written with a trailing colon is marked. Other label forms leave no
			// decoration.
			if (node.Statement is SqlLabeledStat sqlLabeledStat && sqlLabeledStat.Label is SqlLabelNameColon colonLabel)
			{
				TdDecorations.SetDecorationInitialLabelColon(colonLabel, ctx.ItemInstance);
			}

			// Cursor counting happens up front so the return information is complete when NewNode
			// decides whether to append a RETURN.
			CountReturnableCursors(node, ctx);
			// Read pre-computed cursor decorations
			var cursorPatternDict = TdDecorations.GetDecorationPreparePatternUsingItems(node, ctx.ItemInstance);
			if (cursorPatternDict != null)
			{
				// The indexer overwrites, so a key that is already present takes the decoration's
				// value.
				foreach (var kv in cursorPatternDict)
					ctx.PreparePatternUsingItems[kv.Key] = kv.Value;
			}
			var uncapturableStmts = TdDecorations.GetDecorationUncapturablePreparedStatements(node, ctx.ItemInstance);
			if (uncapturableStmts != null)
				ctx.UncapturablePreparedStatements.UnionWith(uncapturableStmts);
			var ppcIds = TdDecorations.GetPreparedCursorIdentifiers(node, ctx.ItemInstance);
			if (ppcIds != null)
				ctx.PreparedCursorIdentifiers.UnionWith(ppcIds);
			var charPrepStmts = TdDecorations.GetCharacterPreparedStatements(node, ctx.ItemInstance);
			if (charPrepStmts != null)
				ctx.CharacterPreparedStatements.UnionWith(charPrepStmts);
			// Mark this procedure body as the parent procedure body, so its sub-statements can check it
			ProcedureBodyUtils.SetDecorationIsParentProcedureBody(node, ctx.ItemInstance);

			// The base hook runs last, after all context state has been seeded.
			base.BeforeChildren(node, ctx);
		}

		protected override bool IsApplicable(TdProcedureBody node, T12ToSnowReplacerContext context)
		{
			// When this flag is false the body is left as it is, and none of the replacement code
			// runs.
			return context.ShouldMigrateToSnowScript;
		}

		protected override SqlRoutineBody NewNode(TdProcedureBody node, T12ToSnowReplacerContext ctx)
		{
			// Comments are pulled out first, through the ref parameter, so the helper can hand
			// back an updated node before its Statement is converted.
			var extractedComments = ExtractCommentsFromNode(ref node, ctx);

			return CreateBodyWithExceptions(node.Statement, ctx, extractedComments);
		}

		/// <summary>
		/// Builds a declaration equivalent to "CUSTOM_SQLERRM VARCHAR;" and registers it with the
		/// current declaration scope.
		/// </summary>
		private void AddCustomErrorVariableToDeclarations(T12ToSnowReplacerContext context)
		{
			var customVariableName = new List<SqlName>() {
				Sql.SimpleName("CUSTOM_SQLERRM")
			};

			var customVariableDeclaration = Sql.LocalVariableDeclare(Sql.NameList(customVariableName), Sql.DataTypeAttribute(
				 Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR, default))));

			context.ProcedureDeclarationItemTracker.AddDeclaration(Sql.DeclarationItemWithSemiColon(customVariableDeclaration));
		}

		private SqlRoutineBody CreateBodyWithExceptions(SqlStat bodyStatements, T12ToSnowReplacerContext ctx, List<IComment> extractedComments)
		{
			// The flag is reset under a lock on the context before the statements are rebuilt.
			lock (ctx)
			{
				ctx.RowCountVariableIsDeclared = false;
			}
			// The handlers are read inside this call, so ClearHandlers and RemoveScope below must
			// come after it.
			bodyStatements = GetNewSqlProcedureBodyStatements(bodyStatements, ctx, extractedComments);
			var newNode = Sf.RoutineBody(Sf.DoubleDollarSignBody(new Sequence<ISqlStatement>(bodyStatements)));
			ctx.ProcedureDeclarationItemTracker.RemoveScope();
			ctx.ClearHandlers();
			ctx.ResetCustomExceptionsConsecutive();
			return newNode;
		}

		private SqlStat GetNewSqlProcedureBodyStatements(SqlStat bodyStatements, T12ToSnowReplacerContext ctx, List<IComment> extractedComments)
		{
			// Only two shapes are rewritten: a TdStat wrapping a compound, and a label over one.
			// Any other body comes back unchanged.
			if (bodyStatements is TdStat {Stat: SqlCompoundStat bodyCompound})
			{
				var bodyCompoundStatement = EmitBodyCompoundStat(bodyCompound, extractedComments, ctx);
				bodyStatements = Sf.Stat(bodyCompoundStatement);
			}
			else if (bodyStatements is SqlLabeledStat sqlLabeledStat
				&& ((TdStat)sqlLabeledStat.Statement).Stat is SqlCompoundStat labeledCompound)
			{
				var labeledStatement = EmitBodyCompoundStat(labeledCompound, extractedComments, ctx);

				// The original colon label is kept on the rebuilt compound.
				var newSqlLabeledStat = Sql.LabeledStat((SqlLabelNameColon)sqlLabeledStat.Label, labeledStatement);
				bodyStatements = Sf.Stat(newSqlLabeledStat);
			}

			return bodyStatements;
		}

		private SqlCompoundStat EmitBodyCompoundStat(SqlCompoundStat compound, List<IComment> extractedComments, T12ToSnowReplacerContext ctx)
		{
			var handlers = GetHandlers(ctx);
			var comments = new Comments();
			comments.Add(extractedComments, null, null, null);
			var end = Sql.Keyword(Miberia.AnsiSql.AST.Keyword.End_).AddOriginalComments(CommentUtils.ExtractAtomComments(compound.End_), ctx);
			var statements = compound.Statements;

			// For example, with one opened returnable cursor and NumberOfDynamicResultSets 1, a
			// RETURN TABLE(...) is appended. With 0 result sets, nothing is added.
			if (ctx.CursorsWithReturnInformation.HasReturnableCursors && ctx.NumberOfDynamicResultSets >= 1)
			{
				statements = GetAdditionalStatementsForCursorWithReturn(statements.ToList(), ctx);
			}

			// An empty list and a list made only of SfEmptyQuery items are both treated as an
			// empty body.
			if (statements.Count == 0
				|| statements.All(newStatement => newStatement is SfEmptyQuery))
			{
				// T12 allows empty bodies; SfCompoundStat (BEGIN...END) requires at least one statement.
				// Add an explicit return 1 to keep the migrated procedure valid.
				var nonNullStatements = statements.ToList();
				nonNullStatements.Add(Sf.Stat(Sql.ReturnStatement(Sql.SignedNumericLiteral(1, null))));
				statements = Sequence.Create(nonNullStatements);
			}
			else
			{
				// Non-empty lists still go through EmptyBranchGuard, which works on nested
				// branches.
				statements = Sequence.Create(EmptyBranchGuard.EnsureNonEmpty(statements, ctx.ItemInstance));
			}
			var bodyCompound = Sf.CompoundStatWithEnd(null, statements, end, handlers, comments);
			bodyCompound.SetDecorationIsParentProcedureBody(ctx.ItemInstance);
			// The new compound keeps the Teradata one's exception-handler mark and is walked by the replacers
			// (TdProcedureBodyReplacer skips the body's children), so its handler becomes an EXCEPTION section.
			if (compound.IsCompoundStatWithExceptionHandler(ctx.ItemInstance))
				bodyCompound.MarkAsCompoundStatWithExceptionHandler(ctx.ItemInstance);
			// If ContinueReplacing returns null, the compound built here is used as it stands.
			var replaced = ctx.ContinueReplacing<SqlCompoundStat>(bodyCompound) ?? bodyCompound;
			// The body's DECLARE statements reach the declaration tracker while its statements are replaced,
			// so the DECLARE section is read after that.
			var declarations = GetDeclarations(ctx);
			// Only an SfCompoundStat can take the DECLARE section. Any other result of replacement
			// is returned without it.
			return declarations != null && replaced is SfCompoundStat sfCompound
				? sfCompound.Copy(declareSection: (Option<SqlDeclareStatement>)declarations)
				: replaced;
		}

		private Sequence<ISqlStatement> GetAdditionalStatementsForCursorWithReturn(List<ISqlStatement> statements, T12ToSnowReplacerContext ctx)
		{
			SfStat? returnStatement = null;
			// The first entry of CursorsWithReturnAndOpen is the one returned. For cursor C1 this
			// gives RETURN TABLE(resultset_from_cursor(C1)).
			if (ctx.CursorsWithReturnInformation.HasReturnableCursors && ctx.NumberOfDynamicResultSets == 1)
			{
				var resultsetFromCursorFunction1 = Sql.FunctionExpr(Sql.SingleNameExpr(
					"resultset_from_cursor"),
					Sql.ArgumentList([
						Sql.Argument(
							Sql.SingleNameExpr(
								ctx.CursorsWithReturnInformation.CursorsWithReturnAndOpen[0]))]));

				// This is the cursor name that was just placed as the single argument.
				var lastArgumentExpression = (resultsetFromCursorFunction1.ArgumentList.Arguments.Last as SqlArgument)?.Expr;
				var resultsetFromCursorFunction2 = resultsetFromCursorFunction1;

				// If that cursor is a key in CursorPrepareWithQueryNames and a scoped PREPARE name
				// is set, the scoped name replaces it inside resultset_from_cursor.
				if (lastArgumentExpression != null && ctx.CursorPrepareWithQueryNames.ContainsKey(
					lastArgumentExpression.GetExpressionName(NameFormat.SimpleName)) &&
					!string.IsNullOrEmpty(ctx.CurrentPrepareCursorNameScoped))
				{
					var resultsetFromCursorFunction3 = Sql.ArgumentList([
						Sql.Argument(
							Sql.SingleNameExpr(
								ctx.CurrentPrepareCursorNameScoped))]);

					resultsetFromCursorFunction2 = Sql.FunctionExpr(Sql.SingleNameExpr("resultset_from_cursor"), resultsetFromCursorFunction3);
				}

				var tableFunction = Sql.FunctionExpr(Sql.SingleNameExpr("TABLE"), Sql.ArgumentList([
					Sql.Argument(resultsetFromCursorFunction2)
				]));

				returnStatement = Sf.Stat(Sql.ReturnStatement(tableFunction));
			}
			else if (ctx.CursorsWithReturnInformation.HasMultipleReturnableCursors && ctx.NumberOfDynamicResultSets > 1)
			{
				returnStatement = CreateReturnStatement();
				// The multi-cursor RETURN also carries an issue marker for multiple open cursors.
				EwiProcessor.AddEwiDecoration(returnStatement, ctx, IssueName.MultipleOpenCursorsInStoredprocedure, default);
			}

			if (returnStatement != null)
			{
				statements.Add(returnStatement);
			}

			return Sequence.Create(statements);
		}

		private SfStat CreateReturnStatement()
		{
			// return_arr is among the variables that GetDeclarations adds under the same
			// multi-cursor condition.
			return Sf.Stat(Sql.ReturnStatement(Sql.SingleNameExpr("return_arr")));
		}

		private SqlDeclareStatement GetDeclarations(T12ToSnowReplacerContext ctx)
		{
			// This condition matches the return_arr branch, so the variables it relies on are
			// added to the tracker before the emitter reads it.
			if (ctx.CursorsWithReturnInformation.HasMultipleReturnableCursors && ctx.NumberOfDynamicResultSets > 1)
			{
				SqlReturnResultsetsEmitter.AddMultipleResultsetsDeclarationVariables(ctx.ProcedureDeclarationItemTracker.GetCurrentDeclarations());
			}

			return TdDeclareStatementEmitter!.GetSnowScriptDeclareStatement(ctx);
		}

		private SqlExceptionHandlerSection? GetHandlers(T12ToSnowReplacerContext ctx)
		{
			// The handlers are merged before they are counted. When none remain, null is returned
			// and the compound gets no EXCEPTION section.
			ctx.MergeHandlers();
			if (ctx.Handlers.Count > 0)
			{
				return Sql.ExceptionHandlerSection(
								DeclareOrExceptionKeyword.Exception,
								null,
								false,
								new Sequence<SqlExceptionHandler>(ctx.Handlers));
			}
			return null;
		}

		private List<IComment> ExtractCommentsFromNode(ref TdProcedureBody node, T12ToSnowReplacerContext ctx)
		{
			var commentList = new List<IComment>();
			// When the parent is CREATE PROCEDURE, the body's decorations are copied onto each
			// routine characteristic. Their comments are collected before the body's own.
			if (ctx.Parent is SqlCreateProcedure sqlRoutine)
			{
				foreach (var routine in sqlRoutine.RoutineCharacteristics)
				{
					ctx.CurrentItem.SourceBuilder.CopyDecorations(node, routine);
					// The cast assumes that every routine characteristic is a Compound.
					var comp = (Compound)routine;
					commentList = NodeCommentsUtils.ExtractFlatCommentsFromNode(ref comp, commentList, ctx.ItemInstance);
				}
			}
			return NodeCommentsUtils.ExtractFlatCommentsFromNode(ref node, commentList, ctx.ItemInstance);
		}

		private void CountReturnableCursors(TdProcedureBody procedureBody, T12ToSnowReplacerContext ctx)
		{
			// Only an unlabeled TdStat over a compound is scanned, so a labeled top-level body
			// adds no cursors here.
			if (procedureBody.Statement is not TdStat { Stat: SqlCompoundStat callBodyStatements })
			{
				return;
			}

			var statements = callBodyStatements.Statements;
			TraverseCursorStatements(statements, ctx);
		}

		private void TraverseCursorStatements(Sequence<ISqlStatement> statements, T12ToSnowReplacerContext ctx)
		{
			foreach (var item in statements)
			{
				IdentifyCursor(ctx, item);
			}
		}

		/// <summary>
		/// Identifies and registers cursor declarations with the RETURN with result set type
		/// so the converter can emit TABLE(resultset_from_cursor(...)) in the RETURN clause.
		/// </summary>
		private void IdentifyCursor(T12ToSnowReplacerContext ctx, ISqlStatement statement)
		{
			// Recurses through compounds, labels and TdStat wrappers. Any other statement kind is
			// ignored.
			switch (statement)
			{
				// Only cursor declarations whose properties give a returnability are recorded as
				// cursors with return.
				case SqlCursorDeclare { CursorProperties.HasValue: true } cursorDeclare when cursorDeclare.CursorProperties.Value.Returnability is not null:
					ctx.CursorsWithReturnInformation.AddCursorWithReturn(NamingUtils.GetNonTopLevelObjectName(cursorDeclare.CursorName));
					break;

				// Every OPEN is passed to both registration calls. The tracker works out which
				// cursors are both returnable and opened.
				case SqlOpenStatement openStatement:
					var cursorName = NamingUtils.GetNonTopLevelObjectName(openStatement.CursorName);
					ctx.CursorsWithReturnInformation.RegisterReturnableCursor(cursorName);
					ctx.CursorsWithReturnInformation.RegisterOpenedCursor(cursorName);
					break;

				case SqlCompoundStat compound:
					TraverseCursorStatements(compound.Statements, ctx);
					break;

				case SqlLabeledStat labeledStatement:
					IdentifyCursor(ctx, labeledStatement.Statement);
					break;

				case TdStat tdStatement:
					IdentifyCursor(ctx, tdStatement.Stat);
					break;
			}
		}
	}	
}
