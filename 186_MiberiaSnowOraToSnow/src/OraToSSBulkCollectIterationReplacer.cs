using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
	/// <summary>
	/// Rewrites `IF &lt;coll&gt;.COUNT &lt;op&gt; &lt;literal&gt; THEN FOR i IN ...
	/// &lt;coll&gt;.COUNT LOOP ... END LOOP; END IF;` into a cursor declaration over the row
	/// variable followed by a FOR ROW_VARIABLE IN cursor loop.
	/// </summary>
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraToSSBulkCollectIterationReplacer :
		OraToSSSingleReplaceAstDelegate<SqlIfStatement, SqlStat, OraToSnowContext>
	{
		private const string CursorNamePrefix  = "CUR_";
		private const string RowVariableName   = "ROW_VARIABLE";
		private const string CollectionCountAttribute = "COUNT";
		private const string DefaultProjectionColumn  = "VAL";

		public override PriorityLevel SCPriority => PriorityLevel.High;

		/// <summary>
		/// Children are not visited, so the original IF body is never transformed separately before
		/// or after this node is replaced.
		/// </summary>
		protected override void BeforeChildren(SqlIfStatement node, OraToSnowContext ctx)
			=> ctx.Visitor.SkipChildren();

		protected override bool CustomIsApplicable(SqlIfStatement node, OraToSnowContext context)
		{
			// Only rewrite when BULK COLLECT INTO targets are known AND the
			// `IF <Coll>.COUNT ...` guard targets one of those collections.
			var targets = context.BulkCollectIntoTargets;
			// Null when the procedure body is not a declare-section body, so BULK COLLECT targets
			// could not be resolved and nothing is rewritten.
			if (targets == null)
			{
				return false;
			}

			// The replacement keeps only the loop, so any ELSIF or ELSE branch would be dropped;
			// such IFs are left alone.
			if (node.ElseIf.Count > 0 || node.Else.HasValue)
			{
				return false;
			}

			if (!TryGetCountGuardName(node.ConditionalExpression, out var countCollectionName))
			{
				return false;
			}

			if (!targets.IsTarget(countCollectionName))
			{
				return false;
			}

			var forLoop = FindForLoop(node.Statements);

			// Both the guard and the loop's upper bound must name the same collection, compared
			// case-insensitively as PL/SQL identifiers are.
			return forLoop is not null && TryGetCountIteratorName(forLoop, out var countIteratorName) &&
			       string.Equals(countIteratorName, countCollectionName, StringComparison.OrdinalIgnoreCase);
		}

		protected override SqlStat NewNode(SqlIfStatement node, OraToSnowContext ctx)
		{
			// Collection name from the IF condition.
			_ = TryGetCountGuardName(node.ConditionalExpression, out var collectionName);

			// The for loop is the sole statement in the IF body.
			var forLoop = FindForLoop(node.Statements);

			// Resolve the row-variable identity from the target registry.
			var targets = ctx.BulkCollectIntoTargets;
			string? rowVarName = null;
			string? iteratorName = null;
			// On a failed lookup both out values stay null; iteratorName then reaches
			// RewriteStatement as null and the projection falls back to VAL.
			_ = targets?.TryGet(collectionName, out rowVarName, out iteratorName);

			if (rowVarName is null)
			{
				// Fall back to the collection name when no row variable is registered.
				rowVarName = collectionName;
			}

			// The cursor name is the collection name with a fixed prefix, so it stays distinct from the row variable.
			var cursorName = CursorNamePrefix + collectionName.ToUpperInvariant();

			// Statement 1: CURSOR <cursorName> FOR <rowVarName> + ';'
			var cursorStat = Sf.Stat(Sf.InlineDeclaration(
				Sf.CursorDeclaration(Sql.SimpleName(cursorName),
					Sql.CursorSetQueryOrName(Sql.SimpleName(rowVarName)))));

			// Only used to match `coll(i)` references in the body; "I" is the fallback when the
			// loop declares no iterand.
			var iterName = forLoop?.Iterator?.IterandDecl?.PlsIdentifier?.GetName() ?? "I";

			// Rewrite Collection(iterator) references in the loop body into ROW_VARIABLE.<column> accesses
			// and wrap the rewritten body in a FOR ROW_VARIABLE IN <cursorName> loop.
			var rewrittenStatements = new SequenceBuilder<ISqlStatement>();
			// CustomIsApplicable already required a loop here, so the null-forgiving access holds
			// as long as both use FindForLoop on the same statements.
			foreach (var stat in forLoop!.BasicLoop.Statements)
			{
				// Only top-level assignment statements are rewritten; other statements and nested
				// blocks are copied unchanged.
				rewrittenStatements.Add(RewriteStatement(stat, collectionName, iterName, iteratorName));
			}

			var doBody = Sql.ForDoLoopBody(rewrittenStatements.Build());
			var forBody = Sf.ForCursorBody(Sql.SimpleName(cursorName));
			var forStmt = Sql.ForStatement(AsInKeyword.In, forBody, doBody,
				Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(RowVariableName))));

			// The declaration and loop are returned as one statement, which is why this replacer's
			// output type is the general SqlStat.
			return Sf.ForWithDeclarationStat(cursorStat, forStmt);
		}

		private static OraPlForLoopStatement? FindForLoop(Sequence<ISqlStatement> statements)
		{
			// Exactly one statement is required; a body with extra statements around the loop is
			// not rewritten.
			if (statements.Count != 1) return null;

			var stat = statements.First;
			if (stat is OraPlForLoopStatement directFor) return directFor;

			// The loop may arrive wrapped in an OraStat, so both the bare and the wrapped form are
			// accepted.
			if (stat is OraStat { Stat: OraPlForLoopStatement wrappedFor }) return wrappedFor;

			return null;
		}

		// Detects `CollName.COUNT <op> <literal>` and returns CollName, so the caller can verify it
		// against the set of declared BULK COLLECT INTO collection variables.
		private static bool TryGetCountGuardName(SqlExpr expr, out string? collectionName)
		{
			collectionName = null;

			// The right side must be a literal, so guards like `x.COUNT > n` with a variable n are
			// not matched.
			if (expr is not SqlBinaryOperation { Right: SqlLiteralExpr } binOp) return false;

			return TryExtractCountOwner(binOp.Left, out collectionName);
		}

		private static bool TryExtractCountOwner(SqlExpr expr, out string? collectionName)
		{
			collectionName = null;

			// COUNT can be parsed as a member access or as the last part of a dotted name; both
			// forms are handled.
			if (expr is SqlMemberAccessExpr ma &&
			    string.Equals(ma.Member.GetName(), CollectionCountAttribute, StringComparison.OrdinalIgnoreCase))
			{
				if (ma.Owner is ISqlName owner)
				{
					collectionName = owner.GetName();
					return true;
				}
			}

			if (expr is SqlExprName sn)
			{
				var names = sn.Names.ToList();
				if (names.Count >= 2 && string.Equals(names[^1], CollectionCountAttribute, StringComparison.OrdinalIgnoreCase))
				{
					// A dotted owner is rejoined, so `pkg.coll.COUNT` yields "pkg.coll".
					collectionName = string.Join(".", names.Take(names.Count - 1));
					return true;
				}
			}

			return false;
		}

		private static bool TryGetCountIteratorName(OraPlForLoopStatement forLoop, out string? collectionName)
		{
			collectionName = null;

			var ctlSeq = forLoop.Iterator?.IterationCtlSeq;
			if (ctlSeq is null) return false;

			var firstCtl = ctlSeq.First;
			if (firstCtl is null) return false;

			// Only the first control of a stepped `lo..hi` range is checked, and only its upper
			// bound has to be `<coll>.COUNT`.
			if (firstCtl.IterationControl is not OraPlSteppedControl stepped) return false;

			return TryExtractCountOwner(stepped.UpperBound, out collectionName);
		}

		private ISqlStatement RewriteStatement(ISqlStatement stat, string collectionName, string iteratorName, string projectionColumn)
		{
			if (stat is not OraStat { Stat: OraPlAssignmentStatement assign }) return stat;

			var newExpr = RewriteExpression(assign.Expression, collectionName, iteratorName, projectionColumn);
			// A new statement is built only when the expression changed, so untouched assignments
			// keep their original node.
			if (!ReferenceEquals(newExpr, assign.Expression))
			{
				var newAssign = Ora.PlAssignmentStatement(assign.AssigmentTarget, newExpr);
				return Ora.Stat(newAssign);
			}

			return stat;
		}

		private SqlExpr RewriteExpression(SqlExpr expr, string collectionName, string iteratorName, string projectionColumn)
		{
			// Recurse into binary operations first.
			if (expr is SqlBinaryOperation binOp)
			{
				var newLeft = RewriteExpression(binOp.Left, collectionName, iteratorName, projectionColumn);
				var newRight = RewriteExpression(binOp.Right, collectionName, iteratorName, projectionColumn);
				if (!ReferenceEquals(newLeft, binOp.Left) || !ReferenceEquals(newRight, binOp.Right))
				{
					// If neither side changed, execution falls through and the unchanged
					// expression is returned at the end.
					return binOp.Copy(newLeft, newRight);
				}
			}

			// Recognise Collection(iterVar) and replace with ROW_VARIABLE.PROJECTION_COLUMN.
			if (expr is SqlFunctionExpr funcExpr &&
			    funcExpr.Name is ISqlName funcName &&
			    string.Equals(funcName.GetName(), collectionName, StringComparison.OrdinalIgnoreCase) &&
			    funcExpr.ArgumentList?.Arguments?.First is SqlArgument arg &&
			    arg.Expr is ISqlName argName &&
			    string.Equals(argName.GetName(), iteratorName, StringComparison.OrdinalIgnoreCase))
			{
				// Use the projection column, falling back to VAL if unavailable.
				var name = (string.IsNullOrEmpty(projectionColumn)
					? DefaultProjectionColumn
					: projectionColumn).ToUpperInvariant();
				
				return Sql.MemberAccessExpr(
					Sql.SingleNameExpr(RowVariableName),
					Sql.SimpleName(name));
			}

			return expr;
		}
	}
}
