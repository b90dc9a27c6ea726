/*
 * Matches VtParenthesizedRegex nodes in two steps: the Regex list of SqlExpr items through a
 * sequence matcher starting at position 0, then the optional Operator through an OptionMatcher.
 * Match stops at the first failure, MultiMatchCompound matches Operator on top of each Regex
 * alternative and yields every resulting state, and GenerateMatchinePattern joins both property
 * patterns with "&".
 */
namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public class VtParenthesizedRegexMatcher
		: global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{
		/// <summary>
		/// Matches the whole Regex list; Match and MultiMatch both start it at index 0.
		/// </summary>
		private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> RegexPropMatcher;

		/// <summary>
		/// Operator is matched as an atom and only when the node's Operator presence agrees with
		/// whether this option is Specified.
		/// </summary>
		private global::Zenletia.Common.Tools.Matching.OptionMatcher OperatorPropMatcher;

		public VtParenthesizedRegexMatcher(
			global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlExpr> RegexPropMatcher,
			global::Zenletia.Common.Tools.Matching.OptionMatcher OperatorPropMatcher)
		{
			this.RegexPropMatcher = RegexPropMatcher;
			this.OperatorPropMatcher = OperatorPropMatcher;
		}

		public override global::Zenletia.Common.Tools.Matching.IMatchResult
			Match(global::Zenletia.Common.AST.ICompound compound)
		{
			var result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			if (compound is VtParenthesizedRegex specItem)
			{
				result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				// Regex is checked first; Operator is never looked at if it fails.
				var intermediateResult
					= this.RegexPropMatcher
						.Match(0, specItem.Regex);
				if (!intermediateResult.Success)
					return intermediateResult;
				result = result.Combine(intermediateResult);
				// Present and specified runs the atom matcher, both absent succeeds, and an
				// Operator on only one side fails.
				if (specItem.Operator.HasValue && this.OperatorPropMatcher.Specified)
					intermediateResult = this.OperatorPropMatcher.Matcher
						.MatchAtom(specItem.Operator.Value);
				else if (!specItem.Operator.HasValue && !this.OperatorPropMatcher.Specified)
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
			if (compound is VtParenthesizedRegex specItem)
			{
				// Example: two Regex alternatives with one Operator result each give two yielded
				// results; a node of another type gives none.
				foreach (var intermediateResult
				in
				this.RegexPropMatcher
					.MultiMatch(0, specItem.Regex, baseResult, ctxt))
				{
					baseResult = intermediateResult;
					global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> matchResultEnumerable;
					// The presence test does not depend on the Regex result, so a mismatch breaks
					// on the first pass and nothing is yielded.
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
						// Each yielded state builds on the Regex result of the current outer pass.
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
			builder.Append("VtParenthesizedRegex _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Regex` :");
			this.RegexPropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			// "&" separates the two property patterns in the order they are matched.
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
