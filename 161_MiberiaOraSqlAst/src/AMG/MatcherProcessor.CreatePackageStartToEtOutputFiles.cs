/*
 * Defines matchers that test whether an AST node has a given type and whether its properties match
 * a set of sub-matchers. Each matcher checks the node's runtime type first and then works through
 * its properties in a fixed order. Match returns one combined result and stops at the first
 * failing property. MultiMatchCompound lazily yields every way the properties can match, passing
 * the current binding result down through nested loops. GenerateMatchinePattern writes a textual
 * pattern whose property clauses follow the same order. Optional properties succeed only when the
 * node and the OptionMatcher agree on presence. Choice properties must match on Kind.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public partial class OraCreatePackageBodyStartMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Checks properties in the order OrReplace, EditionableKeyword, IfNotExists, Name,
		/// SharingClause. On the first failure it returns that sub-matcher's own failing result
		/// rather than a fresh Fail. If nothing fails, it returns a plain success with each
		/// property's success combined into it in turn.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			// A compound of any other type fails at once, and no sub-matcher is called.
			if (compound is OraCreatePackageBodyStart)
			{
				IMatchResult propMatchResult;
				var other = (OraCreatePackageBodyStart)compound;
				// This plain success is the seed that each property result is combined into.
				result = new MatchResult(true);
				// Presence must agree: node has OrReplace and matcher is Specified → delegate;
				// both absent → success; node has it but matcher unspecified, or the reverse →
				// Fail.
				if (other.OrReplace.HasValue && OrReplacePropMatcher.Specified)
					propMatchResult = OrReplacePropMatcher.Matcher.MatchCompound(other.OrReplace.Value);
				else if (!other.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
					propMatchResult = new MatchResult(true);
				else
					propMatchResult = MatchResult.Fail;
				// Returning here means later properties are never examined, so sub-matchers
				// further down see no call for this node.
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				// EditionableKeyword holds an atom, so MatchAtom is used here where the other
				// optional properties use MatchCompound.
				if (other.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
					propMatchResult = EditionableKeywordPropMatcher.Matcher.MatchAtom(other.EditionableKeyword.Value);
				else if (!other.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
					propMatchResult = new MatchResult(true);
				else
					propMatchResult = MatchResult.Fail;
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				if (other.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
					propMatchResult = IfNotExistsPropMatcher.Matcher.MatchCompound(other.IfNotExists.Value);
				else if (!other.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
					propMatchResult = new MatchResult(true);
				else
					propMatchResult = MatchResult.Fail;
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				// Name is not wrapped in an option, so it is always matched, with the node's Name
				// passed straight in.
				propMatchResult = NamePropMatcher.MatchCompound(other.Name);
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				if (other.SharingClause.HasValue && SharingClausePropMatcher.Specified)
					propMatchResult = SharingClausePropMatcher.Matcher.MatchCompound(other.SharingClause.Value);
				else if (!other.SharingClause.HasValue && !SharingClausePropMatcher.Specified)
					propMatchResult = new MatchResult(true);
				else
					propMatchResult = MatchResult.Fail;
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
			}
			else
				result = MatchResult.Fail;
			return result;
		}

		/// <summary>
		/// Lazy iterator: nothing runs until the caller enumerates. Each yielded result extends
		/// currBs through all five properties in the same order as Match. The count of results is
		/// the product of the alternatives at each level. For example, two OrReplace results and
		/// three Name results, with one result each elsewhere, yield six results.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs_ = currBs;
			if (compound is OraCreatePackageBodyStart)
			{
				var comp = (OraCreatePackageBodyStart)compound;
				IEnumerable<IMatchResult> propMatchResult0;
				// The same presence rule as Match applies. A mismatch yields an empty sequence
				// instead of a failing result.
				if (comp.OrReplace.HasValue && OrReplacePropMatcher.Specified)
					propMatchResult0 = OrReplacePropMatcher.Matcher.MultiMatchCompound(comp.OrReplace.Value, bs_, ctxt);
				else if (!comp.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
					propMatchResult0 = MatchResult.SingleElementSequence(bs_);
				else
					yield break;
				foreach (var bs__ in propMatchResult0)
				{
					IEnumerable<IMatchResult> propMatchResult1;
					// bs_ must be reset from the loop variable at each level, because inner loops
					// overwrite it while handling the previous alternative.
					bs_ = bs__;
					if (comp.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
						propMatchResult1 = EditionableKeywordPropMatcher.Matcher.MultiMatchAtom(comp.EditionableKeyword.Value, bs_, ctxt);
					else if (!comp.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
						propMatchResult1 = MatchResult.SingleElementSequence(bs_);
					else
						break;
					foreach (var bs__1 in propMatchResult1)
					{
						IEnumerable<IMatchResult> propMatchResult2;
						bs_ = bs__1;
						if (comp.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
							propMatchResult2 = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(comp.IfNotExists.Value, bs_, ctxt);
						else if (!comp.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
							propMatchResult2 = MatchResult.SingleElementSequence(bs_);
						else
							yield break;
						foreach (var bs__2 in propMatchResult2)
						{
							IEnumerable<IMatchResult> propMatchResult3;
							bs_ = bs__2;
							// A fresh Name enumeration starts for each IfNotExists alternative,
							// seeded with that alternative's bindings.
							foreach (var bs__3 in NamePropMatcher.MultiMatchCompound(comp.Name, bs_, ctxt))
							{
								bs_ = bs__3;
								// SharingClause is evaluated again inside each Name alternative,
								// so its sub-matcher sees the bindings produced by that Name
								// match.
								if (comp.SharingClause.HasValue && SharingClausePropMatcher.Specified)
									propMatchResult3 = SharingClausePropMatcher.Matcher.MultiMatchCompound(comp.SharingClause.Value, bs_, ctxt);
								else if (!comp.SharingClause.HasValue && !SharingClausePropMatcher.Specified)
									propMatchResult3 = MatchResult.SingleElementSequence(bs_);
								else
									yield break;
								foreach (var bs__4 in propMatchResult3)
								{
									bs_ = bs__4;
									// Each fully matched alternative is yielded at once. A
									// consumer that stops early leaves the remaining combinations
									// unexplored.
									yield return bs_;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes "(OraCreatePackageBodyStart _: (" followed by the property clauses and two
		/// closing parentheses. Each clause has the form "(@`_.Prop` :&lt;sub-pattern&gt;)", and
		/// clauses are joined by "&amp;" in the order that Match checks them.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraCreatePackageBodyStart _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.OrReplace` :");
			// The OptionMatcher wrapper writes its own pattern here, rather than its inner
			// Matcher. Its output therefore decides how an unspecified option is shown.
			OrReplacePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.EditionableKeyword` :");
			EditionableKeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.IfNotExists` :");
			IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.SharingClause` :");
			SharingClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// These two closers pair with the "(" before the type name and the "(" after the
			// colon; removing either unbalances the pattern.
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches OraCreatePackageStart nodes with the same property order and presence rules as the
	/// body-start matcher above. Here, however, the five sub-matchers are supplied through the
	/// constructor.
	/// </summary>
	public class OraCreatePackageStartMatcher : BaseTypeMatcher
	{

		/// <summary>
		/// Each OptionMatcher provides Specified, which is compared with the node property's
		/// HasValue, and Matcher, which is used only when both sides are present.
		/// </summary>
		private OptionMatcher OrReplacePropMatcher;
		private OptionMatcher EditionableKeywordPropMatcher;
		private OptionMatcher IfNotExistsPropMatcher;
		/// <summary>
		/// Plain IMatcher, because Name is required on the node and is always matched directly.
		/// </summary>
		private IMatcher NamePropMatcher;
		private OptionMatcher SharingClausePropMatcher;

		/// <summary>
		/// Stores the arguments as given, with no checks. A null argument only shows up when a
		/// matching method dereferences that field.
		/// </summary>
		public OraCreatePackageStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher EditionableKeywordPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher SharingClausePropMatcher)
		{
			this.OrReplacePropMatcher = OrReplacePropMatcher;
			this.EditionableKeywordPropMatcher = EditionableKeywordPropMatcher;
			this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
			this.NamePropMatcher = NamePropMatcher;
			this.SharingClausePropMatcher = SharingClausePropMatcher;
		}

		/// <summary>
		/// Works the same way as the body-start Match. It fails on the first property that
		/// disagrees and otherwise returns the combined successes.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is OraCreatePackageStart)
			{
				IMatchResult propMatchResult;
				var other = (OraCreatePackageStart)compound;
				result = new MatchResult(true);
				if (other.OrReplace.HasValue && OrReplacePropMatcher.Specified)
					propMatchResult = OrReplacePropMatcher.Matcher.MatchCompound(other.OrReplace.Value);
				else if (!other.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
					propMatchResult = new MatchResult(true);
				else
					propMatchResult = MatchResult.Fail;
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				if (other.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
					propMatchResult = EditionableKeywordPropMatcher.Matcher.MatchAtom(other.EditionableKeyword.Value);
				else if (!other.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
					propMatchResult = new MatchResult(true);
				else
					propMatchResult = MatchResult.Fail;
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				if (other.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
					propMatchResult = IfNotExistsPropMatcher.Matcher.MatchCompound(other.IfNotExists.Value);
				else if (!other.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
					propMatchResult = new MatchResult(true);
				else
					propMatchResult = MatchResult.Fail;
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				propMatchResult = NamePropMatcher.MatchCompound(other.Name);
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				if (other.SharingClause.HasValue && SharingClausePropMatcher.Specified)
					propMatchResult = SharingClausePropMatcher.Matcher.MatchCompound(other.SharingClause.Value);
				else if (!other.SharingClause.HasValue && !SharingClausePropMatcher.Specified)
					propMatchResult = new MatchResult(true);
				else
					propMatchResult = MatchResult.Fail;
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
			}
			else
				result = MatchResult.Fail;
			return result;
		}

		/// <summary>
		/// Works the same way as the body-start MultiMatchCompound. Bindings flow OrReplace →
		/// EditionableKeyword → IfNotExists → Name → SharingClause, and each full combination is
		/// yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs_ = currBs;
			if (compound is OraCreatePackageStart)
			{
				var comp = (OraCreatePackageStart)compound;
				IEnumerable<IMatchResult> propMatchResult0;
				if (comp.OrReplace.HasValue && OrReplacePropMatcher.Specified)
					propMatchResult0 = OrReplacePropMatcher.Matcher.MultiMatchCompound(comp.OrReplace.Value, bs_, ctxt);
				else if (!comp.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
					propMatchResult0 = MatchResult.SingleElementSequence(bs_);
				else
					yield break;
				foreach (var bs__ in propMatchResult0)
				{
					IEnumerable<IMatchResult> propMatchResult1;
					bs_ = bs__;
					if (comp.EditionableKeyword.HasValue && EditionableKeywordPropMatcher.Specified)
						propMatchResult1 = EditionableKeywordPropMatcher.Matcher.MultiMatchAtom(comp.EditionableKeyword.Value, bs_, ctxt);
					else if (!comp.EditionableKeyword.HasValue && !EditionableKeywordPropMatcher.Specified)
						propMatchResult1 = MatchResult.SingleElementSequence(bs_);
					else
						break;
					foreach (var bs__1 in propMatchResult1)
					{
						IEnumerable<IMatchResult> propMatchResult2;
						bs_ = bs__1;
						if (comp.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
							propMatchResult2 = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(comp.IfNotExists.Value, bs_, ctxt);
						else if (!comp.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
							propMatchResult2 = MatchResult.SingleElementSequence(bs_);
						else
							yield break;
						foreach (var bs__2 in propMatchResult2)
						{
							IEnumerable<IMatchResult> propMatchResult3;
							bs_ = bs__2;
							foreach (var bs__3 in NamePropMatcher.MultiMatchCompound(comp.Name, bs_, ctxt))
							{
								bs_ = bs__3;
								if (comp.SharingClause.HasValue && SharingClausePropMatcher.Specified)
									propMatchResult3 = SharingClausePropMatcher.Matcher.MultiMatchCompound(comp.SharingClause.Value, bs_, ctxt);
								else if (!comp.SharingClause.HasValue && !SharingClausePropMatcher.Specified)
									propMatchResult3 = MatchResult.SingleElementSequence(bs_);
								else
									yield break;
								foreach (var bs__4 in propMatchResult3)
								{
									bs_ = bs__4;
									yield return bs_;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Produces the same shape as the body-start pattern, headed by the type name
		/// OraCreatePackageStart.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraCreatePackageStart _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.OrReplace` :");
			OrReplacePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.EditionableKeyword` :");
			EditionableKeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.IfNotExists` :");
			IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.SharingClause` :");
			SharingClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches OraCharactersetLanguageTerritory nodes by an atom Keyword followed by a two-way
	/// choice Value.
	/// </summary>
	public class OraCharactersetLanguageTerritoryMatcher : BaseTypeMatcher
	{

		private IMatcher KeywordPropMatcher;
		/// <summary>
		/// The ChoiceMatcher's Kind picks which alternative of the node's Value it accepts, and its
		/// Matcher matches that alternative.
		/// </summary>
		private ChoiceMatcher ValuePropMatcher;

		public OraCharactersetLanguageTerritoryMatcher(IMatcher KeywordPropMatcher, ChoiceMatcher ValuePropMatcher)
		{
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.ValuePropMatcher = ValuePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is OraCharactersetLanguageTerritory)
			{
				IMatchResult propMatchResult;
				var other = (OraCharactersetLanguageTerritory)compound;
				result = new MatchResult(true);
				propMatchResult = KeywordPropMatcher.MatchAtom(other.Keyword);
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				// Kinds must be equal before anything is delegated. For example, a node Value with
				// Kind 2 against a matcher with Kind 1 fails without calling the matcher. A Kind
				// other than 1 or 2 fails even when the two Kinds are equal.
				if (other.Value.Kind == ValuePropMatcher.Kind)
				{
					if (other.Value.Kind == 1)
						propMatchResult = ValuePropMatcher.Matcher.MatchCompound(other.Value.Value1);
					else if (other.Value.Kind == 2)
						propMatchResult = ValuePropMatcher.Matcher.MatchCompound(other.Value.Value2);
					else
						propMatchResult = MatchResult.Fail;
				}
				else
					propMatchResult = MatchResult.Fail;
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
			}
			else
				result = MatchResult.Fail;
			return result;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs_ = currBs;
			if (compound is OraCharactersetLanguageTerritory)
			{
				var comp = (OraCharactersetLanguageTerritory)compound;
				// At this first level currBs is passed directly, since bs_ still equals it.
				foreach (var bs__1 in KeywordPropMatcher.MultiMatchAtom(comp.Keyword, currBs, ctxt))
				{
					IEnumerable<IMatchResult> propMatchResult0;
					bs_ = bs__1;
					// The Kind test does not depend on the Keyword bindings, so it gives the same
					// answer on every Keyword alternative.
					if (comp.Value.Kind == ValuePropMatcher.Kind)
					{
						if (comp.Value.Kind == 1)
							propMatchResult0 = ValuePropMatcher.Matcher.MultiMatchCompound(comp.Value.Value1, bs_, ctxt);
						else if (comp.Value.Kind == 2)
							propMatchResult0 = ValuePropMatcher.Matcher.MultiMatchCompound(comp.Value.Value2, bs_, ctxt);
						else
							break;
					}
					else
						break;
					foreach (var bs__2 in propMatchResult0)
					{
						bs_ = bs__2;
						yield return bs_;
					}
				}
			}
		}

		/// <summary>
		/// Writes "(OraCharactersetLanguageTerritory _: ((@`_.Keyword` :…)&amp;(@`_.Value` :…)))",
		/// with the ChoiceMatcher rendering the Value clause.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraCharactersetLanguageTerritory _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Keyword` :");
			KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Value` :");
			ValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches OraDnfsSkipDateCache nodes by two required atom properties, Keyword then Value.
	/// </summary>
	public class OraDnfsSkipDateCacheMatcher : BaseTypeMatcher
	{

		private IMatcher KeywordPropMatcher;
		private IMatcher ValuePropMatcher;

		public OraDnfsSkipDateCacheMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher)
		{
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.ValuePropMatcher = ValuePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is OraDnfsSkipDateCache)
			{
				IMatchResult propMatchResult;
				var other = (OraDnfsSkipDateCache)compound;
				result = new MatchResult(true);
				// Keyword is checked first. If it fails, that result is returned and Value is
				// never examined.
				propMatchResult = KeywordPropMatcher.MatchAtom(other.Keyword);
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				propMatchResult = ValuePropMatcher.MatchAtom(other.Value);
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
			}
			else
				result = MatchResult.Fail;
			return result;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs_ = currBs;
			if (compound is OraDnfsSkipDateCache)
			{
				var comp = (OraDnfsSkipDateCache)compound;
				// Each Keyword alternative is paired with each Value alternative. For example, two
				// Keyword results and two Value results yield four results.
				foreach (var bs__1 in KeywordPropMatcher.MultiMatchAtom(comp.Keyword, currBs, ctxt))
				{
					bs_ = bs__1;
					foreach (var bs__2 in ValuePropMatcher.MultiMatchAtom(comp.Value, bs_, ctxt))
					{
						bs_ = bs__2;
						yield return bs_;
					}
				}
			}
		}

		/// <summary>
		/// Builds two clauses joined by "&amp;", in the same order that Match checks them.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDnfsSkipDateCache _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Keyword` :");
			KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Value` :");
			ValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Matches OraDnfsSkipDateCacheReadsize nodes by Keyword, then an optional Equal atom, then
	/// Value.
	/// </summary>
	public class OraDnfsSkipDateCacheReadsizeMatcher : BaseTypeMatcher
	{

		private IMatcher KeywordPropMatcher;
		private OptionMatcher EqualPropMatcher;
		private IMatcher ValuePropMatcher;

		public OraDnfsSkipDateCacheReadsizeMatcher(IMatcher KeywordPropMatcher, OptionMatcher EqualPropMatcher, IMatcher ValuePropMatcher)
		{
			this.KeywordPropMatcher = KeywordPropMatcher;
			this.EqualPropMatcher = EqualPropMatcher;
			this.ValuePropMatcher = ValuePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is OraDnfsSkipDateCacheReadsize)
			{
				IMatchResult propMatchResult;
				var other = (OraDnfsSkipDateCacheReadsize)compound;
				result = new MatchResult(true);
				propMatchResult = KeywordPropMatcher.MatchAtom(other.Keyword);
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				// Equal follows the presence rule. For example, a node without Equal against an
				// unspecified EqualPropMatcher passes straight through to Value.
				if (other.Equal.HasValue && EqualPropMatcher.Specified)
					propMatchResult = EqualPropMatcher.Matcher.MatchAtom(other.Equal.Value);
				else if (!other.Equal.HasValue && !EqualPropMatcher.Specified)
					propMatchResult = new MatchResult(true);
				else
					propMatchResult = MatchResult.Fail;
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
				propMatchResult = ValuePropMatcher.MatchAtom(other.Value);
				if (!propMatchResult.Success)
					return propMatchResult;
				result = result.Combine(propMatchResult);
			}
			else
				result = MatchResult.Fail;
			return result;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult bs_ = currBs;
			if (compound is OraDnfsSkipDateCacheReadsize)
			{
				var comp = (OraDnfsSkipDateCacheReadsize)compound;
				foreach (var bs__1 in KeywordPropMatcher.MultiMatchAtom(comp.Keyword, bs_, ctxt))
				{
					IEnumerable<IMatchResult> propMatchResult0;
					bs_ = bs__1;
					if (comp.Equal.HasValue && EqualPropMatcher.Specified)
						propMatchResult0 = EqualPropMatcher.Matcher.MultiMatchAtom(comp.Equal.Value, bs_, ctxt);
					else if (!comp.Equal.HasValue && !EqualPropMatcher.Specified)
						propMatchResult0 = MatchResult.SingleElementSequence(bs_);
					else
						break;
					foreach (var bs__2 in propMatchResult0)
					{
						bs_ = bs__2;
						// Value is matched again for each Equal alternative, starting from that
						// alternative's bindings.
						foreach (var bs__3 in ValuePropMatcher.MultiMatchAtom(comp.Value, bs_, ctxt))
						{
							bs_ = bs__3;
							yield return bs_;
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds three clauses in the order Keyword, Equal, Value. The Equal clause is written by
		/// the OptionMatcher itself.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("OraDnfsSkipDateCacheReadsize _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Keyword` :");
			KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Equal` :");
			EqualPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Value` :");
			ValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	public partial class OraEtOutputFilesMatcher : BaseTypeMatcher
	{

		/// <summary>
		/// Chooses which alternative of the node's file option is accepted, by Kind, and holds the
		/// matcher used for it.
		/// </summary>
		private ChoiceMatcher FileOptionPropMatcher;

		/// <summary>
		/// Stores the choice matcher without checks.
		/// </summary>
		public OraEtOutputFilesMatcher(ChoiceMatcher FileOptionPropMatcher)
		{
			this.FileOptionPropMatcher = FileOptionPropMatcher;
		}
	}
}
