/*
 * Pattern matchers for several syntax-tree node types: each one holds a sub-matcher for each node
 * property, checks the node's runtime type, then tests the properties in a fixed order. Match
 * returns a single result. It stops at the first failing property and otherwise folds each
 * property result into one with Combine. MultiMatchCompound lazily enumerates every combination of
 * property matches, feeding the binding state produced by one property's matcher into the next.
 * GenerateMatchinePattern writes a textual pattern naming the node type and each property with its
 * sub-matcher's pattern, joined by '&'. An optional property paired with an OptionMatcher is
 * skipped only when both the node value and the matcher are absent.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

using System.Collections.Generic;
using System.Text;


namespace Miberia.BQ.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public partial class BQLikeQuantifiedMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Enumerates the binding states under which the node matches, as nested loops over Left,
		/// Not, Alias, Right and EscapeSpecifier in that order. A state is yielded only once all
		/// five properties have matched along one path. If the compound is not a BQLikeQuantified,
		/// nothing is yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is BQLikeQuantified)
			{
				BQLikeQuantified cmp = (BQLikeQuantified)(object)compound;
				foreach (IMatchResult bs2 in LeftPropMatcher.MultiMatchCompound(cmp.Left, bs, ctxt))
				{
					// bs is reassigned at the top of every loop body, so each deeper matcher
					// starts from the current alternative's state rather than one left over from
					// an earlier deeper iteration.
					bs = bs2;
					IEnumerable<IMatchResult> r;
					// Optional Not: the value itself is matched only when the node has a value and
					// the pattern specifies a matcher for it.
					if (cmp.Not.HasValue && NotPropMatcher.Specified)
					{
						r = NotPropMatcher.Matcher.MultiMatchCompound(cmp.Not.Value, bs, ctxt);
					}
					else
					{
						// Exactly one side present is a mismatch. This test depends only on the
						// node and the matcher configuration, not on bs, so yield break ends the
						// whole enumeration on the first Left alternative and the method yields
						// nothing.
						if (cmp.Not.HasValue || NotPropMatcher.Specified)
						{
							yield break;
						}
						// Both absent: the property is ignored, and the current state passes
						// through as a one-element sequence so the loop below runs once.
						r = MatchResult.SingleElementSequence(bs);
					}
					foreach (IMatchResult bs3 in r)
					{
						IEnumerable<IMatchResult> r2;
						bs = bs3;
						foreach (IMatchResult bs4 in AliasPropMatcher.MultiMatchAtom(cmp.Alias, bs, ctxt))
						{
							bs = bs4;
							foreach (IMatchResult bs5 in RightPropMatcher.MultiMatchCompound(((SqlBinaryOperation)cmp).Right, bs, ctxt))
							{
								bs = bs5;
								// EscapeSpecifier follows the same optional rule as Not. It is
								// only reached after Left, Not, Alias and Right have produced an
								// alternative.
								if (cmp.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified)
								{
									r2 = EscapeSpecifierPropMatcher.Matcher.MultiMatchCompound(cmp.EscapeSpecifier.Value, bs, ctxt);
								}
								else
								{
									// A one-sided EscapeSpecifier again ends the entire
									// enumeration, not just this Right alternative; the outcome is
									// the same for every alternative, so no result is yielded.
									if (cmp.EscapeSpecifier.HasValue || EscapeSpecifierPropMatcher.Specified)
									{
										yield break;
									}
									r2 = MatchResult.SingleElementSequence(bs);
								}
								// Each escape alternative completes a full match, and its state is
								// yielded as a result.
								foreach (IMatchResult bs6 in r2)
								{
									bs = bs6;
									yield return bs;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// With sub-patterns L, N, A, R, E this writes "(BQLikeQuantified _: ((@`_.Left`
		/// :L)&amp;(@`_.Not` :N)&amp;(@`_.Alias` :A)&amp;(@`_.Right` :R)&amp;(@`_.EscapeSpecifier`
		/// :E)))", listing properties in the order MultiMatchCompound tests them.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("BQLikeQuantified _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Not` :");
			NotPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Alias` :");
			AliasPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.EscapeSpecifier` :");
			EscapeSpecifierPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	
	/// <summary>
	/// Matches a BQPredicate by its Predicative compound, its optional Not atom and its Predicate
	/// atom, in that order.
	/// </summary>
	public class BQPredicateMatcher : BaseTypeMatcher
	{
		private IMatcher PredicativePropMatcher;

		/// <summary>
		/// Specified says whether the pattern expects a Not value; its Matcher is consulted only
		/// when both that flag and the node's Not are present.
		/// </summary>
		private OptionMatcher NotPropMatcher;

		private IMatcher PredicatePropMatcher;

		public BQPredicateMatcher(IMatcher PredicativePropMatcher, OptionMatcher NotPropMatcher, IMatcher PredicatePropMatcher)
		{
			this.PredicativePropMatcher = PredicativePropMatcher;
			this.NotPropMatcher = NotPropMatcher;
			this.PredicatePropMatcher = PredicatePropMatcher;
		}

		/// <summary>
		/// Tests properties in order and returns the first failing sub-result unchanged, so callers
		/// see that sub-matcher's failure rather than a generic one. On success it returns the seed
		/// combined with each property result in turn.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is BQPredicate)
			{
				IMatchResult success;
				BQPredicate cmp = (BQPredicate)(object)compound;
				// Seed result; each successful property result is folded into it with Combine.
				success = new MatchResult(success: true);
				IMatchResult result = PredicativePropMatcher.MatchCompound(cmp.Predicative);
				if (!result.Success)
				{
					return result;
				}
				success = success.Combine(result);
				if (cmp.Not.HasValue && NotPropMatcher.Specified)
				{
					result = NotPropMatcher.Matcher.MatchAtom(cmp.Not.Value);
				}
				else
				{
					// The both-present case was handled above, so this condition reduces to
					// "exactly one of value and matcher present". For example, a node with Not
					// set, checked against a pattern with no Not matcher, fails here.
					if ((cmp.Not.HasValue || NotPropMatcher.Specified) && (!cmp.Not.HasValue || !NotPropMatcher.Specified))
					{
						return MatchResult.Fail;
					}
					// Both absent: treated as a success so the flow continues to Predicate.
					result = new MatchResult(success: true);
				}
				if (!result.Success)
				{
					return result;
				}
				success = success.Combine(result);
				result = PredicatePropMatcher.MatchAtom(cmp.Predicate);
				if (!result.Success)
				{
					return result;
				}
				return success.Combine(result);
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Lazy counterpart of Match: yields one binding state per combination of Predicative, Not
		/// and Predicate alternatives, each matcher starting from the state produced by the
		/// previous one.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is BQPredicate)
			{
				BQPredicate cmp = (BQPredicate)(object)compound;
				foreach (IMatchResult bs2 in PredicativePropMatcher.MultiMatchCompound(cmp.Predicative, bs, ctxt))
				{
					IEnumerable<IMatchResult> r;
					bs = bs2;
					if (cmp.Not.HasValue && NotPropMatcher.Specified)
					{
						r = NotPropMatcher.Matcher.MultiMatchAtom(cmp.Not.Value, bs, ctxt);
					}
					else
					{
						// A one-sided Not does not depend on bs, so the first Predicative
						// alternative already ends the enumeration with no results.
						if ((cmp.Not.HasValue || NotPropMatcher.Specified) && (!cmp.Not.HasValue || !NotPropMatcher.Specified))
						{
							yield break;
						}
						r = MatchResult.SingleElementSequence(bs);
					}
					foreach (IMatchResult bs3 in r)
					{
						bs = bs3;
						foreach (IMatchResult bs4 in PredicatePropMatcher.MultiMatchAtom(cmp.Predicate, bs, ctxt))
						{
							bs = bs4;
							yield return bs;
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes e.g. "(BQPredicate _: ((@`_.Predicative` :P)&amp;(@`_.Not`
		/// :N)&amp;(@`_.Predicate` :Q)))", with P, N and Q being the sub-matchers' patterns.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("BQPredicate _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Predicative` :");
			PredicativePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Not` :");
			NotPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Predicate` :");
			PredicatePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	
	/// <summary>
	/// Matches its StartOptions sequence, then its optional IfNotExists compound.
	/// </summary>
	public class BQCreateProcedureStartMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Sequence matcher over SqlStartOption elements; both Match and MultiMatchCompound call it
		/// with 0 and the whole StartOptions collection.
		/// </summary>
		private ISeqMatcher<SqlStartOption> StartOptionsPropMatcher;

		private OptionMatcher IfNotExistsPropMatcher;

		public BQCreateProcedureStartMatcher(ISeqMatcher<SqlStartOption> StartOptionsPropMatcher, OptionMatcher IfNotExistsPropMatcher)
		{
			this.StartOptionsPropMatcher = StartOptionsPropMatcher;
			this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is BQCreateProcedureStart)
			{
				IMatchResult success;
				BQCreateProcedureStart cmp = (BQCreateProcedureStart)(object)compound;
				success = new MatchResult(success: true);
				IMatchResult result = StartOptionsPropMatcher.Match(0, cmp.StartOptions);
				if (!result.Success)
				{
					return result;
				}
				success = success.Combine(result);
				// IfNotExists uses the same optional rule as Not in the predicate matcher: matched
				// when both sides are present, a failure when exactly one is, ignored when neither
				// is.
				if (cmp.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
				{
					result = IfNotExistsPropMatcher.Matcher.MatchCompound(cmp.IfNotExists.Value);
				}
				else
				{
					if ((cmp.IfNotExists.HasValue || IfNotExistsPropMatcher.Specified) && (!cmp.IfNotExists.HasValue || !IfNotExistsPropMatcher.Specified))
					{
						return MatchResult.Fail;
					}
					result = new MatchResult(success: true);
				}
				if (!result.Success)
				{
					return result;
				}
				return success.Combine(result);
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Yields each binding state from the StartOptions sequence match, extended by the
		/// IfNotExists check. A one-sided IfNotExists ends the enumeration before any result is
		/// yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is BQCreateProcedureStart)
			{
				BQCreateProcedureStart cmp = (BQCreateProcedureStart)(object)compound;
				foreach (IMatchResult bs2 in StartOptionsPropMatcher.MultiMatch(0, cmp.StartOptions, bs, ctxt))
				{
					IEnumerable<IMatchResult> r;
					bs = bs2;
					if (cmp.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
					{
						r = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(cmp.IfNotExists.Value, bs, ctxt);
					}
					else
					{
						if ((cmp.IfNotExists.HasValue || IfNotExistsPropMatcher.Specified) && (!cmp.IfNotExists.HasValue || !IfNotExistsPropMatcher.Specified))
						{
							yield break;
						}
						r = MatchResult.SingleElementSequence(bs);
					}
					foreach (IMatchResult bs3 in r)
					{
						bs = bs3;
						yield return bs;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("BQCreateProcedureStart _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.StartOptions` :");
			StartOptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.IfNotExists` :");
			IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	
	/// <summary>
	/// Single-property matcher: the node matches exactly when its RoutineBody compound matches, and
	/// the multi-match states are the sub-matcher's states passed through unchanged.
	/// </summary>
	public class BQRoutineBodyMatcher : BaseTypeMatcher
	{
		private IMatcher RoutineBodyPropMatcher;

		public BQRoutineBodyMatcher(IMatcher RoutineBodyPropMatcher)
		{
			this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is BQRoutineBody)
			{
				IMatchResult success;
				BQRoutineBody cmp = (BQRoutineBody)(object)compound;
				success = new MatchResult(success: true);
				IMatchResult result = RoutineBodyPropMatcher.MatchCompound(cmp.RoutineBody);
				if (!result.Success)
				{
					return result;
				}
				return success.Combine(result);
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is BQRoutineBody)
			{
				BQRoutineBody cmp = (BQRoutineBody)(object)compound;
				foreach (IMatchResult bs2 in RoutineBodyPropMatcher.MultiMatchCompound(cmp.RoutineBody, bs, ctxt))
				{
					bs = bs2;
					yield return bs;
				}
			}
		}

		/// <summary>
		/// Emits e.g. "(BQRoutineBody _: ((@`_.RoutineBody` :X)))"; with only one property there is
		/// no '&amp;' separator.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("BQRoutineBody _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.RoutineBody` :");
			RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	
	/// <summary>
	/// Same shape as BQRoutineBodyMatcher, but StructValue is matched as an atom (MatchAtom /
	/// MultiMatchAtom) rather than a compound.
	/// </summary>
	public class BQAsStructValueMatcher : BaseTypeMatcher
	{
		private IMatcher StructValuePropMatcher;

		public BQAsStructValueMatcher(IMatcher StructValuePropMatcher)
		{
			this.StructValuePropMatcher = StructValuePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is BQAsStructValue)
			{
				IMatchResult success;
				BQAsStructValue cmp = (BQAsStructValue)(object)compound;
				success = new MatchResult(success: true);
				IMatchResult result = StructValuePropMatcher.MatchAtom(cmp.StructValue);
				if (!result.Success)
				{
					return result;
				}
				return success.Combine(result);
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is BQAsStructValue)
			{
				BQAsStructValue cmp = (BQAsStructValue)(object)compound;
				foreach (IMatchResult bs2 in StructValuePropMatcher.MultiMatchAtom(cmp.StructValue, bs, ctxt))
				{
					bs = bs2;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("BQAsStructValue _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.StructValue` :");
			StructValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	
	/// <summary>
	/// Single-property matcher over OptionsList, matched as a compound and passed through unchanged
	/// in multi-match.
	/// </summary>
	public class BQWithDifferentialPrivacyClauseMatcher : BaseTypeMatcher
	{
		private IMatcher OptionsListPropMatcher;

		public BQWithDifferentialPrivacyClauseMatcher(IMatcher OptionsListPropMatcher)
		{
			this.OptionsListPropMatcher = OptionsListPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is BQWithDifferentialPrivacyClause)
			{
				IMatchResult success;
				BQWithDifferentialPrivacyClause cmp = (BQWithDifferentialPrivacyClause)(object)compound;
				success = new MatchResult(success: true);
				IMatchResult result = OptionsListPropMatcher.MatchCompound(cmp.OptionsList);
				if (!result.Success)
				{
					return result;
				}
				return success.Combine(result);
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is BQWithDifferentialPrivacyClause)
			{
				BQWithDifferentialPrivacyClause cmp = (BQWithDifferentialPrivacyClause)(object)compound;
				foreach (IMatchResult bs2 in OptionsListPropMatcher.MultiMatchCompound(cmp.OptionsList, bs, ctxt))
				{
					bs = bs2;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("BQWithDifferentialPrivacyClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.OptionsList` :");
			OptionsListPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	
	/// <summary>
	/// The optional IfExists is tested first, before ViewName and AlterViewOption, so its presence
	/// check runs before any other sub-matcher is called.
	/// </summary>
	public class BQAlterMaterializedViewStatementMatcher : BaseTypeMatcher
	{
		private OptionMatcher IfExistsPropMatcher;

		private IMatcher ViewNamePropMatcher;

		private IMatcher AlterViewOptionPropMatcher;

		public BQAlterMaterializedViewStatementMatcher(OptionMatcher IfExistsPropMatcher, IMatcher ViewNamePropMatcher, IMatcher AlterViewOptionPropMatcher)
		{
			this.IfExistsPropMatcher = IfExistsPropMatcher;
			this.ViewNamePropMatcher = ViewNamePropMatcher;
			this.AlterViewOptionPropMatcher = AlterViewOptionPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is BQAlterMaterializedViewStatement)
			{
				IMatchResult success;
				BQAlterMaterializedViewStatement cmp = (BQAlterMaterializedViewStatement)(object)compound;
				success = new MatchResult(success: true);
				IMatchResult result;
				if (cmp.IfExists.HasValue && IfExistsPropMatcher.Specified)
				{
					result = IfExistsPropMatcher.Matcher.MatchCompound(cmp.IfExists.Value);
				}
				else
				{
					// The both-present case was already handled, so a plain '||' is enough to
					// detect a one-sided IfExists; the result is the same failure as in the
					// predicate matchers.
					if (cmp.IfExists.HasValue || IfExistsPropMatcher.Specified)
					{
						return MatchResult.Fail;
					}
					result = new MatchResult(success: true);
				}
				if (!result.Success)
				{
					return result;
				}
				success = success.Combine(result);
				result = ViewNamePropMatcher.MatchCompound(cmp.ViewName);
				if (!result.Success)
				{
					return result;
				}
				success = success.Combine(result);
				result = AlterViewOptionPropMatcher.MatchCompound(cmp.AlterViewOption);
				if (!result.Success)
				{
					return result;
				}
				return success.Combine(result);
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is BQAlterMaterializedViewStatement)
			{
				BQAlterMaterializedViewStatement cmp = (BQAlterMaterializedViewStatement)(object)compound;
				IEnumerable<IMatchResult> r;
				if (cmp.IfExists.HasValue && IfExistsPropMatcher.Specified)
				{
					r = IfExistsPropMatcher.Matcher.MultiMatchCompound(cmp.IfExists.Value, bs, ctxt);
				}
				else
				{
					// Because IfExists comes first, a one-sided mismatch ends the enumeration
					// before the ViewName or AlterViewOption matchers run.
					if (cmp.IfExists.HasValue || IfExistsPropMatcher.Specified)
					{
						yield break;
					}
					r = MatchResult.SingleElementSequence(bs);
				}
				// When both are absent, r holds only the incoming state, so ViewName matching
				// starts from currBs unchanged.
				foreach (IMatchResult bs2 in r)
				{
					bs = bs2;
					foreach (IMatchResult bs3 in ViewNamePropMatcher.MultiMatchCompound(cmp.ViewName, bs, ctxt))
					{
						bs = bs3;
						foreach (IMatchResult bs4 in AlterViewOptionPropMatcher.MultiMatchCompound(cmp.AlterViewOption, bs, ctxt))
						{
							bs = bs4;
							yield return bs;
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes IfExists, ViewName and AlterViewOption sections in that order, joined by '&amp;',
		/// mirroring the order in which they are matched.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("BQAlterMaterializedViewStatement _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.IfExists` :");
			IfExistsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ViewName` :");
			ViewNamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.AlterViewOption` :");
			AlterViewOptionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	
	/// <summary>
	/// Single-property matcher over Options, matched as a compound; a non-BQAlterViewSetOption
	/// compound fails or yields nothing.
	/// </summary>
	public class BQAlterViewSetOptionMatcher : BaseTypeMatcher
	{
		private IMatcher OptionsPropMatcher;

		public BQAlterViewSetOptionMatcher(IMatcher OptionsPropMatcher)
		{
			this.OptionsPropMatcher = OptionsPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is BQAlterViewSetOption)
			{
				IMatchResult success;
				BQAlterViewSetOption cmp = (BQAlterViewSetOption)(object)compound;
				success = new MatchResult(success: true);
				IMatchResult result = OptionsPropMatcher.MatchCompound(cmp.Options);
				if (!result.Success)
				{
					return result;
				}
				return success.Combine(result);
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs = currBs;
			if (compound is BQAlterViewSetOption)
			{
				BQAlterViewSetOption cmp = (BQAlterViewSetOption)(object)compound;
				foreach (IMatchResult bs2 in OptionsPropMatcher.MultiMatchCompound(cmp.Options, bs, ctxt))
				{
					bs = bs2;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("BQAlterViewSetOption _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Options` :");
			OptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	
	public partial class BQNameOptionMatcher : BaseTypeMatcher
	{
		private IMatcher NamePropMatcher;

		private IMatcher ViewOptionsPropMatcher;

		public BQNameOptionMatcher(IMatcher NamePropMatcher, IMatcher ViewOptionsPropMatcher)
		{
			this.NamePropMatcher = NamePropMatcher;
			this.ViewOptionsPropMatcher = ViewOptionsPropMatcher;
		}

		/// <summary>
		/// Matches Name, then ViewOptions, both as compounds. It returns the first failing
		/// sub-result, or the seed combined with both results.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is BQNameOption)
			{
				IMatchResult success;
				BQNameOption cmp = (BQNameOption)(object)compound;
				success = new MatchResult(success: true);
				IMatchResult result = NamePropMatcher.MatchCompound(cmp.Name);
				if (!result.Success)
				{
					return result;
				}
				success = success.Combine(result);
				result = ViewOptionsPropMatcher.MatchCompound(cmp.ViewOptions);
				if (!result.Success)
				{
					return result;
				}
				return success.Combine(result);
			}
			return MatchResult.Fail;
		}
	} // class BQNameOptionMatcher
} // class MatcherProcessor
