/*
 * Matches Python syntax-tree nodes of several wrapper types against matchers and writes those
 * matchers out as pattern text. Each matcher class holds one child matcher for the node's single
 * property. It checks the node's runtime type and then hands that property to the child. Match
 * gives a single result, and MultiMatchCompound lazily streams every alternative the child
 * produces from a given bound state. GenerateMatchinePattern wraps the child's own pattern text in
 * a typed, parenthesized binding.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Python.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class PyTestDelStatNewLineMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Runs lazily, so nothing happens until the caller enumerates. A node of another type
			/// yields an empty sequence, not a failure result. A matching node yields each
			/// alternative the DelStat child matcher builds on top of currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyTestDelStatNewLine)
				{
					PyTestDelStatNewLine _ = ((PyTestDelStatNewLine)compound);
					foreach (var DelStatMatchResult in DelStatPropMatcher.MultiMatchCompound(_.DelStat, currentResult, ctxt))
					{

					// The child enumeration was created once, with the original currBs, so this
					// assignment only changes the value yielded. It does not change the state that
					// later alternatives start from, and each yielded result is an independent
					// alternative.
					currentResult = DelStatMatchResult;
					yield return currentResult;
					}
				}
			}

			/// <summary>
			/// Emits the node type, the binding name and the bound property, then closes the three
			/// open groups. With child pattern X the text is (PyTestDelStatNewLine _:
			/// ((@`_.DelStat` :X))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyTestDelStatNewLine _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DelStat` :");

				DelStatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public class PyTestDelStatSemiColonMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher applied to the node's DelStat property. It is set only by the constructor,
			/// and every match method calls it without a null check.
			/// </summary>
			IMatcher DelStatPropMatcher;

			public PyTestDelStatSemiColonMatcher(IMatcher DelStatPropMatcher)
			{
				this.DelStatPropMatcher = DelStatPropMatcher;
			}

			/// <summary>
			/// Produces one result for the whole node. It starts from a successful result and folds
			/// in the child's result, so the bindings recorded by the child carry through.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;

				if (compound is PyTestDelStatSemiColon)
				{
					PyTestDelStatSemiColon _ = (PyTestDelStatSemiColon)compound;
					IMatchResult DelStatResult;
					result = new MatchResult(true);
					DelStatResult = DelStatPropMatcher.MatchCompound(_.DelStat);
					// On child failure the child's own result is returned as is, not
					// MatchResult.Fail, so the caller receives whatever the failing child
					// reported.
					if (!DelStatResult.Success)
						return DelStatResult;
					result = result.Combine(DelStatResult);
				}
				else
				{
					// A node of the wrong type fails here without consulting the child matcher at
					// all.
					result = MatchResult.Fail;
				}

				return result;
			}

			/// <summary>
			/// Same streaming scheme as the new-line variant: a wrong node type gives an empty
			/// sequence, and each child alternative is yielded in the order the child produces it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyTestDelStatSemiColon)
				{
					PyTestDelStatSemiColon _ = ((PyTestDelStatSemiColon)compound);
					foreach (var DelStatMatchResult in DelStatPropMatcher.MultiMatchCompound(_.DelStat, currentResult, ctxt))
					{

					currentResult = DelStatMatchResult;
					yield return currentResult;
					}
				}
			}

			/// <summary>
			/// With child pattern X the output is (PyTestDelStatSemiColon _: ((@`_.DelStat` :X)));
			/// only the type name differs from the new-line variant.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyTestDelStatSemiColon _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DelStat` :");

				DelStatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public class PyTestTPrimaryDotMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the TPrimary property; the class behaves exactly like the DelStat
			/// matchers, just on a different node type and property.
			/// </summary>
			IMatcher TPrimaryPropMatcher;

			public PyTestTPrimaryDotMatcher(IMatcher TPrimaryPropMatcher)
			{
				this.TPrimaryPropMatcher = TPrimaryPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;

				if (compound is PyTestTPrimaryDot)
				{
					PyTestTPrimaryDot _ = (PyTestTPrimaryDot)compound;
					IMatchResult TPrimaryResult;
					result = new MatchResult(true);
					// Only TPrimary is examined, so the node matches whenever its type is right
					// and this one property matches.
					TPrimaryResult = TPrimaryPropMatcher.MatchCompound(_.TPrimary);
					if (!TPrimaryResult.Success)
						return TPrimaryResult;
					result = result.Combine(TPrimaryResult);
				}
				else
				{
					result = MatchResult.Fail;
				}

				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyTestTPrimaryDot)
				{
					PyTestTPrimaryDot _ = ((PyTestTPrimaryDot)compound);
					// Each alternative for TPrimary becomes one alternative for the whole node, so
					// the count of results equals the child's count, or zero for a wrong type.
					foreach (var TPrimaryMatchResult in TPrimaryPropMatcher.MultiMatchCompound(_.TPrimary, currentResult, ctxt))
					{

					currentResult = TPrimaryMatchResult;
					yield return currentResult;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyTestTPrimaryDot _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TPrimary` :");

				// The child's pattern is written inside the @`_.TPrimary` binding, so the whole
				// text nests as deeply as the child matcher tree goes.
				TPrimaryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public class PyTestTPrimaryDotNameCommaMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the TPrimaryDotName property of a PyTestTPrimaryDotNameComma node.
			/// </summary>
			IMatcher TPrimaryDotNamePropMatcher;

			public PyTestTPrimaryDotNameCommaMatcher(IMatcher TPrimaryDotNamePropMatcher)
			{
				this.TPrimaryDotNamePropMatcher = TPrimaryDotNamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;

				if (compound is PyTestTPrimaryDotNameComma)
				{
					PyTestTPrimaryDotNameComma _ = (PyTestTPrimaryDotNameComma)compound;
					IMatchResult TPrimaryDotNameResult;
					result = new MatchResult(true);
					// A failure of TPrimaryDotName ends the match at once, and its result goes
					// back unchanged.
					TPrimaryDotNameResult = TPrimaryDotNamePropMatcher.MatchCompound(_.TPrimaryDotName);
					if (!TPrimaryDotNameResult.Success)
						return TPrimaryDotNameResult;
					result = result.Combine(TPrimaryDotNameResult);
				}
				else
				{
					result = MatchResult.Fail;
				}

				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyTestTPrimaryDotNameComma)
				{
					PyTestTPrimaryDotNameComma _ = ((PyTestTPrimaryDotNameComma)compound);
					// The node's TPrimaryDotName and the incoming state currBs go to the child,
					// and each of its results is passed straight through.
					foreach (var TPrimaryDotNameMatchResult in TPrimaryDotNamePropMatcher.MultiMatchCompound(_.TPrimaryDotName, currentResult, ctxt))
					{

					currentResult = TPrimaryDotNameMatchResult;
					yield return currentResult;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyTestTPrimaryDotNameComma _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TPrimaryDotName` :");

				// Produces (PyTestTPrimaryDotNameComma _: ((@`_.TPrimaryDotName` :X))) when the
				// child writes X.
				TPrimaryDotNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public class PyTestTPrimarySuffixDotMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the TPrimarySuffix property of a PyTestTPrimarySuffixDot node.
			/// </summary>
			IMatcher TPrimarySuffixPropMatcher;

			public PyTestTPrimarySuffixDotMatcher(IMatcher TPrimarySuffixPropMatcher)
			{
				this.TPrimarySuffixPropMatcher = TPrimarySuffixPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;

				if (compound is PyTestTPrimarySuffixDot)
				{
					PyTestTPrimarySuffixDot _ = (PyTestTPrimarySuffixDot)compound;
					IMatchResult TPrimarySuffixResult;
					result = new MatchResult(true);
					// The combined result holds only what this child contributes, because the
					// starting result is an empty success.
					TPrimarySuffixResult = TPrimarySuffixPropMatcher.MatchCompound(_.TPrimarySuffix);
					if (!TPrimarySuffixResult.Success)
						return TPrimarySuffixResult;
					result = result.Combine(TPrimarySuffixResult);
				}
				else
				{
					result = MatchResult.Fail;
				}

				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyTestTPrimarySuffixDot)
				{
					PyTestTPrimarySuffixDot _ = ((PyTestTPrimarySuffixDot)compound);
					// A wrong node type ends the iterator with no results, so callers that combine
					// alternatives simply see none from this branch.
					foreach (var TPrimarySuffixMatchResult in TPrimarySuffixPropMatcher.MultiMatchCompound(_.TPrimarySuffix, currentResult, ctxt))
					{

					currentResult = TPrimarySuffixMatchResult;
					yield return currentResult;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyTestTPrimarySuffixDot _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TPrimarySuffix` :");

				// Produces (PyTestTPrimarySuffixDot _: ((@`_.TPrimarySuffix` :X))) when the child
				// writes X.
				TPrimarySuffixPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public class PyTestTPSDotNameLparMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Child matcher for the TPSDotName property of a PyTestTPSDotNameLpar node.
			/// </summary>
			IMatcher TPSDotNamePropMatcher;

			public PyTestTPSDotNameLparMatcher(IMatcher TPSDotNamePropMatcher)
			{
				this.TPSDotNamePropMatcher = TPSDotNamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;

				if (compound is PyTestTPSDotNameLpar)
				{
					PyTestTPSDotNameLpar _ = (PyTestTPSDotNameLpar)compound;
					IMatchResult TPSDotNameResult;
					result = new MatchResult(true);
					// The same single-property check as the other classes: type test, then child
					// match, then combine, with the child's failure returned unchanged.
					TPSDotNameResult = TPSDotNamePropMatcher.MatchCompound(_.TPSDotName);
					if (!TPSDotNameResult.Success)
						return TPSDotNameResult;
					result = result.Combine(TPSDotNameResult);
				}
				else
				{
					result = MatchResult.Fail;
				}

				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is PyTestTPSDotNameLpar)
				{
					PyTestTPSDotNameLpar _ = ((PyTestTPSDotNameLpar)compound);
					// Yields each TPSDotName alternative built from currBs, lazily and in the
					// child's order.
					foreach (var TPSDotNameMatchResult in TPSDotNamePropMatcher.MultiMatchCompound(_.TPSDotName, currentResult, ctxt))
					{

					currentResult = TPSDotNameMatchResult;
					yield return currentResult;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyTestTPSDotNameLpar _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TPSDotName` :");

				// Produces (PyTestTPSDotNameLpar _: ((@`_.TPSDotName` :X))) when the child writes
				// X. The three closing parentheses balance the three opened before the binding.
				TPSDotNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
