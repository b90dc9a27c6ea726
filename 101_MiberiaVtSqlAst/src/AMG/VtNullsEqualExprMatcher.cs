/*
 * Matches VtNullsEqualExpr nodes by handing their single Expr property to the matcher given to the
 * constructor. Match returns one pass-or-fail result, MultiMatchCompound lazily yields each result
 * the Expr matcher produces from the incoming state, and GenerateMatchinePattern writes a pattern
 * wrapping the Expr matcher's own pattern.
 */
namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public class VtNullsEqualExprMatcher
		: global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{
		/// <summary>
		/// Set once by the constructor and used by all three methods.
		/// </summary>
		private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

		public VtNullsEqualExprMatcher(
			global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
		{
			this.ExprPropMatcher = ExprPropMatcher;
		}

		public override global::Zenletia.Common.Tools.Matching.IMatchResult
			Match(global::Zenletia.Common.AST.ICompound compound)
		{
			// Stays Fail for any node that is not a VtNullsEqualExpr.
			var result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			if (compound is VtNullsEqualExpr specItem)
			{
				result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				var intermediateResult
					= this.ExprPropMatcher
						.MatchCompound(specItem.Expr);
				// The Expr matcher's failed result is returned directly, not combined.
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
			// A node of another type yields an empty sequence instead of a failure result.
			if (compound is VtNullsEqualExpr specItem)
			{
				foreach (var intermediateResult
				in
				this.ExprPropMatcher
					.MultiMatchCompound(specItem.Expr, baseResult, ctxt))
				{
					baseResult = intermediateResult;
					yield return baseResult;
				}
			}
		}

		public override void GenerateMatchinePattern(
			global::System.Text.StringBuilder builder)
		{
			// Writes "(VtNullsEqualExpr _: ((@`_.Expr` :", the Expr pattern, and three closing
			// parentheses.
			builder.Append("(");
			builder.Append("VtNullsEqualExpr _");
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
