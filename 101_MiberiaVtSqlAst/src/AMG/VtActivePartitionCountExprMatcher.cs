/*
 * Matches VtActivePartitionCountExpr nodes by handing their IntegerValue property to the matcher
 * held in IntegerValuePropMatcher. Match gives a single pass-or-fail result, MultiMatchCompound
 * lazily yields every result the property matcher produces from the incoming state, and
 * GenerateMatchinePattern writes the same structure out as pattern text.
 */
namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public partial class VtActivePartitionCountExprMatcher
		: global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{
		public override global::Zenletia.Common.Tools.Matching.IMatchResult
			Match(global::Zenletia.Common.AST.ICompound compound)
		{
			// Any node that is not a VtActivePartitionCountExpr skips the block and gets this Fail
			// result back.
			var result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			if (compound is VtActivePartitionCountExpr specItem)
			{
				result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				var intermediateResult
					= this.IntegerValuePropMatcher
						.MatchCompound(specItem.IntegerValue);
				// A failed property result is returned as is, so the caller sees the property's
				// own failure and not a combined one.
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
			// For any other node type the loop never runs, so the caller gets an empty sequence
			// and no failure result.
			if (compound is VtActivePartitionCountExpr specItem)
			{
				foreach (var intermediateResult
				in
				this.IntegerValuePropMatcher
					.MultiMatchCompound(specItem.IntegerValue, baseResult, ctxt))
				{
					baseResult = intermediateResult;
					yield return baseResult;
				}
			}
		}

		public override void GenerateMatchinePattern(
			global::System.Text.StringBuilder builder)
		{
			// Writes "(VtActivePartitionCountExpr _: ((@`_.IntegerValue` :", then the property
			// pattern, then three closing parentheses that balance the three opened here.
			builder.Append("(");
			builder.Append("VtActivePartitionCountExpr _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.IntegerValue` :");
			this.IntegerValuePropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
