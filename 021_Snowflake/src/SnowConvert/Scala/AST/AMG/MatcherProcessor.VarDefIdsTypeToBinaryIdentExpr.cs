/*
 * Type-specific matchers for Scala syntax tree nodes, each pairing a node class with one
 * sub-matcher per property. Match tests the node's runtime type, then checks the properties in a
 * fixed order. It returns the first failing result, or the combination of all successes.
 * MultiMatchCompound does the same lazily: it passes the bindings from each property's candidates
 * on to the next property's matcher, so every consistent combination is yielded.
 * GenerateMatchinePattern writes a parenthesized textual pattern that names the node type and each
 * property, and the property matchers write the inner text. Optional properties go through an
 * OptionMatcher, which succeeds only when the node's presence of the property agrees with whether
 * a sub-matcher was specified.
 */
#pragma warning disable CS0108
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;

namespace Snowflake.SnowConvert.Scala.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public partial class SclVarDefIdsTypeMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// The two property sub-patterns are joined with &amp;, so both Ids and Type must match.
		/// For example, inner patterns A and B produce (SclVarDefIdsType _: ((@`_.Ids`
		/// :A)&amp;(@`_.Type` :B))).
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SclVarDefIdsType _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Ids` :");
			IdsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Type` :");
			TypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches an SclVarDefPatDef node through its single required PatDef property.
	/// </summary>
	public class SclVarDefPatDefMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Sub-matcher applied to the node's PatDef child; it is set once by the constructor.
		/// </summary>
		private IMatcher PatDefPropMatcher;
		public SclVarDefPatDefMatcher(IMatcher PatDefPropMatcher)
		{
			this.PatDefPropMatcher = PatDefPropMatcher;
		}

		/// <summary>
		/// Any other node type gets MatchResult.Fail. For an SclVarDefPatDef, the result is a fresh
		/// success combined with the PatDef result, so bindings collected by the sub-matcher carry
		/// through to the caller.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is SclVarDefPatDef)
			{
				IMatchResult imr;
				{
					SclVarDefPatDef val = (SclVarDefPatDef)(object)compound;
					IMatchResult matchResult = new MatchResult(success: true);
					imr = PatDefPropMatcher.MatchCompound(val.PatDef);
					// A failing child result is returned as it is, rather than the shared Fail
					// instance, so whatever the child reported reaches the caller.
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					return matchResult;
				}
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Yields one result per binding set that the PatDef sub-matcher produces when seeded with
		/// currBs. A node of any other type yields an empty sequence rather than a failure result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iMatchResult = currBs;
			if (compound is SclVarDefPatDef)
			{
				SclVarDefPatDef val = (SclVarDefPatDef)(object)compound;
				using IEnumerator<IMatchResult> enumerator = PatDefPropMatcher.MultiMatchCompound(val.PatDef, iMatchResult, ctxt).GetEnumerator();
				while (enumerator.MoveNext())
				{
					// Each candidate already extends the incoming bindings, so it is yielded
					// without a further Combine.
					IMatchResult imr2 = (iMatchResult = enumerator.Current);
					yield return iMatchResult;
				}
			}
		}

		/// <summary>
		/// Produces (SclVarDefPatDef _: ((@`_.PatDef` :P))), where P is whatever the sub-matcher
		/// appends.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SclVarDefPatDef _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.PatDef` :");
			PatDefPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Same single-property shape as the PatDef matcher, applied to SclArgumentExprsBlockExpr and
	/// its required BlockExpr child.
	/// </summary>
	public class SclArgumentExprsBlockExprMatcher : BaseTypeMatcher
	{
		private IMatcher BlockExprPropMatcher;
		public SclArgumentExprsBlockExprMatcher(IMatcher BlockExprPropMatcher)
		{
			this.BlockExprPropMatcher = BlockExprPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is SclArgumentExprsBlockExpr)
			{
				IMatchResult imr;
				{
					SclArgumentExprsBlockExpr val = (SclArgumentExprsBlockExpr)(object)compound;
					IMatchResult matchResult = new MatchResult(success: true);
					imr = BlockExprPropMatcher.MatchCompound(val.BlockExpr);
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					return matchResult;
				}
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Candidates from the BlockExpr sub-matcher are yielded as they are produced, so a caller
		/// that stops early never pulls the remaining ones.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iMatchResult = currBs;
			if (compound is SclArgumentExprsBlockExpr)
			{
				SclArgumentExprsBlockExpr val = (SclArgumentExprsBlockExpr)(object)compound;
				using IEnumerator<IMatchResult> enumerator = BlockExprPropMatcher.MultiMatchCompound(val.BlockExpr, iMatchResult, ctxt).GetEnumerator();
				while (enumerator.MoveNext())
				{
					IMatchResult imr2 = (iMatchResult = enumerator.Current);
					yield return iMatchResult;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SclArgumentExprsBlockExpr _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.BlockExpr` :");
			BlockExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches SclArgumentExprsPostfixExpr on an optional Exprs property and a required PostfixExpr
	/// property, checked in that order.
	/// </summary>
	public class SclArgumentExprsPostfixExprMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Specified tells whether the pattern expects Exprs to be present, and Matcher is the
		/// sub-matcher used when it is.
		/// </summary>
		private OptionMatcher ExprsPropMatcher;
		private IMatcher PostfixExprPropMatcher;
		public SclArgumentExprsPostfixExprMatcher(OptionMatcher ExprsPropMatcher, IMatcher PostfixExprPropMatcher)
		{
			this.ExprsPropMatcher = ExprsPropMatcher;
			this.PostfixExprPropMatcher = PostfixExprPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is SclArgumentExprsPostfixExpr)
			{
				IMatchResult imr;
				{
					SclArgumentExprsPostfixExpr val = (SclArgumentExprsPostfixExpr)(object)compound;
					IMatchResult matchResult = new MatchResult(success: true);
					// Four cases. If the node has Exprs and the pattern specifies it, the check is
					// delegated. If neither has it, the result is a bare success. If only one side
					// has it, the result is Fail. So an unspecified option means the property must
					// be absent, not that anything is accepted.
					imr = ((val.Exprs.HasValue && ExprsPropMatcher.Specified)
						? ExprsPropMatcher.Matcher.MatchCompound(val.Exprs.Value)
						: ((!val.Exprs.HasValue && !ExprsPropMatcher.Specified) ? new MatchResult(success: true) : MatchResult.Fail));
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					// PostfixExpr is matched only after Exprs succeeded, and its bindings are
					// combined after the Exprs bindings.
					imr = PostfixExprPropMatcher.MatchCompound(val.PostfixExpr);
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					return matchResult;
				}
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult imr2 = currBs;
			if (!(compound is SclArgumentExprsPostfixExpr val))
			{
				yield break;
			}
			// Mirrors the cases in Match. When both are present, the check is delegated. When both
			// are absent, the result is a one-element sequence holding the incoming bindings. When
			// presence disagrees, the value is null, which ends the enumeration with no results.
			IEnumerable<IMatchResult> value = ((val.Exprs.HasValue && ExprsPropMatcher.Specified) ? ExprsPropMatcher.Matcher.MultiMatchCompound(val.Exprs.Value, imr2, ctxt) : ((val.Exprs.HasValue || ExprsPropMatcher.Specified) ? null : ((IEnumerable<IMatchResult>?)MatchResult.SingleElementSequence(imr2))));
			if (value == null)
			{
				yield break;
			}
			// Joins the two properties by backtracking: PostfixExpr is re-matched from each Exprs
			// candidate's bindings. For example, 2 Exprs candidates that each admit 3 PostfixExpr
			// results give 6 yielded results.
			foreach (IMatchResult imr3 in value)
			{
				using IEnumerator<IMatchResult> enumerator2 = PostfixExprPropMatcher.MultiMatchCompound(val.PostfixExpr, imr2 = imr3, ctxt).GetEnumerator();
				while (enumerator2.MoveNext())
				{
					IMatchResult imr = (imr2 = enumerator2.Current);
					yield return imr2;
				}
			}
		}

		/// <summary>
		/// Both property sub-patterns are joined with &amp;; the OptionMatcher writes its own text
		/// for the Exprs part.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SclArgumentExprsPostfixExpr _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Exprs` :");
			ExprsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.PostfixExpr` :");
			PostfixExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches SclBraceArgumentExprs on three optional properties, NewLine, Exprs and NewLine2,
	/// checked in that order.
	/// </summary>
	public class SclBraceArgumentExprsMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// The NewLine and NewLine2 matchers receive atoms, while the Exprs matcher receives a
		/// compound.
		/// </summary>
		private OptionMatcher NewLinePropMatcher;
		private OptionMatcher ExprsPropMatcher;
		private OptionMatcher NewLine2PropMatcher;
		public SclBraceArgumentExprsMatcher(OptionMatcher NewLinePropMatcher, OptionMatcher ExprsPropMatcher, OptionMatcher NewLine2PropMatcher)
		{
			this.NewLinePropMatcher = NewLinePropMatcher;
			this.ExprsPropMatcher = ExprsPropMatcher;
			this.NewLine2PropMatcher = NewLine2PropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is SclBraceArgumentExprs)
			{
				IMatchResult imr;
				{
					SclBraceArgumentExprs val = (SclBraceArgumentExprs)(object)compound;
					IMatchResult matchResult = new MatchResult(success: true);
					// NewLine is cast to Atom and checked with MatchAtom. The same
					// present-versus-specified rule applies as for compound options.
					imr = ((val.NewLine.HasValue && NewLinePropMatcher.Specified)
						? NewLinePropMatcher.Matcher.MatchAtom((Atom)val.NewLine.Value)
						: ((!val.NewLine.HasValue && !NewLinePropMatcher.Specified) ? ((IMatchResult)new MatchResult(success: true)) : MatchResult.Fail));
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					// Reached only when NewLine matched; Exprs goes through the same four-way
					// presence check.
					imr = ((val.Exprs.HasValue && ExprsPropMatcher.Specified)
						? ExprsPropMatcher.Matcher.MatchCompound(val.Exprs.Value)
						: ((!val.Exprs.HasValue && !ExprsPropMatcher.Specified) ? ((IMatchResult)new MatchResult(success: true)) : MatchResult.Fail));
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					// NewLine2 is checked last, as an atom, and only after both earlier properties
					// succeeded.
					imr = ((val.NewLine2.HasValue && NewLine2PropMatcher.Specified)
						? NewLine2PropMatcher.Matcher.MatchAtom((Atom)val.NewLine2.Value)
						: ((!val.NewLine2.HasValue && !NewLine2PropMatcher.Specified) ? ((IMatchResult)new MatchResult(success: true)) : MatchResult.Fail));
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					return matchResult;
				}
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult imr5 = currBs;
			if (!(compound is SclBraceArgumentExprs val))
			{
				yield break;
			}
			// First of three nested enumeration stages; a presence mismatch on NewLine yields
			// nothing at all.
			IEnumerable<IMatchResult> value = ((val.NewLine.HasValue && NewLinePropMatcher.Specified) ? NewLinePropMatcher.Matcher.MultiMatchAtom(val.NewLine.Value, imr5, ctxt) : ((val.NewLine.HasValue || NewLinePropMatcher.Specified) ? null : ((IEnumerable<IMatchResult>?)MatchResult.SingleElementSequence(imr5))));
			if (value == null)
			{
				yield break;
			}
			foreach (IMatchResult imr6 in value)
			{
				// For each NewLine candidate, Exprs is matched starting from that candidate's
				// bindings. A null value depends only on the node and the pattern, not on the
				// candidate, so it already occurs on the first pass and leaving the loop yields no
				// results.
				IEnumerable<IMatchResult> value2 = ((val.Exprs.HasValue && ExprsPropMatcher.Specified) ? ExprsPropMatcher.Matcher.MultiMatchCompound(val.Exprs.Value, imr5 = imr6, ctxt) : ((!val.Exprs.HasValue && !ExprsPropMatcher.Specified) ? ((IEnumerable<IMatchResult>?)MatchResult.SingleElementSequence(imr5 = imr6)) : null));
				if (value2 == null)
				{
					break;
				}
				foreach (IMatchResult imr7 in value2)
				{
					// Innermost stage: NewLine2 is matched from each Exprs candidate's bindings. A
					// presence mismatch here ends the whole enumeration.
					IEnumerable<IMatchResult> value3 = ((val.NewLine2.HasValue && NewLine2PropMatcher.Specified) ? NewLine2PropMatcher.Matcher.MultiMatchAtom(val.NewLine2.Value, imr5 = imr7, ctxt) : ((!val.NewLine2.HasValue && !NewLine2PropMatcher.Specified) ? ((IEnumerable<IMatchResult>?)MatchResult.SingleElementSequence(imr5 = imr7)) : null));
					if (value3 == null)
					{
						yield break;
					}
					// Every NewLine2 result is yielded, so the total count is the product of the
					// candidate counts along each path.
					foreach (IMatchResult imr in value3)
					{
						yield return imr5 = imr;
					}
				}
			}
		}

		/// <summary>
		/// Three sub-patterns joined by &amp;, in the same order that Match checks them.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SclBraceArgumentExprs _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.NewLine` :");
			NewLinePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Exprs` :");
			ExprsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.NewLine2` :");
			NewLine2PropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// The Exprs field here is a plain IMatcher, not an OptionMatcher, so the node's Exprs is
	/// always passed to the sub-matcher.
	/// </summary>
	public class SclExprsCommaMatcher : BaseTypeMatcher
	{
		private IMatcher ExprsPropMatcher;
		public SclExprsCommaMatcher(IMatcher ExprsPropMatcher)
		{
			this.ExprsPropMatcher = ExprsPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is SclExprsComma)
			{
				IMatchResult imr;
				{
					SclExprsComma val = (SclExprsComma)(object)compound;
					IMatchResult matchResult = new MatchResult(success: true);
					imr = ExprsPropMatcher.MatchCompound(val.Exprs);
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					return matchResult;
				}
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Yields each Exprs candidate in turn, or nothing for a node of another type.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iMatchResult = currBs;
			if (compound is SclExprsComma)
			{
				SclExprsComma val = (SclExprsComma)(object)compound;
				using IEnumerator<IMatchResult> enumerator = ExprsPropMatcher.MultiMatchCompound(val.Exprs, iMatchResult, ctxt).GetEnumerator();
				while (enumerator.MoveNext())
				{
					IMatchResult imr2 = (iMatchResult = enumerator.Current);
					yield return iMatchResult;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SclExprsComma _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Exprs` :");
			ExprsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches SclParArgumentExprs, whose only property, Exprs, is optional.
	/// </summary>
	public class SclParArgumentExprsMatcher : BaseTypeMatcher
	{
		private OptionMatcher ExprsPropMatcher;
		public SclParArgumentExprsMatcher(OptionMatcher ExprsPropMatcher)
		{
			this.ExprsPropMatcher = ExprsPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is SclParArgumentExprs)
			{
				IMatchResult imr;
				{
					SclParArgumentExprs val = (SclParArgumentExprs)(object)compound;
					IMatchResult matchResult = new MatchResult(success: true);
					// When both the node and the pattern lack Exprs, the match is a bare success
					// that adds no bindings.
					imr = ((val.Exprs.HasValue && ExprsPropMatcher.Specified)
						? ExprsPropMatcher.Matcher.MatchCompound(val.Exprs.Value)
						: ((!val.Exprs.HasValue && !ExprsPropMatcher.Specified) ? new MatchResult(success: true) : MatchResult.Fail));
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					return matchResult;
				}
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult imr2 = currBs;
			if (!(compound is SclParArgumentExprs val))
			{
				yield break;
			}
			// If both lack Exprs, currBs is passed through unchanged as the single result. A
			// presence mismatch yields nothing.
			IEnumerable<IMatchResult> value = ((val.Exprs.HasValue && ExprsPropMatcher.Specified) ? ExprsPropMatcher.Matcher.MultiMatchCompound(val.Exprs.Value, imr2, ctxt) : ((val.Exprs.HasValue || ExprsPropMatcher.Specified) ? null : ((IEnumerable<IMatchResult>?)MatchResult.SingleElementSequence(imr2))));
			if (value == null)
			{
				yield break;
			}
			foreach (IMatchResult imr3 in value)
			{
				yield return imr2 = imr3;
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SclParArgumentExprs _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Exprs` :");
			ExprsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches SclAscriptionAnnotation by running a sequence matcher over its Annotations
	/// collection.
	/// </summary>
	public class SclAscriptionAnnotationMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Sequence matcher for SclAnnotation elements; it receives the whole collection plus a
		/// start index.
		/// </summary>
		private ISeqMatcher<SclAnnotation> AnnotationsPropMatcher;
		public SclAscriptionAnnotationMatcher(ISeqMatcher<SclAnnotation> AnnotationsPropMatcher)
		{
			this.AnnotationsPropMatcher = AnnotationsPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is SclAscriptionAnnotation)
			{
				IMatchResult imr;
				{
					SclAscriptionAnnotation val = (SclAscriptionAnnotation)(object)compound;
					IMatchResult matchResult = new MatchResult(success: true);
					// Matching starts at index 0, so the sequence pattern is applied from the
					// first annotation onward.
					imr = AnnotationsPropMatcher.Match(0, val.Annotations);
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					return matchResult;
				}
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iMatchResult = currBs;
			if (compound is SclAscriptionAnnotation)
			{
				SclAscriptionAnnotation val = (SclAscriptionAnnotation)(object)compound;
				using IEnumerator<IMatchResult> enumerator = AnnotationsPropMatcher.MultiMatch(0, val.Annotations, iMatchResult, ctxt).GetEnumerator();
				while (enumerator.MoveNext())
				{
					IMatchResult imr2 = (iMatchResult = enumerator.Current);
					yield return iMatchResult;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SclAscriptionAnnotation _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Annotations` :");
			AnnotationsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches SclAscriptionInfixType through its required InfixType child.
	/// </summary>
	public class SclAscriptionInfixTypeMatcher : BaseTypeMatcher
	{
		private IMatcher InfixTypePropMatcher;
		public SclAscriptionInfixTypeMatcher(IMatcher InfixTypePropMatcher)
		{
			this.InfixTypePropMatcher = InfixTypePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is SclAscriptionInfixType)
			{
				IMatchResult imr;
				{
					SclAscriptionInfixType val = (SclAscriptionInfixType)(object)compound;
					IMatchResult matchResult = new MatchResult(success: true);
					imr = InfixTypePropMatcher.MatchCompound(val.InfixType);
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					return matchResult;
				}
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Yields the InfixType sub-matcher's candidates, seeded with currBs.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iMatchResult = currBs;
			if (compound is SclAscriptionInfixType)
			{
				SclAscriptionInfixType val = (SclAscriptionInfixType)(object)compound;
				using IEnumerator<IMatchResult> enumerator = InfixTypePropMatcher.MultiMatchCompound(val.InfixType, iMatchResult, ctxt).GetEnumerator();
				while (enumerator.MoveNext())
				{
					IMatchResult imr2 = (iMatchResult = enumerator.Current);
					yield return iMatchResult;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SclAscriptionInfixType _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.InfixType` :");
			InfixTypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches SclAscriptionUnderscoreAsterisk by node type alone; there are no properties to check
	/// and no bindings are added.
	/// </summary>
	public class SclAscriptionUnderscoreAsteriskMatcher : BaseTypeMatcher
	{
		public SclAscriptionUnderscoreAsteriskMatcher()
		{
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is SclAscriptionUnderscoreAsterisk)
			{
				((SclAscriptionUnderscoreAsterisk)(object)compound).GetType();
				// Success carries no bindings, so combining it into a parent result leaves the
				// parent's bindings as they were.
				return new MatchResult(success: true);
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Yields currBs exactly once for this node type, and nothing for any other type.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult iMatchResult = currBs;
			if (compound is SclAscriptionUnderscoreAsterisk)
			{
				((SclAscriptionUnderscoreAsterisk)(object)compound).GetType();
				yield return iMatchResult;
			}
		}

		/// <summary>
		/// The pattern is only the type name with the _ binder: (SclAscriptionUnderscoreAsterisk
		/// _).
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SclAscriptionUnderscoreAsterisk _");
			builder.Append(")");
		}
	}

	public partial class SclBinaryIdentExprMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// The four property matchers, in the order Match checks them: Left, Ident, the optional
		/// TypeArgs, and Right.
		/// </summary>
		private IMatcher LeftPropMatcher;
		private IMatcher IdentPropMatcher;
		private OptionMatcher TypeArgsPropMatcher;
		private IMatcher RightPropMatcher;
		public SclBinaryIdentExprMatcher(IMatcher LeftPropMatcher, IMatcher IdentPropMatcher, OptionMatcher TypeArgsPropMatcher, IMatcher RightPropMatcher)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.IdentPropMatcher = IdentPropMatcher;
			this.TypeArgsPropMatcher = TypeArgsPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		/// <summary>
		/// Stops at the first failing property, so later matchers never run. For example, a failing
		/// Ident skips both TypeArgs and Right.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is SclBinaryIdentExpr)
			{
				IMatchResult imr;
				{
					SclBinaryIdentExpr val = (SclBinaryIdentExpr)(object)compound;
					IMatchResult matchResult = new MatchResult(success: true);
					imr = LeftPropMatcher.MatchCompound(val.Left);
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					// Ident is an atom rather than a compound, so it is checked with MatchAtom.
					imr = IdentPropMatcher.MatchAtom(val.Ident);
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					// TypeArgs follows the OptionMatcher rule: a node with type arguments needs a
					// specified matcher, and a node without them needs an unspecified one.
					imr = ((val.TypeArgs.HasValue && TypeArgsPropMatcher.Specified)
						? TypeArgsPropMatcher.Matcher.MatchCompound(val.TypeArgs.Value)
						: ((!val.TypeArgs.HasValue && !TypeArgsPropMatcher.Specified) ? new MatchResult(success: true) : MatchResult.Fail));
					if (!imr.Success)
					{
						return imr;
					}
					matchResult = matchResult.Combine(imr);
					imr = RightPropMatcher.MatchCompound(val.Right);
					if (!imr.Success)
					{
						return imr;
					}
					// The combined result carries the bindings from Left, Ident, TypeArgs and
					// Right, added in that order.
					matchResult = matchResult.Combine(imr);
					return matchResult;
				}
			}
			return MatchResult.Fail;
		}
	}
}
#pragma warning restore CS0108
