/*
 * Matches Scala syntax-tree nodes for access modifiers, access qualifiers, bindings, import
 * selectors and import expressions against patterns, with one nested matcher class per node kind.
 * Each matcher gets sub-matchers for its node's properties through its constructor. Match first
 * tests the node's type, then checks the properties in declaration order, stops at the first
 * failure and folds each success into a running result. MultiMatchCompound is the backtracking
 * form: it starts from the bindings passed in, threads them through each property's sub-matcher in
 * the same order, and lazily yields every combination of alternatives. GenerateMatchinePattern
 * writes a textual pattern with each property's subpattern labelled by its property name and
 * joined by "&".
 */
namespace Snowflake.SnowConvert.Scala.AST.AMG
{
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Text;

	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Matches SclAccessModifierPrivate nodes whose optional AccessQualifier agrees with the
		/// option matcher.
		/// </summary>
		public class SclAccessModifierPrivateMatcher :
			BaseTypeMatcher
		{
			/// <summary>
			/// Specified tells whether the pattern expects a qualifier, and Matcher is applied to
			/// the qualifier only when the node has one and the pattern expects one.
			/// </summary>
			private OptionMatcher AccessQualifierPropMatcher;

			public SclAccessModifierPrivateMatcher(OptionMatcher AccessQualifierPropMatcher)
			{
				this.AccessQualifierPropMatcher = AccessQualifierPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclAccessModifierPrivate))
				{
					return MatchResult.Fail;
				}
				SclAccessModifierPrivate real_compound = ((SclAccessModifierPrivate)(compound));
				IMatchResult result = new MatchResult(true);
				IMatchResult tmp_res;
				// Optional-property rule: node value present and pattern specified delegates to
				// the sub-matcher, both absent succeeds with no new bindings, and any other
				// pairing fails. For example, a node with a qualifier checked against an
				// unspecified option fails here.
				if (real_compound.AccessQualifier.HasValue && AccessQualifierPropMatcher.Specified)
				{
					tmp_res = AccessQualifierPropMatcher.Matcher.MatchCompound(real_compound.AccessQualifier.Value);
				}
				else if (!real_compound.AccessQualifier.HasValue && !AccessQualifierPropMatcher.Specified)
				{
					tmp_res = new MatchResult(true);
				}
				else
				{
					tmp_res = MatchResult.Fail;
				}
				// A failed property result is returned as it is, so the caller gets the
				// sub-matcher's failure rather than a combined one.
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 // Folds the property's result into the result that began as a plain success, so
				 // with no property bindings the answer is just success.
				 result = result.Combine(tmp_res);
				return result;
			}

			/// <summary>
			/// Unlike Match, a node of the wrong type yields an empty sequence rather than a Fail
			/// result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp_res = currBs;
				if (compound is SclAccessModifierPrivate)
				{
					SclAccessModifierPrivate real_compound = ((SclAccessModifierPrivate)(compound));
					IEnumerable<IMatchResult> tmp_it;
					if (real_compound.AccessQualifier.HasValue && AccessQualifierPropMatcher.Specified)
					{
						// The incoming bindings go to the sub-matcher so that each alternative it
						// yields extends them rather than starting over.
						tmp_it = AccessQualifierPropMatcher.Matcher.MultiMatchCompound(real_compound.AccessQualifier.Value, tmp_res,ctxt);
					}
					else if (!real_compound.AccessQualifier.HasValue && !AccessQualifierPropMatcher.Specified)
					{
						// Both sides absent gives exactly one alternative, the incoming bindings
						// unchanged.
						tmp_it = MatchResult.SingleElementSequence(tmp_res);
					}
					else
					{
						// A presence mismatch ends the sequence with no alternatives.
						yield break;
					}
					foreach(IMatchResult tmp_2 in tmp_it)
					{
						tmp_res = tmp_2;
						yield return tmp_res;
					}
				}
			}

			/// <summary>
			/// Writes "(SclAccessModifierPrivate _: ((@`_.AccessQualifier` :" followed by the
			/// option's subpattern, then closes the three opened parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclAccessModifierPrivate _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AccessQualifier` :");
				AccessQualifierPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same scheme as the private matcher, applied to SclAccessModifierProtected nodes and
		/// their optional AccessQualifier.
		/// </summary>
		public class SclAccessModifierProtectedMatcher :
			BaseTypeMatcher
		{
			private OptionMatcher AccessQualifierPropMatcher;

			public SclAccessModifierProtectedMatcher(OptionMatcher AccessQualifierPropMatcher)
			{
				this.AccessQualifierPropMatcher = AccessQualifierPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclAccessModifierProtected))
				{
					return MatchResult.Fail;
				}
				SclAccessModifierProtected real_compound = ((SclAccessModifierProtected)(compound));
				IMatchResult result = new MatchResult(true);
				IMatchResult tmp_res;
				// Optional-property rule: delegate when both present, succeed when both absent,
				// fail on a presence mismatch.
				if (real_compound.AccessQualifier.HasValue && AccessQualifierPropMatcher.Specified)
				{
					tmp_res = AccessQualifierPropMatcher.Matcher.MatchCompound(real_compound.AccessQualifier.Value);
				}
				else if (!real_compound.AccessQualifier.HasValue && !AccessQualifierPropMatcher.Specified)
				{
					tmp_res = new MatchResult(true);
				}
				else
				{
					tmp_res = MatchResult.Fail;
				}
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp_res = currBs;
				if (compound is SclAccessModifierProtected)
				{
					SclAccessModifierProtected real_compound = ((SclAccessModifierProtected)(compound));
					IEnumerable<IMatchResult> tmp_it;
					if (real_compound.AccessQualifier.HasValue && AccessQualifierPropMatcher.Specified)
					{
						// Each qualifier alternative is built on the incoming bindings and yielded
						// in order.
						tmp_it = AccessQualifierPropMatcher.Matcher.MultiMatchCompound(real_compound.AccessQualifier.Value, tmp_res,ctxt);
					}
					else if (!real_compound.AccessQualifier.HasValue && !AccessQualifierPropMatcher.Specified)
					{
						tmp_it = MatchResult.SingleElementSequence(tmp_res);
					}
					else
					{
						// Presence mismatch: no alternatives.
						yield break;
					}
					foreach(IMatchResult tmp_2 in tmp_it)
					{
						tmp_res = tmp_2;
						yield return tmp_res;
					}
				}
			}

			/// <summary>
			/// Pattern shape matches the private matcher, only with the SclAccessModifierProtected
			/// type name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclAccessModifierProtected _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AccessQualifier` :");
				AccessQualifierPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SclAccessQualifierId nodes through their required Id property, which is matched
		/// as an atom.
		/// </summary>
		public class SclAccessQualifierIdMatcher :
			BaseTypeMatcher
		{
			private IMatcher IdPropMatcher;

			public SclAccessQualifierIdMatcher(IMatcher IdPropMatcher)
			{
				this.IdPropMatcher = IdPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclAccessQualifierId))
				{
					return MatchResult.Fail;
				}
				SclAccessQualifierId real_compound = ((SclAccessQualifierId)(compound));
				IMatchResult result = new MatchResult(true);
				// Id is cast to Atom so it can go through the atom-matching path.
				IMatchResult tmp_res = IdPropMatcher.MatchAtom(((Atom)(real_compound.Id)));
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp_res = currBs;
				if (compound is SclAccessQualifierId)
				{
					SclAccessQualifierId real_compound = ((SclAccessQualifierId)(compound));
					// Every alternative the Id matcher produces from the incoming bindings is
					// yielded in turn.
					foreach (IMatchResult tmp_2 in IdPropMatcher.MultiMatchAtom(real_compound.Id, tmp_res,ctxt))
					{
						tmp_res = tmp_2;
						yield return tmp_res;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclAccessQualifierId _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SclAccessQualifierThis nodes; with no properties, the type test alone decides
		/// the match.
		/// </summary>
		public class SclAccessQualifierThisMatcher :
			BaseTypeMatcher
		{
			public SclAccessQualifierThisMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclAccessQualifierThis))
				{
					return MatchResult.Fail;
				}
				SclAccessQualifierThis real_compound = ((SclAccessQualifierThis)(compound));
				IMatchResult result = new MatchResult(true);
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult resultBs = currBs;
				if (compound is SclAccessQualifierThis)
				{
					SclAccessQualifierThis real_compound = ((SclAccessQualifierThis)(compound));
					// A node of the right type yields the incoming bindings once, unchanged; any
					// other node yields nothing.
					yield return resultBs;
				}
			}

			/// <summary>
			/// No property section is written, so the pattern is just "(SclAccessQualifierThis _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclAccessQualifierThis _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SclBindingId nodes on a required Id atom and an optional ColonType.
		/// </summary>
		public class SclBindingIdMatcher :
			BaseTypeMatcher
		{
			private IMatcher IdPropMatcher;
			
			/// <summary>
			/// Option matcher for ColonType, following the same presence rule as the access
			/// qualifier matchers.
			/// </summary>
			private OptionMatcher ColonTypePropMatcher;

			public SclBindingIdMatcher(IMatcher IdPropMatcher, OptionMatcher ColonTypePropMatcher)
			{
				this.IdPropMatcher = IdPropMatcher;
				this.ColonTypePropMatcher = ColonTypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclBindingId))
				{
					return MatchResult.Fail;
				}
				SclBindingId real_compound = ((SclBindingId)(compound));
				IMatchResult result = new MatchResult(true);
				// Id is checked first, so a failing Id returns before ColonType is looked at.
				IMatchResult tmp_res = IdPropMatcher.MatchAtom(real_compound.Id);
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				// Optional-property rule for ColonType: delegate when both present, succeed when
				// both absent, fail on a mismatch.
				if (real_compound.ColonType.HasValue && ColonTypePropMatcher.Specified)
				{
					tmp_res = ColonTypePropMatcher.Matcher.MatchCompound(real_compound.ColonType.Value);
				}
				else if (!real_compound.ColonType.HasValue && !ColonTypePropMatcher.Specified)
				{
					tmp_res = new MatchResult(true);
				}
				else
				{
					tmp_res = MatchResult.Fail;
				}
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp_res = currBs;
				if (compound is SclBindingId)
				{
					SclBindingId real_compound = ((SclBindingId)(compound));
					// Nested enumeration: each Id alternative is fed as the bindings for
					// ColonType. For example, 2 Id alternatives with 3 ColonType alternatives each
					// yield 6 results, Id-major.
					foreach (IMatchResult tmp_2 in IdPropMatcher.MultiMatchAtom(real_compound.Id, tmp_res,ctxt))
					{
						tmp_res = tmp_2;
						IEnumerable<IMatchResult> tmp_it;
						if (real_compound.ColonType.HasValue && ColonTypePropMatcher.Specified)
						{
							tmp_it = ColonTypePropMatcher.Matcher.MultiMatchCompound(real_compound.ColonType.Value, tmp_res,ctxt);
						}
						else if (!real_compound.ColonType.HasValue && !ColonTypePropMatcher.Specified)
						{
							tmp_it = MatchResult.SingleElementSequence(tmp_res);
						}
						else
						{
							// The presence mismatch depends only on the node and the pattern, not
							// on the Id bindings, so leaving the outer loop skips Id alternatives
							// that could not succeed either.
							break;
						}
						foreach(IMatchResult tmp_3 in tmp_it)
						{
							tmp_res = tmp_3;
							yield return tmp_res;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclBindingId _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins the Id and ColonType subpatterns, so both must hold.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColonType` :");
				ColonTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SclBindingUnderscore nodes on their optional ColonType alone.
		/// </summary>
		public class SclBindingUnderscoreMatcher :
			BaseTypeMatcher
		{
			private OptionMatcher ColonTypePropMatcher;

			public SclBindingUnderscoreMatcher(OptionMatcher ColonTypePropMatcher)
			{
				this.ColonTypePropMatcher = ColonTypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclBindingUnderscore))
				{
					return MatchResult.Fail;
				}
				SclBindingUnderscore real_compound = ((SclBindingUnderscore)(compound));
				IMatchResult result = new MatchResult(true);
				IMatchResult tmp_res;
				// Same optional-property rule: delegate, succeed when both absent, or fail on a
				// presence mismatch.
				if (real_compound.ColonType.HasValue && ColonTypePropMatcher.Specified)
				{
					tmp_res = ColonTypePropMatcher.Matcher.MatchCompound(real_compound.ColonType.Value);
				}
				else if (!real_compound.ColonType.HasValue && !ColonTypePropMatcher.Specified)
				{
					tmp_res = new MatchResult(true);
				}
				else
				{
					tmp_res = MatchResult.Fail;
				}
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp_res = currBs;
				if (compound is SclBindingUnderscore)
				{
					SclBindingUnderscore real_compound = ((SclBindingUnderscore)(compound));
					IEnumerable<IMatchResult> tmp_it;
					if (real_compound.ColonType.HasValue && ColonTypePropMatcher.Specified)
					{
						// ColonType alternatives are built on the incoming bindings and yielded
						// one by one.
						tmp_it = ColonTypePropMatcher.Matcher.MultiMatchCompound(real_compound.ColonType.Value, tmp_res,ctxt);
					}
					else if (!real_compound.ColonType.HasValue && !ColonTypePropMatcher.Specified)
					{
						tmp_it = MatchResult.SingleElementSequence(tmp_res);
					}
					else
					{
						// A presence mismatch yields no alternatives.
						yield break;
					}
					foreach(IMatchResult tmp_2 in tmp_it)
					{
						tmp_res = tmp_2;
						yield return tmp_res;
					}
				}
			}

			/// <summary>
			/// Pattern holds only the ColonType subpattern, labelled "_.ColonType".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclBindingUnderscore _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColonType` :");
				ColonTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SclImportSelectorId nodes through their required Id atom.
		/// </summary>
		public class SclImportSelectorIdMatcher :
			BaseTypeMatcher
		{
			private IMatcher IdPropMatcher;

			public SclImportSelectorIdMatcher(IMatcher IdPropMatcher)
			{
				this.IdPropMatcher = IdPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclImportSelectorId))
				{
					return MatchResult.Fail;
				}
				SclImportSelectorId real_compound = ((SclImportSelectorId)(compound));
				IMatchResult result = new MatchResult(true);
				// The node matches exactly when the Id atom does.
				IMatchResult tmp_res = IdPropMatcher.MatchAtom(real_compound.Id);
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp_res = currBs;
				if (compound is SclImportSelectorId)
				{
					SclImportSelectorId real_compound = ((SclImportSelectorId)(compound));
					// Yields each Id alternative built on the incoming bindings.
					foreach (IMatchResult tmp_2 in IdPropMatcher.MultiMatchAtom(real_compound.Id, tmp_res,ctxt))
					{
						tmp_res = tmp_2;
						yield return tmp_res;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclImportSelectorId _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SclImportSelectorLambdaId nodes on two required atoms, Id and then Id2.
		/// </summary>
		public class SclImportSelectorLambdaIdMatcher :
			BaseTypeMatcher
		{
			private IMatcher IdPropMatcher;
			
			private IMatcher Id2PropMatcher;

			public SclImportSelectorLambdaIdMatcher(IMatcher IdPropMatcher, IMatcher Id2PropMatcher)
			{
				this.IdPropMatcher = IdPropMatcher;
				this.Id2PropMatcher = Id2PropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclImportSelectorLambdaId))
				{
					return MatchResult.Fail;
				}
				SclImportSelectorLambdaId real_compound = ((SclImportSelectorLambdaId)(compound));
				IMatchResult result = new MatchResult(true);
				// Id is checked before Id2, and the first failure is returned unchanged.
				IMatchResult tmp_res = IdPropMatcher.MatchAtom(real_compound.Id);
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				// Id2 is checked only after Id has succeeded, and its result is combined in the
				// same way.
				tmp_res = Id2PropMatcher.MatchAtom(real_compound.Id2);
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp_res = currBs;
				if (compound is SclImportSelectorLambdaId)
				{
					SclImportSelectorLambdaId real_compound = ((SclImportSelectorLambdaId)(compound));
					foreach (IMatchResult tmp_2 in IdPropMatcher.MultiMatchAtom(real_compound.Id, tmp_res,ctxt))
					{
						tmp_res = tmp_2;
						// Id2 is matched against the bindings from each Id alternative, so what Id
						// bound is already in place when Id2 is tried.
						foreach (IMatchResult tmp_3 in Id2PropMatcher.MultiMatchAtom(real_compound.Id2, tmp_res,ctxt))
						{
							tmp_res = tmp_3;
							yield return tmp_res;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclImportSelectorLambdaId _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" requires both the Id and the Id2 subpattern to hold.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Id2` :");
				Id2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SclImportSelectorLambdaUnderscore nodes on their required Id atom.
		/// </summary>
		public class SclImportSelectorLambdaUnderscoreMatcher :
			BaseTypeMatcher
		{
			private IMatcher IdPropMatcher;

			public SclImportSelectorLambdaUnderscoreMatcher(IMatcher IdPropMatcher)
			{
				this.IdPropMatcher = IdPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclImportSelectorLambdaUnderscore))
				{
					return MatchResult.Fail;
				}
				SclImportSelectorLambdaUnderscore real_compound = ((SclImportSelectorLambdaUnderscore)(compound));
				IMatchResult result = new MatchResult(true);
				// Success depends only on the Id atom; there is no other property.
				IMatchResult tmp_res = IdPropMatcher.MatchAtom(real_compound.Id);
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp_res = currBs;
				if (compound is SclImportSelectorLambdaUnderscore)
				{
					SclImportSelectorLambdaUnderscore real_compound = ((SclImportSelectorLambdaUnderscore)(compound));
					// Yields each Id alternative built on the incoming bindings.
					foreach (IMatchResult tmp_2 in IdPropMatcher.MultiMatchAtom(real_compound.Id, tmp_res,ctxt))
					{
						tmp_res = tmp_2;
						yield return tmp_res;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclImportSelectorLambdaUnderscore _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SclImportSelectorUnderscore nodes; the type test alone decides.
		/// </summary>
		public class SclImportSelectorUnderscoreMatcher :
			BaseTypeMatcher
		{
			public SclImportSelectorUnderscoreMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclImportSelectorUnderscore))
				{
					return MatchResult.Fail;
				}
				SclImportSelectorUnderscore real_compound = ((SclImportSelectorUnderscore)(compound));
				IMatchResult result = new MatchResult(true);
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult resultBs = currBs;
				if (compound is SclImportSelectorUnderscore)
				{
					SclImportSelectorUnderscore real_compound = ((SclImportSelectorUnderscore)(compound));
					// A matching node passes the incoming bindings through once.
					yield return resultBs;
				}
			}

			/// <summary>
			/// Pattern is just the type name with no property section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclImportSelectorUnderscore _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SclImportExprId nodes on a StableId compound followed by an Id atom.
		/// </summary>
		public class SclImportExprIdMatcher :
			BaseTypeMatcher
		{
			private IMatcher StableIdPropMatcher;
			
			private IMatcher IdPropMatcher;

			public SclImportExprIdMatcher(IMatcher StableIdPropMatcher, IMatcher IdPropMatcher)
			{
				this.StableIdPropMatcher = StableIdPropMatcher;
				this.IdPropMatcher = IdPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is SclImportExprId))
				{
					return MatchResult.Fail;
				}
				SclImportExprId real_compound = ((SclImportExprId)(compound));
				IMatchResult result = new MatchResult(true);
				// StableId is cast to ICompound and matched as a nested node, unlike Id, which
				// goes through atom matching.
				IMatchResult tmp_res = StableIdPropMatcher.MatchCompound(((ICompound)(real_compound.StableId)));
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				// Id is checked only after StableId has succeeded, and the first failure is
				// returned unchanged.
				tmp_res = IdPropMatcher.MatchAtom(((Atom)(real_compound.Id)));
				if (!tmp_res.Success)
				{
					return tmp_res;
				}
				 result = result.Combine(tmp_res);
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmp_res = currBs;
				if (compound is SclImportExprId)
				{
					SclImportExprId real_compound = ((SclImportExprId)(compound));
					// Outer loop over StableId alternatives, inner loop over Id alternatives built
					// on each, so all pairs are yielded lazily in StableId-major order.
					foreach (IMatchResult tmp_2 in StableIdPropMatcher.MultiMatchCompound(real_compound.StableId, tmp_res,ctxt))
					{
						tmp_res = tmp_2;
						foreach (IMatchResult tmp_3 in IdPropMatcher.MultiMatchAtom(real_compound.Id, tmp_res,ctxt))
						{
							tmp_res = tmp_3;
							yield return tmp_res;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SclImportExprId _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StableId` :");
				StableIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" requires both the StableId and the Id subpattern to hold.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class SclImportExprImportSelectorMatcher :
			BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for the StableId property.
			/// </summary>
			private IMatcher StableIdPropMatcher;
			
			/// <summary>
			/// Sub-matcher for the ImportSelector property.
			/// </summary>
			private IMatcher ImportSelectorPropMatcher;

			/// <summary>
			/// Stores both sub-matchers, in StableId then ImportSelector order.
			/// </summary>
			public SclImportExprImportSelectorMatcher(IMatcher StableIdPropMatcher, IMatcher ImportSelectorPropMatcher)
			{
				this.StableIdPropMatcher = StableIdPropMatcher;
				this.ImportSelectorPropMatcher = ImportSelectorPropMatcher;
			}
		}
	}
}
