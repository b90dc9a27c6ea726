/*
 * Matches VtSetExpression nodes by running a sequence matcher over their Expr list of SqlExpr
 * items, starting at position 0. Match returns one combined result, MultiMatchCompound yields each
 * alternative the sequence matcher reports, and GenerateMatchinePattern writes a pattern that
 * wraps the sequence matcher's own pattern.
 */
namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public class VtSetExpressionMatcher
		: global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{
		/// <summary>
		/// Matches the whole Expr list, not a single expression.
		/// </summary>
		private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ExprPropMatcher;

		public VtSetExpressionMatcher(
			global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> ExprPropMatcher)
		{
			this.ExprPropMatcher = ExprPropMatcher;
		}

		public override global::Zenletia.Common.Tools.Matching.IMatchResult
			Match(global::Zenletia.Common.AST.ICompound compound)
		{
			// Stays Fail for any node that is not a VtSetExpression.
			var result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			if (compound is VtSetExpression specItem)
			{
				result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				var intermediateResult
					= this.ExprPropMatcher
						.Match(0, specItem.Expr);
				// The sequence matcher's failed result is returned directly.
				if (!intermediateResult.Success)
					return intermediateResult;
				result = result.Combine(intermediateResult);
			}
			return result;
		}

		public override global::System.Collections.Generic
			.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult>
			MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound,
				global::Zenletia.Common.Tools.Matching.IMatchResult currBs,
				global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
		{
			var baseResult
				= currBs;
			if (compound is VtSetExpression specItem)
			{
				// Each result becomes the new base state and is yielded at once; a node of another
				// type yields nothing.
				foreach (var intermediateResult
				in
				this.ExprPropMatcher
					.MultiMatch(0, specItem.Expr, baseResult, ctxt))
				{
					baseResult = intermediateResult;
					yield return baseResult;
				}
			}
		}

		public override void GenerateMatchinePattern(
			global::System.Text.StringBuilder builder)
		{
			// The three opening parentheses here are closed by the three appended after the Expr
			// pattern.
			builder.Append("(");
			builder.Append("VtSetExpression _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expr` :");
			this.ExprPropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
