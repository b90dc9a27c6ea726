/*
 * Matches VtRegex nodes by checking Event with a plain matcher and then the optional Operator with
 * an OptionMatcher. Match returns the first failing property result or the combined success,
 * MultiMatchCompound matches Operator on top of each Event alternative and yields every resulting
 * state, and GenerateMatchinePattern joins the two property patterns with "&".
 */
namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public class VtRegexMatcher
		: global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{
		/// <summary>
		/// Event is required on the node and matched as a compound.
		/// </summary>
		private global::Zenletia.Common.Tools.Matching.IMatcher EventPropMatcher;

		/// <summary>
		/// Operator is matched as an atom and only when its presence on the node agrees with this
		/// option being Specified.
		/// </summary>
		private global::Zenletia.Common.Tools.Matching.OptionMatcher OperatorPropMatcher;

		public VtRegexMatcher(
			global::Zenletia.Common.Tools.Matching.IMatcher EventPropMatcher,
			global::Zenletia.Common.Tools.Matching.OptionMatcher OperatorPropMatcher)
		{
			this.EventPropMatcher = EventPropMatcher;
			this.OperatorPropMatcher = OperatorPropMatcher;
		}

		public override global::Zenletia.Common.Tools.Matching.IMatchResult
			Match(global::Zenletia.Common.AST.ICompound compound)
		{
			// Any other node type returns this Fail.
			var result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			if (compound is VtRegex specItem)
			{
				result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				var intermediateResult
					= this.EventPropMatcher
						.MatchCompound(specItem.Event);
				if (!intermediateResult.Success)
					return intermediateResult;
				result = result.Combine(intermediateResult);
				// Present and specified runs the atom matcher, both absent counts as success, and
				// presence on only one side fails.
				if (specItem.Operator.HasValue && this.OperatorPropMatcher.Specified)
					intermediateResult = this.OperatorPropMatcher.Matcher
						.MatchAtom(specItem.Operator.Value);
				else if (!specItem.Operator.HasValue && !this.OperatorPropMatcher.Specified)
					intermediateResult = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				else
					intermediateResult = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
				// Returns the Operator failure itself, dropping the Event result already combined.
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
			if (compound is VtRegex specItem)
			{
				// Each Event result becomes the base for Operator matching; a node of another type
				// yields nothing.
				foreach (var intermediateResult
				in
				this.EventPropMatcher
					.MultiMatchCompound(specItem.Event, baseResult, ctxt))
				{
					baseResult = intermediateResult;
					global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> matchResultEnumerable;
					// This test ignores the Event result, so a mismatch breaks on the first pass
					// and the sequence ends empty.
					if (specItem.Operator.HasValue && this.OperatorPropMatcher.Specified)
						matchResultEnumerable = this.OperatorPropMatcher.Matcher
							.MultiMatchAtom(specItem.Operator.Value, baseResult, ctxt);
					else if (!specItem.Operator.HasValue && !this.OperatorPropMatcher.Specified)
						matchResultEnumerable = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(baseResult);
					else
						break;
					foreach (var intermediateResult0
					in
					matchResultEnumerable
					)
					{
						// Example: three Event results with one Operator result each give three
						// yielded results.
						baseResult = intermediateResult0;
						yield return baseResult;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(
			global::System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("VtRegex _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Event` :");
			this.EventPropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Operator` :");
			this.OperatorPropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
