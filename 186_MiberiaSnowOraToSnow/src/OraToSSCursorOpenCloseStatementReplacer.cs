/*
 * Rewrites Oracle cursor OPEN, OPEN FOR and CLOSE statements, and EXECUTE IMMEDIATE ... INTO,
 * inside Snowflake Scripting procedure or function bodies, replacing each matched statement with
 * zero or more Snowflake statements. IsApplicable tests a fixed sequence of cases, mostly driven
 * by decorations that earlier analysis attached to the Oracle nodes. NewNodes then rechecks
 * similar cases against ctx.OriginalNode and picks one expansion. Possible expansions drop a no-op
 * statement, append a SET of an IS OPEN flag, rebind a cursor from a resultset variable, expand a
 * provable dynamic SELECT INTO, or turn OPEN FOR into resultset assignment, inline cursor
 * declaration and OPEN. The local context passes one flag from NewNodes to AutoPreserveComments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;
using Miberia.Snow.OraToSnow.PreProcessRules;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow {

	/// <summary>
	/// Exported under the "Ora-&gt;Snow" contract as an IExtensibleAstDelegate, so MEF composition
	/// discovers it and supplies the three helpers through the importing constructor.
	/// </summary>
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraToSSCursorOpenCloseStatementReplacer
	: OraToSSMultiReplaceAstDelegate<OraStat, SqlStat, OraToSnowContext, OraCursorOpenCloseStatementLocalContext>
	{
		/// <summary>
		/// Derives resultset variable names by adding a suffix to a cursor name; the same suffix
		/// rule must hold wherever a cursor and its resultset are paired.
		/// </summary>
		private readonly IOraCursorVariableUtils OraCursorVariableUtils;
		private readonly IOraOpenForStatementUtils OraOpenForStatementUtils;
		private readonly IOraDynamicSqlUsagesHelper OraDynamicSqlUsagesHelper;
		/// <summary>
		/// Comments are carried over automatically unless NewNodes set SuppressCommentPreservation,
		/// which happens only in the EXECUTE IMMEDIATE ... INTO expansion.
		/// </summary>
		public override bool AutoPreserveComments(OraCursorOpenCloseStatementLocalContext localCtx) => !localCtx.SuppressCommentPreservation;

		[ImportingConstructor]
		public OraToSSCursorOpenCloseStatementReplacer(IOraCursorVariableUtils oraCursorVariableUtils, IOraOpenForStatementUtils oraOpenForStatementUtils, IOraDynamicSqlUsagesHelper oraDynamicSqlUsagesHelper)
		{
			OraCursorVariableUtils = oraCursorVariableUtils;
			OraOpenForStatementUtils = oraOpenForStatementUtils;
			OraDynamicSqlUsagesHelper = oraDynamicSqlUsagesHelper;
		}
		/// <summary>
		/// Cases are tried in order and the first match wins; localCtx starts as default, so
		/// SuppressCommentPreservation is false until NewNodes changes it.
		/// </summary>
		protected override bool IsApplicable(OraStat node, OraToSnowContext context, out OraCursorOpenCloseStatementLocalContext localCtx)
		{
			localCtx = default;
			// Outside a Snowflake Scripting procedure or function body, no statement is handled.
			if (!IsSnowScriptRoutineBody(context))
			{
				return false;
			}
			// A statement marked as a no-op guard is claimed here so that NewNodes can drop it.
			if (context.IsSnowScriptTarget() && OraDecorations.GetCursorIsOpenNoOpGuard(node, context.ItemInstance))
			{
				return true;
			}
			if (node.Stat is SqlExecute predicateExecute && IsProvableExecuteImmediateSelectInto(predicateExecute, context))
			{
				return true;
			}
			// A merged OPEN of a reused ref cursor is handled unless the same statement is also
			// marked as a ref cursor table return.
			if (context.IsSnowScriptTarget()
				&& OraDecorations.GetReusedRefCursorMergedOpen(node, context.ItemInstance) != null
				&& !OraDecorations.IsRefCursorTableReturn(node, context.ItemInstance))
			{
				return true;
			}
			if (context.IsSnowScriptTarget() && IsCapturedProcedureCallSite(node, context))
			{
				return true;
			}
			// OPEN FOR is claimed only when it needs LET expansion or carries an IS OPEN flag; any
			// other OPEN FOR is rejected here without reaching the plain flag check.
			if (node.Stat is OraPlOpenForStatement openFor)
			{
				return OraCursorIsOpenOpenForGate.UsesLetExpansion(
					openFor,
                    context.Parent is OraLabeledStat,
					context.SymbolResolver)
					|| OraDecorations.GetCursorIsOpenFlag(openFor, context.ItemInstance) != null;
			}
			// Falls back to plain OPEN or CLOSE statements that carry an IS OPEN flag.
			return TryGetPlainOpenOrCloseFlag(node, context, out _, out _);
		}

		/// <summary>
		/// Decorations are read from ctx.OriginalNode, while node.Stat supplies the already
		/// converted statement that gets emitted.
		/// </summary>
		protected override SqlStat[] NewNodes(OraStat node, OraToSnowContext ctx, ref OraCursorOpenCloseStatementLocalContext localCtx)
		{
			if (ctx.IsSnowScriptTarget())
			{
				// The no-op check falls back to node when the original node is not an OraStat.
				var noOpSite = ctx.OriginalNode as OraStat ?? node;
				if (OraDecorations.GetCursorIsOpenNoOpGuard(noOpSite, ctx.ItemInstance))
				{
					// Returning an empty array removes the statement from the output.
					return Array.Empty<SqlStat>();
				}
			}
			// A plain OPEN yields the converted statement followed by SET flag = true; a CLOSE
			// yields the same with false.
			if (TryGetPlainOpenOrCloseFlag(ctx.OriginalNode as OraStat, ctx, out var plainFlag, out var plainIsOpen))
			{
				return new SqlStat[]
				{
					Sf.Stat(node.Stat, true),
					OraCursorIsOpenEmitHelper.BuildSetStatement(plainFlag, plainIsOpen),
				};
			}
			if (ctx.IsSnowScriptTarget()
				&& ctx.OriginalNode is OraStat proactiveReusedOpen
				&& OraDecorations.GetReusedRefCursorMergedOpen(proactiveReusedOpen, ctx.ItemInstance) is string proactiveMergedCursor
				&& !OraDecorations.IsRefCursorTableReturn(proactiveReusedOpen, ctx.ItemInstance))
			{
				return CreateMergedOpenStatements(node, proactiveReusedOpen, proactiveMergedCursor, ctx);
			}
			// For a captured procedure call site, the resultset name from the decoration names the
			// cursor, and with the suffix added it names the resultset variable the cursor is
			// declared over.
			if (ctx.IsSnowScriptTarget()
				&& ctx.OriginalNode is OraStat capturedOpen
				&& IsCapturedProcedureCallSite(capturedOpen, ctx)
				&& OraDecorations.GetRefCursorCallCaptureOpen(capturedOpen, ctx.ItemInstance) is string capturedResultset)
			{
				// Emit the rewritten OPEN, then rebind the cursor from its resultset.
				return new SqlStat[]
				{
					Sf.Stat(node.Stat, true),
					CreateResultsetCursorDeclaration(Sql.SimpleName(capturedResultset), OraCursorVariableUtils.AddResultsetSuffix(capturedResultset)),
					CreateOpenStatement(capturedResultset),
				};
			}
			if (node.Stat is SqlExecute sqlExecute)
			{
				var executeBody = sqlExecute.ExecuteBody;
				// Only EXECUTE forms with an expression body and an INTO clause are expanded here;
				// other EXECUTE statements reach the fallback below.
				if (executeBody is SqlExecuteBodyExpr sqlExecuteBodyExpr
					&& executeBody.IntoClause != null)
				{
					// The expansion produces several new statements, so automatic comment copying
					// is turned off for this node.
					localCtx.SuppressCommentPreservation = true;
					// When the original node is flagged for a no-data-found row check, the
					// expansion is told to emit that check.
					bool noDataFound = ctx.OriginalNode is OraStat noDataFoundStatement
						&& OraDecorations.GetNoDataFoundRowCheck(noDataFoundStatement, ctx.ItemInstance);
					return OraExecuteImmediateSelectIntoExpand.CreateStatements(
						sqlExecuteBodyExpr.Expr,
						sqlExecuteBodyExpr.UsingClause,
						executeBody.IntoClause.Into,
						ctx,
						EwiProcessor,
						node,
						noDataFound);
				}
			}
			// Any statement not handled above, and any OPEN FOR without LET expansion, is kept as
			// converted, with the IS OPEN flag SET appended when one exists.
			if (!(node.Stat is OraPlOpenForStatement openForStatement) ||
				!OraCursorIsOpenOpenForGate.UsesLetExpansion(openForStatement, ctx.Parent is OraLabeledStat, ctx.SymbolResolver))
			{
				var statements = new List<SqlStat> { Sf.Stat(node.Stat, true) };
				AppendOpenForIsOpenFlagSet(ctx, statements);
				return statements.ToArray();
			}
			// LET expansion path; the flag SET follows the generated OPEN so the flag turns true
			// only after the cursor is bound.
			var cursorVariableName = OraOpenForStatementUtils.GetCursorVariableName(openForStatement);
			var newStatements = CreateNewStatements(openForStatement, cursorVariableName, ctx);
			AppendOpenForIsOpenFlagSet(ctx, newStatements);
			return newStatements.ToArray();
		}

		/// <summary>
		/// True only for EXECUTE IMMEDIATE ... INTO whose dynamic SQL parsed cleanly, resolves to
		/// exactly one branch, and whose parsed unit holds exactly one statement that is a SELECT,
		/// either bare or wrapped in an OraStat.
		/// </summary>
		internal static bool IsProvableExecuteImmediateSelectInto(SqlExecute execute, OraToSnowContext ctx)
		{
			if (!IsExecuteImmediateSelectIntoCandidate(execute, ctx))
			{
				return false;
			}
			if (Decorations.HasDynamicSqlParsingError(execute, ctx.ItemInstance))
			{
				return false;
			}
			var src = (ISqlDynamicSqlExecution)execute;
			var dynExpr = src.GetDynamicSqlExpression();
			// Malformed markers, any fully or partly commented-out branch, or preserved fallback
			// warnings each rule out expansion.
			if (dynExpr is { } proof &&
				(Decorations.HasMalformedMarkers(proof, ctx.ItemInstance)
				|| Decorations.AllBranchesCommentedOut(proof, ctx.ItemInstance)
				|| Decorations.SomeBranchesCommentedOut(proof, ctx.ItemInstance)
				|| Decorations.GetPreservedBranchEwisFallback(proof, ctx.ItemInstance).Any()))
			{
				return false;
			}
			// A block expression with exactly one branch uses that branch; otherwise the
			// resolved-branch decoration is used, so two branches without a resolved one give null
			// and the method returns false.
			var branch = dynExpr is SqlDynamicSqlBlockExpr { Branches: { Count: 1 } branches }
				? branches[0]
				: dynExpr != null ? Decorations.GetResolvedDynamicSqlBranch(dynExpr, ctx.ItemInstance) : null;
			if (branch is null)
			{
				return false;
			}
			// The branch itself may be the unit; otherwise its first direct OrasUnit child is
			// used.
			var parsedUnit = branch as Miberia.Ora.Script.Ast.OrasUnit
				?? branch.Children(false).OfType<Miberia.Ora.Script.Ast.OrasUnit>().FirstOrDefault();
			// Zero statements, or two such as a SELECT followed by an UPDATE, reject expansion.
			if (parsedUnit?.Stats is not { Count: 1 })
			{
				return false;
			}
			return parsedUnit.Stats[0] is Miberia.Ora.Script.Ast.OrasStatWithTermination
			{
				Stat: SqlSelect or OraStat { Stat: SqlSelect }
			};
		}

		private static bool IsSnowScriptRoutineBody(OraToSnowContext ctx) =>
			ctx.ProceduralContext.To(ProceduralObjectKind.Procedure, TargetLanguages.SnowScript) ||
			ctx.ProceduralContext.To(ProceduralObjectKind.Function, TargetLanguages.SnowScript);

		/// <summary>
		/// Requires a Snowflake Scripting routine body and target, prior dynamic SQL analysis, an
		/// IMMEDIATE start, an expression body with INTO and no dynamic clause.
		/// </summary>
		private static bool IsExecuteImmediateSelectIntoCandidate(SqlExecute execute, OraToSnowContext ctx)
		{
			if (!IsSnowScriptRoutineBody(ctx)
				|| !ctx.IsSnowScriptTarget()
				|| !Decorations.WasAnalyzedForDynamicSql(ctx)
				|| execute.ExecuteStart is not SqlExecuteImmediate
				|| execute.ExecuteBody is not SqlExecuteBodyExpr { IntoClause: { } intoClause } sqlExecuteBodyExpr
				|| sqlExecuteBodyExpr.DynamicClause() != null
				|| sqlExecuteBodyExpr.ExecuteOptions.Any(option => false))
			{
				return false;
			}
			// Every INTO target must be a plain argument with an expression that is not a
			// collection marked for commenting out; an empty argument list passes, because All on
			// an empty sequence returns true.
			return intoClause.Into.Arguments.All(argument => argument is SqlArgument
			{
				Expr: { } argumentExpression,
			} && !OraCollectionHelper.ShouldBeCommented(argumentExpression, ctx.SymbolResolver));
		}
		/// <summary>
		/// A call site counts only if it has a capture-open decoration and at least one capture,
		/// and every capture is a call to a procedure turned into a function.
		/// </summary>
		private static bool IsCapturedProcedureCallSite(OraStat statement, OraToSnowContext ctx)
		{
			if (OraDecorations.GetRefCursorCallCaptureOpen(statement, ctx.ItemInstance) == null)
			{
				return false;
			}
			var captures = OraRefCursorCallCapturePlanner.GetSiteCaptures(statement, ctx.ItemInstance);
			return captures.Count > 0 && captures.All(capture => capture.Expression is SqlFunctionExpr function
				&& OraUdfTransformationService.IsCallToProcedureTransformedFunction(function, ctx));
		}

		/// <summary>
		/// The flag is set to true only when the original statement is an OPEN FOR that carries an
		/// IS OPEN flag name.
		/// </summary>
		private static void AppendOpenForIsOpenFlagSet(OraToSnowContext ctx, List<SqlStat> newStatements)
		{
			if (ctx.OriginalNode is OraStat { Stat: OraPlOpenForStatement origOpenFor } &&
				OraDecorations.GetCursorIsOpenFlag(origOpenFor, ctx.ItemInstance) is string flag)
			{
				newStatements.Add(OraCursorIsOpenEmitHelper.BuildSetStatement(flag, true));
			}
		}

		// True for a plain OPEN/CLOSE statement that carries a cursor IS OPEN flag.
		private static bool TryGetPlainOpenOrCloseFlag(OraStat wrapper, OraToSnowContext ctx, out string flagName, out bool isOpen)
		{
			// Outs are reset first so a false result always leaves null and false.
			flagName = null;
			isOpen = false;
			// A null wrapper, for example when OriginalNode is not an OraStat, falls to the
			// default case and returns false.
			switch (wrapper?.Stat)
			{
				case OraPlOpenStatement open when OraDecorations.GetCursorIsOpenFlag(open, ctx.ItemInstance) is { } openFlag:
					flagName = openFlag;
					isOpen = true;
					return true;
				case SqlCloseStatement close when OraDecorations.GetCursorIsOpenFlag(close, ctx.ItemInstance) is { } closeFlag:
					flagName = closeFlag;
					isOpen = false;
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Builds an OPEN of the named cursor with no arguments.
		/// </summary>
		private static SfStat CreateOpenStatement(string cursorName) => Sf.Stat(
			Sql.OpenStatement(Sql.SimpleName(cursorName), null), true);

		/// <summary>
		/// After dynamic SQL analysis the FOR expression is returned unchanged; otherwise embedded
		/// code is transformed, and the original is kept when the helper reports no change.
		/// </summary>
		private static SqlExpr GetNewForExpression(SqlExpr originalForExpression, OraToSnowContext context)
		{
			if (Decorations.WasAnalyzedForDynamicSql(context))
			{
				return originalForExpression;
			}
			var transformer = new OraEmbeddedTransformer<OraToSnowContext>(context, null);
			bool transformed = DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>.TransformEmbeddedCodeExpression(originalForExpression, context, transformer, out var updatedForExpression);
			return !transformed ? originalForExpression : updatedForExpression;
		}

		/// <summary>
		/// Builds resultset := (EXECUTE IMMEDIATE expr), adding a USING option only when a using
		/// clause is given.
		/// </summary>
		private static SfStat CreateResultsetAssignmentStatement(string resultsetName, SqlExpr forExpression, SqlUsing usingClause)
		{
			var executeBodyOptions = usingClause != null
				? new SqlExecuteBodyOption[] { Sql.ExecuteBodyUsing(usingClause) }
				: null;
			var executeBody = Sql.ExecuteBodyExpr(forExpression, executeBodyOptions);
			var subQuery = Sql.SubQuery(
				Sql.Execute(Sql.ExecuteImmediate(), executeBody), true, true);
			var assignStat = Sf.AssignStat(Sql.SimpleName(resultsetName), subQuery);
			return Sf.Stat(assignStat, true);
		}

		private static SfStat CreateQueryResultsetAssignmentStatement(
			string resultsetName,
			SqlQuery query)
		{
			var assignStat = Sf.AssignStat(
				Sql.SimpleName(resultsetName),
				Sql.SubQuery(query, true, true));
			return Sf.Stat(assignStat, true);
		}
		/// <summary>
		/// Declares the cursor inline over the resultset variable, so a following OPEN reads rows
		/// already captured there.
		/// </summary>
		private static SfStat CreateResultsetCursorDeclaration(SqlName cursorName, string resultsetName)
		{
			var cursorDeclaration = Sf.CursorDeclaration(
				cursorName,
				Sql.CursorSetQueryOrName(Sql.SimpleName(resultsetName)));
			return Sf.Stat(Sf.InlineDeclaration(cursorDeclaration), true);
		}

		private SqlStat[] CreateMergedOpenStatements(OraStat node, OraStat originalStatement, string mergedCursorName, OraToSnowContext ctx)
		{
			// The emit name, when present, names the declared and opened cursor, while the
			// resultset variable always comes from the merged name.
			var emitCursorName = OraDecorations.GetReusedRefCursorEmitName(originalStatement, ctx.ItemInstance)
				?? mergedCursorName;
			return new SqlStat[]
			{
				Sf.Stat(node.Stat, true),
				CreateResultsetCursorDeclaration(Sql.SimpleName(emitCursorName), OraCursorVariableUtils.AddResultsetSuffix(mergedCursorName)),
				CreateOpenStatement(emitCursorName),
			};
		}

		/// <summary>
		/// Produces the statements for a LET-expanded OPEN FOR: a static query becomes a cursor
		/// declaration plus OPEN, and a dynamic expression first assigns its EXECUTE IMMEDIATE
		/// result to a resultset variable.
		/// </summary>
		private List<SqlStat> CreateNewStatements(OraPlOpenForStatement openForStatement, string cursorVariableName, OraToSnowContext ctx)
		{
			bool forValueOverride = false;
			string reusedMergedCursor = null;
			if (ctx.OriginalNode is OraStat { Stat: OraPlOpenForStatement ownOpenFor })
			{
				// For a reused ref cursor branch open or a table return, only the resultset
				// assignment is emitted, with no declaration and no OPEN.
				forValueOverride = OraDecorations.IsReusedRefCursorBranchOpen(ownOpenFor, ctx.ItemInstance)
					|| OraDecorations.IsRefCursorTableReturn(ownOpenFor, ctx.ItemInstance);
				reusedMergedCursor = OraDecorations.GetReusedRefCursorEmitName(ownOpenFor, ctx.ItemInstance);
			}

			// A reused emit name replaces the cursor variable name in both the declaration and the
			// OPEN.
			var effectiveCursor = reusedMergedCursor ?? cursorVariableName;
			var cursorName = openForStatement.CursorVariable.Value2;
			if (reusedMergedCursor != null)
			{
				cursorName = Sql.SimpleName(reusedMergedCursor);
			}
			// The resultset name is derived from the original cursor variable name, even when an
			// emit name is in use.
			var cursorResultsetVariableName = OraCursorVariableUtils.AddResultsetSuffix(cursorVariableName);

			var newStatements = new List<SqlStat>();
			if (openForStatement.ForValue is { HasValue1: true } && forValueOverride)
			{
				newStatements.Add(CreateQueryResultsetAssignmentStatement(
					cursorResultsetVariableName,
					openForStatement.ForValue.Value1));
			}
			else if (openForStatement.ForValue is { HasValue1: true })
			{
				var cursorSetQueryOrName = Sql.CursorSetQueryOrName(openForStatement.ForValue.Value1);
				newStatements.Add(CreateCursorAssignment(openForStatement, cursorName, cursorSetQueryOrName, ctx));
				newStatements.Add(CreateOpenStatement(effectiveCursor));
			}
			else if (openForStatement.ForValue is { HasValue2: true })
			{
				// The FOR expression may be rewritten for embedded code before it is wrapped in
				// EXECUTE IMMEDIATE.
				var forExpression = GetNewForExpression(openForStatement.ForValue.Value2, ctx);
				newStatements.Add(CreateResultsetAssignmentStatement(cursorResultsetVariableName, forExpression, openForStatement.UsingClause.GetValueOrDefault()));

				if (!forValueOverride)
				{
					var cursorSetQueryOrName = Sql.CursorSetQueryOrName(Sql.SimpleName(cursorResultsetVariableName));

					newStatements.Add(CreateCursorAssignment(openForStatement, cursorName, cursorSetQueryOrName, ctx));
					newStatements.Add(CreateOpenStatement(effectiveCursor));
				}
			}

			// The warning goes on the first generated statement, so ForValue has to hold one of
			// its two values for the list to be non-empty.
			OraDynamicSqlUsagesHelper.AddWarning(openForStatement, newStatements[0], ctx);

			return newStatements;
		}

		private SfStat CreateCursorAssignment(OraPlOpenForStatement openForStatement, SqlName declaredName, SqlCursorSetQueryOrName cursorSetQueryOrName, OraToSnowContext ctx)
		{
			// Declares the cursor inline, then lets the helper attach its already-used cursor name
			// message to that statement.
			var cursorDeclaration = Sf.CursorDeclaration(declaredName, cursorSetQueryOrName);
			var cursorAssignment = Sf.Stat(
				Sf.InlineDeclaration(cursorDeclaration), true);
			var cursorAssignmentWithEwi = OraOpenForStatementUtils.AddAlreadyUsedCursorNameErrorMessage(
				openForStatement, cursorAssignment, ctx);
			return cursorAssignmentWithEwi;
		}

	}
}
