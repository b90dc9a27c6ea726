using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Adds EWI annotations to subquery replacements that were lifted from
/// correlated KEEP (DENSE_RANK) functions and flags the remaining Oracle KEEP clauses.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraKeepDenseRankSubqueryReplacer : OraSingleReplaceAstDelegate<SqlSubQuery, SqlExpr, OraToSnowContext>
{
	/// <inheritdoc />
	public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

	/// <summary>
	/// Only applies to subqueries that OraKeepDenseRankSelectReplacer will lift to top-level replacements.
	/// </summary>
	protected override bool IsApplicable(SqlSubQuery node, OraToSnowContext context)
	{
		return OraKeepDenseRankSelectReplacer.WillLiftCorrelatedSubquery(node, context);
	}

	/// <summary>
	/// Replaces the correlated subquery with pre-computed lifted expression, adding EWIs.
	/// Returns the node unchanged (with EWI) if the lifted expression is not found.
	/// </summary>
	protected override SqlExpr NewNode(SqlSubQuery node, OraToSnowContext ctx)
	{
		// The context's original node is tried first because the lifted-expression map may be
		// keyed by the subquery as it stood before earlier rewrites; the current node is the
		// fallback key.
		var matched = node;
		if (ctx.OriginalNode is SqlSubQuery originalSubquery)
		{
			matched = originalSubquery;
		}

		// Remove rather than lookup, so each lifted expression is consumed at most once; a second
		// visit of the same subquery falls into the EWI-only branch below.
		if (!ctx.KeepLiftedSubqueries.Remove(matched, out var replacement) &&
		    !ctx.KeepLiftedSubqueries.Remove(node, out replacement))
		{
			// Without a lifted expression the subquery is kept as is, but still flagged, so the
			// limitation is never silently dropped.
			EwiProcessor.AddEwiDecoration(node, ctx, IssueName.CorrelatedKeepRankLimitation);
			return node;
		}

		AddCorrelatedNorvevex(replacement, ctx);
		return replacement;
	}

	/// <summary>
	/// Adds EWI decoration to the lifted expression (if it is a subquery) and its descendant subqueries.
	/// </summary>
	private void AddCorrelatedNorvevex(SqlExpr expr, OraToSnowContext ctx)
	{
		if (expr is SqlSubQuery subQueryExpr)
		{
			EwiProcessor.AddEwiDecoration(subQueryExpr, ctx, IssueName.CorrelatedKeepRankLimitation);
		}

		if (expr is not Compound compound)
		{
			return;
		}

		// Every nested subquery inside the lifted expression is flagged too, since each may still
		// carry the correlation limitation.
		foreach (var nestedSubQuery in compound.DescendentCompounds(false).OfType<SqlSubQuery>())
		{
			EwiProcessor.AddEwiDecoration(nestedSubQuery, ctx, IssueName.CorrelatedKeepRankLimitation);
		}
	}
}
