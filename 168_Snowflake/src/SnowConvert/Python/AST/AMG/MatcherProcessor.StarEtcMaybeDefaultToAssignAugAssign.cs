/*
 * Each nested matcher here checks whether a Python syntax tree node has one exact node type, and
 * whether each of its properties satisfies a sub-matcher. The constructor stores one sub-matcher
 * per property. Match tests the properties in order, returns the first failing result, and
 * otherwise combines every success. MultiMatchCompound passes a binding result from one property
 * to the next through nested lazy enumerations, so it yields one result per combination of
 * alternatives. Optional properties follow an OptionMatcher rule: a value plus a specified matcher
 * delegates, neither succeeds, and exactly one fails. GenerateMatchinePattern writes the same
 * structure as pattern text.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	/// <summary>
	/// Matches a PyStarEtcMaybeDefault node against a sequence matcher for its ParamMaybeDefault
	/// list and an optional matcher for its Kwds value.
	/// </summary>
	public class PyStarEtcMaybeDefaultMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Sequence matcher run over the node's ParamMaybeDefault list, starting at position 0.
		/// </summary>
		private ISeqMatcher<PyParamMaybeDefault> ParamMaybeDefaultPropMatcher;

		/// <summary>
		/// Specified tells whether the pattern expects a Kwds value; Matcher is only used when it
		/// does.
		/// </summary>
		private OptionMatcher KwdsPropMatcher;

		public PyStarEtcMaybeDefaultMatcher(ISeqMatcher<PyParamMaybeDefault> ParamMaybeDefaultPropMatcher, OptionMatcher KwdsPropMatcher)
		{
			this.ParamMaybeDefaultPropMatcher = ParamMaybeDefaultPropMatcher;
			this.KwdsPropMatcher = KwdsPropMatcher;
		}

		/// <summary>
		/// A node of any other type gives MatchResult.Fail. Otherwise the result starts as an empty
		/// success and each property's result is combined into it.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PyStarEtcMaybeDefault)
			{
				PyStarEtcMaybeDefault pyStarEtcMaybeDefault = (PyStarEtcMaybeDefault)compound;
				IMatchResult matchResult = new MatchResult(true);
				// Position 0 makes the sequence matcher start at the first element of the node's
				// list.
				IMatchResult matchResult2 = ParamMaybeDefaultPropMatcher.Match(0, pyStarEtcMaybeDefault.ParamMaybeDefault);
				if (!matchResult2.Success)
				{
					// The sub-matcher's own failing result is returned, so Kwds is not examined
					// once the parameters fail.
					return matchResult2;
				}
				matchResult = matchResult.Combine(matchResult2);
				// Presence rule for the optional Kwds: a value with a specified matcher is matched
				// as a compound, and no value with no matcher succeeds. A value with an
				// unspecified matcher fails, and so does a specified matcher with no value.
				matchResult2 = ((pyStarEtcMaybeDefault.Kwds.HasValue && KwdsPropMatcher.Specified) ? KwdsPropMatcher.Matcher.MatchCompound(pyStarEtcMaybeDefault.Kwds.Value) : ((pyStarEtcMaybeDefault.Kwds.HasValue || KwdsPropMatcher.Specified) ? MatchResult.Fail : new MatchResult(true)));
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				return matchResult.Combine(matchResult2);
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Lazily enumerates every successful binding. Each result from the parameter sequence
		/// becomes the starting binding for the Kwds step. A node of another type yields nothing.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iCurrBs = currBs;
			if (compound is PyStarEtcMaybeDefault)
			{
				PyStarEtcMaybeDefault pyStarEtcMaybeDefault = (PyStarEtcMaybeDefault)compound;
				foreach (IMatchResult item in ParamMaybeDefaultPropMatcher.MultiMatch(0, pyStarEtcMaybeDefault.ParamMaybeDefault, iCurrBs, ctxt))
				{
					IEnumerable<IMatchResult> enumerable2;
					// The Kwds step builds on the binding produced by this parameter alternative,
					// not on the original currBs.
					iCurrBs = item;
					if (pyStarEtcMaybeDefault.Kwds.HasValue && KwdsPropMatcher.Specified)
					{
						enumerable2 = KwdsPropMatcher.Matcher.MultiMatchCompound(pyStarEtcMaybeDefault.Kwds.Value, iCurrBs, ctxt);
					}
					else if (!pyStarEtcMaybeDefault.Kwds.HasValue && !KwdsPropMatcher.Specified)
					{
						// With no Kwds on either side, the binding passes through unchanged as a
						// single result.
						enumerable2 = MatchResult.SingleElementSequence(iCurrBs);
					}
					else
					{
						// The presence mismatch does not depend on the parameter alternative, so
						// every alternative would fail the same way. Leaving the loop yields no
						// results at all.
						break;
					}
					foreach (IMatchResult current in enumerable2)
					{
						iCurrBs = current;
						// Results are yielded one at a time, so a consumer that stops early never
						// computes the remaining combinations.
						yield return iCurrBs;
					}
				}
			}
		}

		/// <summary>
		/// Produces "(PyStarEtcMaybeDefault _: ((@`_.ParamMaybeDefault` :X)&amp;(@`_.Kwds` :Y)))",
		/// where X and Y are written by the sub-matchers. The parentheses opened here must stay
		/// balanced with the closing appends.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyStarEtcMaybeDefault _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ParamMaybeDefault` :");
			ParamMaybeDefaultPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Kwds` :");
			KwdsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a PyStarEtcNoDefault node on three properties: a required ParamNoDefault, a
	/// ParamsMaybeDefault sequence and an optional Kwds.
	/// </summary>
	public class PyStarEtcNoDefaultMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Plain IMatcher because ParamNoDefault is always present on the node; it is matched as a
		/// compound.
		/// </summary>
		private IMatcher ParamNoDefaultPropMatcher;

		private ISeqMatcher<PyParamMaybeDefault> ParamsMaybeDefaultPropMatcher;

		private OptionMatcher KwdsPropMatcher;

		public PyStarEtcNoDefaultMatcher(IMatcher ParamNoDefaultPropMatcher, ISeqMatcher<PyParamMaybeDefault> ParamsMaybeDefaultPropMatcher, OptionMatcher KwdsPropMatcher)
		{
			this.ParamNoDefaultPropMatcher = ParamNoDefaultPropMatcher;
			this.ParamsMaybeDefaultPropMatcher = ParamsMaybeDefaultPropMatcher;
			this.KwdsPropMatcher = KwdsPropMatcher;
		}

		/// <summary>
		/// Checks ParamNoDefault, then ParamsMaybeDefault, then Kwds, and returns the first failing
		/// result unchanged.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PyStarEtcNoDefault)
			{
				PyStarEtcNoDefault pyStarEtcNoDefault = (PyStarEtcNoDefault)compound;
				IMatchResult matchResult = new MatchResult(true);
				IMatchResult matchResult2 = ParamNoDefaultPropMatcher.MatchCompound(pyStarEtcNoDefault.ParamNoDefault);
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				matchResult = matchResult.Combine(matchResult2);
				// The sequence matcher starts at the first element of ParamsMaybeDefault.
				matchResult2 = ParamsMaybeDefaultPropMatcher.Match(0, pyStarEtcNoDefault.ParamsMaybeDefault);
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				matchResult = matchResult.Combine(matchResult2);
				// Same Kwds presence rule as the other optional properties: both present
				// delegates, both absent succeeds, and a one-sided presence fails.
				matchResult2 = ((pyStarEtcNoDefault.Kwds.HasValue && KwdsPropMatcher.Specified) ? KwdsPropMatcher.Matcher.MatchCompound(pyStarEtcNoDefault.Kwds.Value) : ((pyStarEtcNoDefault.Kwds.HasValue || KwdsPropMatcher.Specified) ? MatchResult.Fail : new MatchResult(true)));
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				return matchResult.Combine(matchResult2);
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Three nested loops give the cross product of alternatives. Each ParamNoDefault binding
		/// seeds the sequence matcher, and each sequence binding seeds the Kwds step.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iCurrBs = currBs;
			if (compound is PyStarEtcNoDefault)
			{
				PyStarEtcNoDefault pyStarEtcNoDefault = (PyStarEtcNoDefault)compound;
				foreach (IMatchResult item in ParamNoDefaultPropMatcher.MultiMatchCompound(pyStarEtcNoDefault.ParamNoDefault, iCurrBs, ctxt))
				{
					IEnumerable<IMatchResult> enumerable2;
					iCurrBs = item;
					foreach (IMatchResult item2 in ParamsMaybeDefaultPropMatcher.MultiMatch(0, pyStarEtcNoDefault.ParamsMaybeDefault, iCurrBs, ctxt))
					{
						iCurrBs = item2;
						if (pyStarEtcNoDefault.Kwds.HasValue && KwdsPropMatcher.Specified)
						{
							// Kwds is matched starting from the binding of the current
							// parameter-sequence alternative.
							enumerable2 = KwdsPropMatcher.Matcher.MultiMatchCompound(pyStarEtcNoDefault.Kwds.Value, iCurrBs, ctxt);
						}
						else if (!pyStarEtcNoDefault.Kwds.HasValue && !KwdsPropMatcher.Specified)
						{
							enumerable2 = MatchResult.SingleElementSequence(iCurrBs);
						}
						else
						{
							// The Kwds presence mismatch holds for every alternative, so the whole
							// enumeration ends without yielding anything.
							yield break;
						}
						foreach (IMatchResult current in enumerable2)
						{
							iCurrBs = current;
							yield return iCurrBs;
						}
					}
				}
			}
		}

		/// <summary>
		/// Produces "(PyStarEtcNoDefault _: ((@`_.ParamNoDefault` :A)&amp;(@`_.ParamsMaybeDefault`
		/// :B)&amp;(@`_.Kwds` :C)))", with the three properties joined by "&amp;".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyStarEtcNoDefault _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ParamNoDefault` :");
			ParamNoDefaultPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ParamsMaybeDefault` :");
			ParamsMaybeDefaultPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Kwds` :");
			KwdsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Same three-step structure as the PyStarEtcNoDefault matcher, but for PyStarEtcNoDefaultStar,
	/// whose first property is ParamNoDefStarAnnotation.
	/// </summary>
	public class PyStarEtcNoDefaultStarMatcher : BaseTypeMatcher
	{
		private IMatcher ParamNoDefStarAnnotationPropMatcher;

		private ISeqMatcher<PyParamMaybeDefault> ParamsMaybeDefaultPropMatcher;

		private OptionMatcher KwdsPropMatcher;

		public PyStarEtcNoDefaultStarMatcher(IMatcher ParamNoDefStarAnnotationPropMatcher, ISeqMatcher<PyParamMaybeDefault> ParamsMaybeDefaultPropMatcher, OptionMatcher KwdsPropMatcher)
		{
			this.ParamNoDefStarAnnotationPropMatcher = ParamNoDefStarAnnotationPropMatcher;
			this.ParamsMaybeDefaultPropMatcher = ParamsMaybeDefaultPropMatcher;
			this.KwdsPropMatcher = KwdsPropMatcher;
		}

		/// <summary>
		/// Property order: ParamNoDefStarAnnotation, then ParamsMaybeDefault, then the optional
		/// Kwds. Any failure is returned at once.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PyStarEtcNoDefaultStar)
			{
				PyStarEtcNoDefaultStar pyStarEtcNoDefaultStar = (PyStarEtcNoDefaultStar)compound;
				IMatchResult matchResult = new MatchResult(true);
				IMatchResult matchResult2 = ParamNoDefStarAnnotationPropMatcher.MatchCompound(pyStarEtcNoDefaultStar.ParamNoDefStarAnnotation);
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				matchResult = matchResult.Combine(matchResult2);
				matchResult2 = ParamsMaybeDefaultPropMatcher.Match(0, pyStarEtcNoDefaultStar.ParamsMaybeDefault);
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				matchResult = matchResult.Combine(matchResult2);
				// A Kwds value on the node with no Kwds in the pattern fails, even when both
				// earlier properties matched.
				matchResult2 = ((pyStarEtcNoDefaultStar.Kwds.HasValue && KwdsPropMatcher.Specified) ? KwdsPropMatcher.Matcher.MatchCompound(pyStarEtcNoDefaultStar.Kwds.Value) : ((pyStarEtcNoDefaultStar.Kwds.HasValue || KwdsPropMatcher.Specified) ? MatchResult.Fail : new MatchResult(true)));
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				return matchResult.Combine(matchResult2);
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Nested enumeration: each annotation binding feeds the sequence matcher, and each
		/// sequence binding feeds the Kwds step.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iCurrBs = currBs;
			if (compound is PyStarEtcNoDefaultStar)
			{
				PyStarEtcNoDefaultStar pyStarEtcNoDefaultStar = (PyStarEtcNoDefaultStar)compound;
				foreach (IMatchResult item in ParamNoDefStarAnnotationPropMatcher.MultiMatchCompound(pyStarEtcNoDefaultStar.ParamNoDefStarAnnotation, iCurrBs, ctxt))
				{
					IEnumerable<IMatchResult> enumerable2;
					iCurrBs = item;
					foreach (IMatchResult item2 in ParamsMaybeDefaultPropMatcher.MultiMatch(0, pyStarEtcNoDefaultStar.ParamsMaybeDefault, iCurrBs, ctxt))
					{
						iCurrBs = item2;
						if (pyStarEtcNoDefaultStar.Kwds.HasValue && KwdsPropMatcher.Specified)
						{
							enumerable2 = KwdsPropMatcher.Matcher.MultiMatchCompound(pyStarEtcNoDefaultStar.Kwds.Value, iCurrBs, ctxt);
						}
						else if (!pyStarEtcNoDefaultStar.Kwds.HasValue && !KwdsPropMatcher.Specified)
						{
							enumerable2 = MatchResult.SingleElementSequence(iCurrBs);
						}
						else
						{
							// A one-sided Kwds presence cannot succeed for any alternative, so the
							// enumeration stops with no results.
							yield break;
						}
						foreach (IMatchResult current in enumerable2)
						{
							iCurrBs = current;
							yield return iCurrBs;
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the pattern for all three properties in the same order that Match checks them.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyStarEtcNoDefaultStar _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ParamNoDefStarAnnotation` :");
			ParamNoDefStarAnnotationPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ParamsMaybeDefault` :");
			ParamsMaybeDefaultPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Kwds` :");
			KwdsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a PyTypeCommentSuffixComma node whose only property is an optional TypeComment.
	/// </summary>
	public class PyTypeCommentSuffixCommaMatcher : BaseTypeMatcher
	{
		private OptionMatcher TypeCommentPropMatcher;

		public PyTypeCommentSuffixCommaMatcher(OptionMatcher TypeCommentPropMatcher)
		{
			this.TypeCommentPropMatcher = TypeCommentPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PyTypeCommentSuffixComma)
			{
				PyTypeCommentSuffixComma pyTypeCommentSuffixComma = (PyTypeCommentSuffixComma)compound;
				IMatchResult matchResult = new MatchResult(true);
				// Example: a node with no type comment, matched against a pattern that specifies
				// none, gives an empty success. The same node fails if the pattern specifies a
				// type comment.
				IMatchResult matchResult2 = ((pyTypeCommentSuffixComma.TypeComment.HasValue && TypeCommentPropMatcher.Specified) ? TypeCommentPropMatcher.Matcher.MatchCompound(pyTypeCommentSuffixComma.TypeComment.Value) : ((pyTypeCommentSuffixComma.TypeComment.HasValue || TypeCommentPropMatcher.Specified) ? MatchResult.Fail : new MatchResult(true)));
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				return matchResult.Combine(matchResult2);
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iCurrBs = currBs;
			if (compound is PyTypeCommentSuffixComma)
			{
				PyTypeCommentSuffixComma pyTypeCommentSuffixComma = (PyTypeCommentSuffixComma)compound;
				// An empty MatchResult array stands for "no alternatives", so a presence mismatch
				// yields nothing. When both sides are absent, the single-element sequence passes
				// currBs through.
				IEnumerable<IMatchResult> enumerable = ((pyTypeCommentSuffixComma.TypeComment.HasValue && TypeCommentPropMatcher.Specified) ? TypeCommentPropMatcher.Matcher.MultiMatchCompound(pyTypeCommentSuffixComma.TypeComment.Value, iCurrBs, ctxt) : ((pyTypeCommentSuffixComma.TypeComment.HasValue || TypeCommentPropMatcher.Specified) ? new MatchResult[0] : MatchResult.SingleElementSequence(iCurrBs)));
				IEnumerator<IMatchResult> enumerator = enumerable.GetEnumerator();
				// Each alternative is yielded as it is produced, keeping the enumeration lazy.
				while (enumerator.MoveNext())
				{
					IMatchResult current = enumerator.Current;
					iCurrBs = current;
					yield return iCurrBs;
				}
			}
		}

		/// <summary>
		/// Produces "(PyTypeCommentSuffixComma _: ((@`_.TypeComment` :X)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyTypeCommentSuffixComma _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TypeComment` :");
			TypeCommentPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Same optional TypeComment logic as the comma variant, applied to PyTypeCommentSuffixSingle
	/// nodes.
	/// </summary>
	public class PyTypeCommentSuffixSingleMatcher : BaseTypeMatcher
	{
		private OptionMatcher TypeCommentPropMatcher;

		public PyTypeCommentSuffixSingleMatcher(OptionMatcher TypeCommentPropMatcher)
		{
			this.TypeCommentPropMatcher = TypeCommentPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PyTypeCommentSuffixSingle)
			{
				PyTypeCommentSuffixSingle pyTypeCommentSuffixSingle = (PyTypeCommentSuffixSingle)compound;
				IMatchResult matchResult = new MatchResult(true);
				// Both present delegates to the compound matcher, both absent succeeds, and any
				// other combination fails.
				IMatchResult matchResult2 = ((pyTypeCommentSuffixSingle.TypeComment.HasValue && TypeCommentPropMatcher.Specified) ? TypeCommentPropMatcher.Matcher.MatchCompound(pyTypeCommentSuffixSingle.TypeComment.Value) : ((pyTypeCommentSuffixSingle.TypeComment.HasValue || TypeCommentPropMatcher.Specified) ? MatchResult.Fail : new MatchResult(true)));
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				return matchResult.Combine(matchResult2);
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iCurrBs = currBs;
			if (compound is PyTypeCommentSuffixSingle)
			{
				PyTypeCommentSuffixSingle pyTypeCommentSuffixSingle = (PyTypeCommentSuffixSingle)compound;
				// On a presence mismatch the empty array makes the loop below run zero times.
				IEnumerable<IMatchResult> enumerable = ((pyTypeCommentSuffixSingle.TypeComment.HasValue && TypeCommentPropMatcher.Specified) ? TypeCommentPropMatcher.Matcher.MultiMatchCompound(pyTypeCommentSuffixSingle.TypeComment.Value, iCurrBs, ctxt) : ((pyTypeCommentSuffixSingle.TypeComment.HasValue || TypeCommentPropMatcher.Specified) ? new MatchResult[0] : MatchResult.SingleElementSequence(iCurrBs)));
				IEnumerator<IMatchResult> enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					IMatchResult current = enumerator.Current;
					iCurrBs = current;
					yield return iCurrBs;
				}
			}
		}

		/// <summary>
		/// Produces "(PyTypeCommentSuffixSingle _: ((@`_.TypeComment` :X)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyTypeCommentSuffixSingle _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TypeComment` :");
			TypeCommentPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a PyAugAssign node by its AssignOperator, which is handled as an atom rather than a
	/// compound.
	/// </summary>
	public class PyAugAssignMatcher : BaseTypeMatcher
	{
		private IMatcher AssignOperatorPropMatcher;

		public PyAugAssignMatcher(IMatcher AssignOperatorPropMatcher)
		{
			this.AssignOperatorPropMatcher = AssignOperatorPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PyAugAssign)
			{
				PyAugAssign pyAugAssign = (PyAugAssign)compound;
				IMatchResult matchResult = new MatchResult(true);
				// MatchAtom is used because AssignOperator is an atom value, not a child compound
				// node.
				IMatchResult matchResult2 = AssignOperatorPropMatcher.MatchAtom(pyAugAssign.AssignOperator);
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				return matchResult.Combine(matchResult2);
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iCurrBs = currBs;
			if (compound is PyAugAssign)
			{
				PyAugAssign pyAugAssign = (PyAugAssign)compound;
				// Every atom-matching alternative is passed straight through as a result.
				foreach (IMatchResult item in AssignOperatorPropMatcher.MultiMatchAtom(pyAugAssign.AssignOperator, iCurrBs, ctxt))
				{
					iCurrBs = item;
					yield return iCurrBs;
				}
			}
		}

		/// <summary>
		/// Produces "(PyAugAssign _: ((@`_.AssignOperator` :X)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyAugAssign _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.AssignOperator` :");
			AssignOperatorPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a PyCommaExpr node on an optional BackSlash atom followed by a required Expr
	/// compound.
	/// </summary>
	public class PyCommaExprMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Optional matcher whose inner Matcher is applied to the BackSlash atom when both sides
		/// have one.
		/// </summary>
		private OptionMatcher BackSlashPropMatcher;

		private IMatcher ExprPropMatcher;

		public PyCommaExprMatcher(OptionMatcher BackSlashPropMatcher, IMatcher ExprPropMatcher)
		{
			this.BackSlashPropMatcher = BackSlashPropMatcher;
			this.ExprPropMatcher = ExprPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PyCommaExpr)
			{
				PyCommaExpr pyCommaExpr = (PyCommaExpr)compound;
				IMatchResult matchResult = new MatchResult(true);
				// BackSlash is an atom, so a present value is matched with MatchAtom under the
				// same presence rule as the other optional properties.
				IMatchResult matchResult2 = ((pyCommaExpr.BackSlash.HasValue && BackSlashPropMatcher.Specified) ? BackSlashPropMatcher.Matcher.MatchAtom(pyCommaExpr.BackSlash.Value) : ((pyCommaExpr.BackSlash.HasValue || BackSlashPropMatcher.Specified) ? MatchResult.Fail : new MatchResult(true)));
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				matchResult = matchResult.Combine(matchResult2);
				// Expr is only tested after BackSlash succeeds, and its result is combined with
				// the BackSlash result.
				matchResult2 = ExprPropMatcher.MatchCompound(pyCommaExpr.Expr);
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				return matchResult.Combine(matchResult2);
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iCurrBs = currBs;
			if (compound is PyCommaExpr)
			{
				PyCommaExpr pyCommaExpr = (PyCommaExpr)compound;
				// A presence mismatch gives an empty array, so no Expr matching is attempted and
				// nothing is yielded.
				IEnumerable<IMatchResult> enumerable = ((pyCommaExpr.BackSlash.HasValue && BackSlashPropMatcher.Specified) ? BackSlashPropMatcher.Matcher.MultiMatchAtom(pyCommaExpr.BackSlash.Value, iCurrBs, ctxt) : ((pyCommaExpr.BackSlash.HasValue || BackSlashPropMatcher.Specified) ? new MatchResult[0] : MatchResult.SingleElementSequence(iCurrBs)));
				foreach (IMatchResult item in enumerable)
				{
					iCurrBs = item;
					// Each BackSlash binding seeds the Expr matcher, so the results combine both
					// properties.
					foreach (IMatchResult item2 in ExprPropMatcher.MultiMatchCompound(pyCommaExpr.Expr, iCurrBs, ctxt))
					{
						iCurrBs = item2;
						yield return iCurrBs;
					}
				}
			}
		}

		/// <summary>
		/// Produces "(PyCommaExpr _: ((@`_.BackSlash` :X)&amp;(@`_.Expr` :Y)))".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyCommaExpr _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.BackSlash` :");
			BackSlashPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Expr` :");
			ExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a PyAssignAnnotatedRhs node on its single compound property, named AnnottatedRhs.
	/// </summary>
	public class PyAssignAnnotatedRhsMatcher : BaseTypeMatcher
	{
		private IMatcher AnnottatedRhsPropMatcher;

		public PyAssignAnnotatedRhsMatcher(IMatcher AnnottatedRhsPropMatcher)
		{
			this.AnnottatedRhsPropMatcher = AnnottatedRhsPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PyAssignAnnotatedRhs)
			{
				PyAssignAnnotatedRhs pyAssignAnnotatedRhs = (PyAssignAnnotatedRhs)compound;
				IMatchResult matchResult = new MatchResult(true);
				// The whole result rests on this one sub-match; a failure is returned as is.
				IMatchResult matchResult2 = AnnottatedRhsPropMatcher.MatchCompound(pyAssignAnnotatedRhs.AnnottatedRhs);
				if (!matchResult2.Success)
				{
					return matchResult2;
				}
				return matchResult.Combine(matchResult2);
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iCurrBs = currBs;
			if (compound is PyAssignAnnotatedRhs)
			{
				PyAssignAnnotatedRhs pyAssignAnnotatedRhs = (PyAssignAnnotatedRhs)compound;
				// Each sub-matcher alternative becomes one result of this matcher.
				foreach (IMatchResult item in AnnottatedRhsPropMatcher.MultiMatchCompound(pyAssignAnnotatedRhs.AnnottatedRhs, iCurrBs, ctxt))
				{
					iCurrBs = item;
					yield return iCurrBs;
				}
			}
		}

		/// <summary>
		/// Produces "(PyAssignAnnotatedRhs _: ((@`_.AnnottatedRhs` :X)))"; the property name is
		/// written exactly as the node declares it.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PyAssignAnnotatedRhs _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.AnnottatedRhs` :");
			AnnottatedRhsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	public partial class PyAssignAugAssignMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Holds one sub-matcher each for the SingleTarget, AugAssign and Annotated properties,
		/// following the one-matcher-per-property layout of the classes above.
		/// </summary>
		private IMatcher SingleTargetPropMatcher;

		private IMatcher AugAssignPropMatcher;

		private IMatcher AnnotatedPropMatcher;
	}
}
