/*
 * Matches VtCursorArgList nodes by running the sequence matcher given to the constructor over
 * their ArgList, starting at position 0. Match returns one combined result, MultiMatchCompound
 * lazily yields each alternative the sequence matcher reports, and GenerateMatchinePattern writes
 * the pattern text that wraps the sequence matcher's own pattern.
 */
namespace Miberia.Vt.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
	public class VtCursorArgListMatcher
		: global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
	{
		/// <summary>
		/// Set once by the constructor and read by all three methods; none of them checks it for
		/// null.
		/// </summary>
		private global::Zenletia.Common.Tools.Matching.ISeqMatcher<VtCursorArg> ArgListPropMatcher;

		public VtCursorArgListMatcher(
			global::Zenletia.Common.Tools.Matching.ISeqMatcher<VtCursorArg> ArgListPropMatcher)
		{
			this.ArgListPropMatcher = ArgListPropMatcher;
		}

		public override global::Zenletia.Common.Tools.Matching.IMatchResult
			Match(global::Zenletia.Common.AST.ICompound compound)
		{
			// Stays Fail when the node is not a VtCursorArgList.
			var result = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
			if (compound is VtCursorArgList specItem)
			{
				result = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
				var intermediateResult
					= this.ArgListPropMatcher
						.Match(0, specItem.ArgList);
				// Stops with the list matcher's own failed result, so nothing is combined on
				// failure.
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
			if (compound is VtCursorArgList specItem)
			{
				// Each result the sequence matcher gives becomes the new base result and is
				// yielded at once; a node of another type yields nothing.
				foreach (var intermediateResult
				in
				this.ArgListPropMatcher
					.MultiMatch(0, specItem.ArgList, baseResult, ctxt))
				{
					baseResult = intermediateResult;
					yield return baseResult;
				}
			}
		}

		public override void GenerateMatchinePattern(
			global::System.Text.StringBuilder builder)
		{
			// The three opening parentheses written here are closed by the three appended after
			// the ArgList pattern.
			builder.Append("(");
			builder.Append("VtCursorArgList _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ArgList` :");
			this.ArgListPropMatcher
				.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
}
