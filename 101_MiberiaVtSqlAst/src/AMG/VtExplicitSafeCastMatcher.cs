/*
 * Matches VtExplicitSafeCast nodes by checking Expr and then DataType with the two matchers passed
 * to the constructor. Match returns either the first failing property result or the combination of
 * both, MultiMatchCompound yields every pairing of alternatives with DataType matched on top of
 * each Expr result, and GenerateMatchinePattern writes both property patterns joined by "&".
 */
namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public class VtExplicitSafeCastMatcher
		: global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{
		private global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

		private global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;

		public VtExplicitSafeCastMatcher(
			global::Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher,
			global::Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
		{
			this.ExprPropMatcher = ExprPropMatcher;
			this.DataTypePropMatcher = DataTypePropMatcher;
		}

		public override global::Zenletia.Common.Tools.Matching.IMatchResult
			Match(global::Zenletia.Common.AST.ICompound compound)
		{
			// A node of any other type gets this Fail unchanged.
			var result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			if (compound is VtExplicitSafeCast specItem)
			{
				result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				var intermediateResult
					= this.ExprPropMatcher
						.MatchCompound(specItem.Expr);
				// DataType is never matched once Expr has failed.
				if (!intermediateResult.Success)
					return intermediateResult;
				result = result.Combine(intermediateResult);
				intermediateResult
					= this.DataTypePropMatcher
						.MatchCompound(specItem.DataType);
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
			if (compound is VtExplicitSafeCast specItem)
			{
				// Example: two Expr results with two DataType results each give four yielded
				// results; a node of another type gives none.
				foreach (var intermediateResult
				in
				this.ExprPropMatcher
					.MultiMatchCompound(specItem.Expr, baseResult, ctxt))
				{
					// Reset from the Expr result on each outer pass so DataType matching starts
					// there, not from the state the previous inner loop left.
					baseResult = intermediateResult;
					foreach (var intermediateResult1
					in
					this.DataTypePropMatcher
						.MultiMatchCompound(specItem.DataType, baseResult, ctxt))
					{
						baseResult = intermediateResult1;
						yield return baseResult;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(
			global::System.Text.StringBuilder builder)
		{
			// Opens three parentheses that are closed by the three appended after the DataType
			// pattern.
			builder.Append("(");
			builder.Append("VtExplicitSafeCast _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expr` :");
			this.ExprPropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.DataType` :");
			this.DataTypePropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
