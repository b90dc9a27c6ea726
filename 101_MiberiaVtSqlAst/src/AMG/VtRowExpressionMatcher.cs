/*
 * Matches VtRowExpression nodes by checking ParenthesizedExpr and then the optional
 * CorrelationClause, both as compounds. Match stops at the first failing property,
 * MultiMatchCompound matches CorrelationClause on top of each ParenthesizedExpr alternative and
 * yields every resulting state, and GenerateMatchinePattern joins both property patterns with "&".
 */
namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public class VtRowExpressionMatcher
		: global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{
		/// <summary>
		/// ParenthesizedExpr is required on the node and always matched first.
		/// </summary>
		private global::Zenletia.Common.Tools.Matching.IMatcher ParenthesizedExprPropMatcher;

		/// <summary>
		/// Unlike the Operator options elsewhere, this option's inner matcher is applied with
		/// MatchCompound, not MatchAtom.
		/// </summary>
		private global::Zenletia.Common.Tools.Matching.OptionMatcher CorrelationClausePropMatcher;

		public VtRowExpressionMatcher(
			global::Zenletia.Common.Tools.Matching.IMatcher ParenthesizedExprPropMatcher,
			global::Zenletia.Common.Tools.Matching.OptionMatcher CorrelationClausePropMatcher)
		{
			this.ParenthesizedExprPropMatcher = ParenthesizedExprPropMatcher;
			this.CorrelationClausePropMatcher = CorrelationClausePropMatcher;
		}

		public override global::Zenletia.Common.Tools.Matching.IMatchResult
			Match(global::Zenletia.Common.AST.ICompound compound)
		{
			// A node that is not a VtRowExpression returns this Fail.
			var result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			if (compound is VtRowExpression specItem)
			{
				result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				var intermediateResult
					= this.ParenthesizedExprPropMatcher
						.MatchCompound(specItem.ParenthesizedExpr);
				// CorrelationClause is skipped when ParenthesizedExpr fails.
				if (!intermediateResult.Success)
					return intermediateResult;
				result = result.Combine(intermediateResult);
				// Present and specified runs the inner matcher, both absent succeeds, and a clause
				// on the node with no matcher specified, or the reverse, fails.
				if (specItem.CorrelationClause.HasValue && this.CorrelationClausePropMatcher.Specified)
					intermediateResult = this.CorrelationClausePropMatcher.Matcher
						.MatchCompound(specItem.CorrelationClause.Value);
				else if (!specItem.CorrelationClause.HasValue && !this.CorrelationClausePropMatcher.Specified)
					intermediateResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				else
					intermediateResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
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
			if (compound is VtRowExpression specItem)
			{
				// Each ParenthesizedExpr alternative seeds one CorrelationClause pass; a node of
				// another type yields nothing.
				foreach (var intermediateResult
				in
				this.ParenthesizedExprPropMatcher
					.MultiMatchCompound(specItem.ParenthesizedExpr, baseResult, ctxt))
				{
					baseResult = intermediateResult;
					global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> matchResultEnumerable;
					// The presence test is the same on every pass, so a mismatch breaks on the
					// first pass and the sequence ends empty.
					if (specItem.CorrelationClause.HasValue && this.CorrelationClausePropMatcher.Specified)
						matchResultEnumerable = this.CorrelationClausePropMatcher.Matcher
							.MultiMatchCompound(specItem.CorrelationClause.Value, baseResult, ctxt);
					else if (!specItem.CorrelationClause.HasValue && !this.CorrelationClausePropMatcher.Specified)
						matchResultEnumerable = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(baseResult);
					else
						break;
					// Example: two ParenthesizedExpr results, with CorrelationClause absent on
					// both sides, yield those two states unchanged.
					foreach (var intermediateResult0
					in
					matchResultEnumerable
					)
					{
						baseResult = intermediateResult0;
						yield return baseResult;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(
			global::System.Text.StringBuilder builder)
		{
			// Opens three parentheses closed by the three appended after the CorrelationClause
			// pattern.
			builder.Append("(");
			builder.Append("VtRowExpression _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ParenthesizedExpr` :");
			this.ParenthesizedExprPropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.CorrelationClause` :");
			this.CorrelationClausePropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
