/*
 * Matches VtCursorArg nodes property by property, always in the order Name, ColonAssign, Value.
 * Name and ColonAssign are optional on the node and paired with OptionMatcher instances, so each
 * matches only when presence on the node agrees with whether the option matcher is Specified.
 * Match stops at the first failing property, while MultiMatchCompound nests one loop per property,
 * feeding each result into the next, so it yields every combination of alternatives.
 * GenerateMatchinePattern joins the three property patterns with "&".
 */
namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public class VtCursorArgMatcher
		: global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{
		/// <summary>
		/// Name is matched as a compound here, while ColonAssign is matched as an atom through
		/// MatchAtom.
		/// </summary>
		private global::Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher;

		private global::Zenletia.Common.Tools.Matching.OptionMatcher ColonAssignPropMatcher;

		private global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;

		public VtCursorArgMatcher(
			global::Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher,
			global::Zenletia.Common.Tools.Matching.OptionMatcher ColonAssignPropMatcher,
			global::Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
		{
			this.NamePropMatcher = NamePropMatcher;
			this.ColonAssignPropMatcher = ColonAssignPropMatcher;
			this.ValuePropMatcher = ValuePropMatcher;
		}

		public override global::Zenletia.Common.Tools.Matching.IMatchResult
			Match(global::Zenletia.Common.AST.ICompound compound)
		{
			var result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			if (compound is VtCursorArg specItem)
			{
				result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				global::Zenletia.Common.Tools.Matching.IMatchResult intermediateResult;
				// Presence rule: a value on the node with a specified matcher runs the inner
				// matcher; both absent succeeds without matching; any mismatch, such as a Name on
				// the node with no Name matcher specified, fails.
				if (specItem.Name.HasValue && this.NamePropMatcher.Specified)
					intermediateResult = this.NamePropMatcher.Matcher
						.MatchCompound(specItem.Name.Value);
				else if (!specItem.Name.HasValue && !this.NamePropMatcher.Specified)
					intermediateResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				else
					intermediateResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
				// Returning here means ColonAssign and Value are never checked after Name fails.
				if (!intermediateResult.Success)
					return intermediateResult;
				result = result.Combine(intermediateResult);
				if (specItem.ColonAssign.HasValue && this.ColonAssignPropMatcher.Specified)
					intermediateResult = this.ColonAssignPropMatcher.Matcher
						.MatchAtom(specItem.ColonAssign.Value);
				else if (!specItem.ColonAssign.HasValue && !this.ColonAssignPropMatcher.Specified)
					intermediateResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				else
					intermediateResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
				if (!intermediateResult.Success)
					return intermediateResult;
				result = result.Combine(intermediateResult);
				// Value is not optional, so it is always matched once Name and ColonAssign have
				// passed.
				intermediateResult
					= this.ValuePropMatcher
						.MatchCompound(specItem.Value);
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
			var baseResult0 = currBs;
			if (compound is VtCursorArg specItem)
			{
				global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> matchResultEnumerable;
				// A presence mismatch on Name ends the sequence before anything is yielded.
				if (specItem.Name.HasValue && this.NamePropMatcher.Specified)
					matchResultEnumerable = this.NamePropMatcher.Matcher
						.MultiMatchCompound(specItem.Name.Value, baseResult0, ctxt);
				else if (!specItem.Name.HasValue && !this.NamePropMatcher.Specified)
					matchResultEnumerable = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(baseResult0);
				else
					yield break;
				// When Name is absent on both sides, the incoming state passes through as the only
				// element, so the ColonAssign and Value levels still run.
				foreach (var intermediateResult
				in
				matchResultEnumerable
				)
				{
					baseResult0 = intermediateResult;
					global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> matchResultEnumerable0;
					// The ColonAssign check does not depend on the Name result, so a mismatch
					// breaks out on the first outer pass and the sequence ends empty.
					if (specItem.ColonAssign.HasValue && this.ColonAssignPropMatcher.Specified)
						matchResultEnumerable0 = this.ColonAssignPropMatcher.Matcher
							.MultiMatchAtom(specItem.ColonAssign.Value, baseResult0, ctxt);
					else if (!specItem.ColonAssign.HasValue && !this.ColonAssignPropMatcher.Specified)
						matchResultEnumerable0 = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(baseResult0);
					else
						break;
					foreach (var intermediateResult0
					in
					matchResultEnumerable0
					)
					{
						// Each level resets baseResult0 from its own loop variable, so a later
						// pass starts from its outer result and not from what an inner loop last
						// left.
						baseResult0 = intermediateResult0;
						// Example: two Name results, one ColonAssign result each and three Value
						// results each give 2 × 1 × 3 = 6 yielded results.
						foreach (var intermediateResult1
						in
						this.ValuePropMatcher
							.MultiMatchCompound(specItem.Value, baseResult0, ctxt))
						{
							baseResult0 = intermediateResult1;
							yield return baseResult0;
						}
					}
				}
			}
		}

		public override void GenerateMatchinePattern(
			global::System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("VtCursorArg _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			this.NamePropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			// Properties are joined with "&" in the same order Match checks them.
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ColonAssign` :");
			this.ColonAssignPropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Value` :");
			this.ValuePropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
