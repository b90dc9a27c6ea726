/*
 * Structural matchers for several SQL AST node kinds. Each one checks a node's runtime type and
 * then hands each property to a child matcher supplied through its constructor. Match gives a
 * single result: it checks the properties in a fixed order, stops at the first failure, and
 * otherwise folds every property result together with Combine. MultiMatchCompound yields every
 * result the child matchers produce, passing the binding state from one property's matcher to the
 * next through nested loops. Optional properties use an OptionMatcher, which succeeds only when
 * the node's value being present agrees with the option being Specified. GenerateMatchinePattern
 * writes the same property list as pattern text, joining the property clauses with an ampersand.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.AnsiSql.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		 public partial class SqlDistinctExpressionMatcher : BaseTypeMatcher
		 {

		 /// <summary>
		 /// Writes the pattern for a distinct-expression node: the type name bound to _, then one
		 /// parenthesized clause per property in the order Left, Not, Right, joined by &amp;. Each
		 /// clause writes the property path in backticks after @ and lets that property's matcher
		 /// append its own pattern after the colon, so nested matchers produce nested text.
		 /// </summary>
		 public override void GenerateMatchinePattern(StringBuilder builder) 
		 {
			builder.Append("(");
			builder.Append("SqlDistinctExpression _");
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
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		 }
		 }
		 /// <summary>
		 /// Matches an escape-specifier node by passing its single property,
		 /// CharacterValueExpression, to the matcher given at construction.
		 /// </summary>
		 public class SqlEscapeSpecifierMatcher : BaseTypeMatcher
		 {
			 /// <summary>
			 /// Child matcher for CharacterValueExpression; it is dereferenced on every call that
			 /// sees a node of the right type.
			 /// </summary>
			 IMatcher CharacterValueExpressionPropMatcher;
		 public SqlEscapeSpecifierMatcher(IMatcher CharacterValueExpressionPropMatcher) 
		 {
			 this.CharacterValueExpressionPropMatcher = CharacterValueExpressionPropMatcher;
		 }

		 public override IMatchResult Match(ICompound compound)
		 {
			IMatchResult match;
			// A node of any other type fails without the child matcher being called.
			if (compound is SqlEscapeSpecifier) {
				IMatchResult res;
				var _ = ((SqlEscapeSpecifier)compound);
				// Starts from a successful result so that each property result can be combined
				// into it.
				match = new MatchResult(true);
				res = CharacterValueExpressionPropMatcher.MatchCompound(_.CharacterValueExpression);
				// A failing property result is returned as it is, not replaced by
				// MatchResult.Fail.
				if (!res.Success) { return res; } match = match.Combine(res);
			} else {
				match = MatchResult.Fail;
			}
			return match;
		}

		/// <summary>
		/// Yields nothing for a node of another type; otherwise yields each result of the child
		/// matcher, starting from the incoming binding state currBs.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult by = currBs;
		if (compound is SqlEscapeSpecifier) {
			var _ = ((SqlEscapeSpecifier)compound);
			foreach (IMatchResult x in CharacterValueExpressionPropMatcher.MultiMatchCompound(_.CharacterValueExpression, by, ctxt)) {
				by = x;
				yield return by;
			}
		}
		}
		/// <summary>
		/// If the child matcher writes X, the output is (SqlEscapeSpecifier _:
		/// ((@`_.CharacterValueExpression` :X))).
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) 
		 {
			builder.Append("(");
			builder.Append("SqlEscapeSpecifier _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.CharacterValueExpression` :");
			CharacterValueExpressionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		 }
		 }
		 /// <summary>
		 /// Exists-predicate matcher with the same single-property shape as the escape-specifier
		 /// matcher, using TableSubQuery as its property.
		 /// </summary>
		 public class SqlExistsPredicateMatcher : BaseTypeMatcher
		 {
			 IMatcher TableSubQueryPropMatcher;
		 public SqlExistsPredicateMatcher(IMatcher TableSubQueryPropMatcher) 
		 {
			 this.TableSubQueryPropMatcher = TableSubQueryPropMatcher;
		 }

		 public override IMatchResult Match(ICompound compound)
		 {
			IMatchResult match;
			if (compound is SqlExistsPredicate) {
				IMatchResult res;
				var _ = ((SqlExistsPredicate)compound);
				match = new MatchResult(true);
				res = TableSubQueryPropMatcher.MatchCompound(_.TableSubQuery);
				// The combined result holds only the TableSubQuery outcome on top of the initial
				// success.
				if (!res.Success) { return res; } match = match.Combine(res);
			} else {
				match = MatchResult.Fail;
			}
			return match;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult by = currBs;
		if (compound is SqlExistsPredicate) {
			var _ = ((SqlExistsPredicate)compound);
			foreach (IMatchResult x in TableSubQueryPropMatcher.MultiMatchCompound(_.TableSubQuery, by, ctxt)) {
				by = x;
				yield return by;
			}
		}
		}
		/// <summary>
		/// With a sub-query pattern S this writes (SqlExistsPredicate _: ((@`_.TableSubQuery`
		/// :S))).
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) 
		 {
			builder.Append("(");
			builder.Append("SqlExistsPredicate _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TableSubQuery` :");
			TableSubQueryPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		 }
		 }
		 /// <summary>
		 /// Matcher for SqlILikeExpression with five properties: Left and Right are required, while
		 /// Not, Alias and EscapeSpecifier are optional and wrapped in OptionMatcher.
		 /// </summary>
		 public class SqlILikeExpressionMatcher : BaseTypeMatcher
		 {
			 IMatcher LeftPropMatcher;
			 /// <summary>
			 /// An option matcher carries Specified and an inner Matcher. The inner Matcher is used
			 /// only when Specified is true and the node also has a value.
			 /// </summary>
			 OptionMatcher NotPropMatcher;
			 OptionMatcher AliasPropMatcher;
			 IMatcher RightPropMatcher;
			 OptionMatcher EscapeSpecifierPropMatcher;
		 public SqlILikeExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher, OptionMatcher EscapeSpecifierPropMatcher) 
		 {
			 this.LeftPropMatcher = LeftPropMatcher;
			 this.NotPropMatcher = NotPropMatcher;
			 this.AliasPropMatcher = AliasPropMatcher;
			 this.RightPropMatcher = RightPropMatcher;
			 this.EscapeSpecifierPropMatcher = EscapeSpecifierPropMatcher;
		 }

		 public override IMatchResult Match(ICompound compound)
		 {
			IMatchResult match;
			if (compound is SqlILikeExpression) {
				IMatchResult res;
				var _ = ((SqlILikeExpression)compound);
				match = new MatchResult(true);
				res = LeftPropMatcher.MatchCompound(_.Left);
				if (!res.Success) { return res; } match = match.Combine(res);
				// Three-way rule for an optional property. If both sides are present, the inner
				// matcher runs on the value. If both are absent, the step succeeds. If a value is
				// on only one side, it fails. For example, a node with Not set, checked against an
				// option that is not Specified, fails here and Right is never examined.
				if (_.Not.HasValue && NotPropMatcher.Specified) { res = NotPropMatcher.Matcher.MatchCompound(_.Not.Value); } else if (!_.Not.HasValue && !NotPropMatcher.Specified) { res = new MatchResult(true); } else { res = MatchResult.Fail; }
				if (!res.Success) { return res; } match = match.Combine(res);
				// Alias is matched with MatchAtom. The other properties are matched as compounds.
				if (_.Alias.HasValue && AliasPropMatcher.Specified) { res = AliasPropMatcher.Matcher.MatchAtom(_.Alias.Value); } else if (!_.Alias.HasValue && !AliasPropMatcher.Specified) { res = new MatchResult(true); } else { res = MatchResult.Fail; }
				if (!res.Success) { return res; } match = match.Combine(res);
				// The check order is Left, Not, Alias, Right, EscapeSpecifier. An early failure
				// skips every later matcher, so reordering these steps changes which failure
				// result is returned.
				res = RightPropMatcher.MatchCompound(_.Right);
				if (!res.Success) { return res; } match = match.Combine(res);
				if (_.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified) { res = EscapeSpecifierPropMatcher.Matcher.MatchCompound(_.EscapeSpecifier.Value); } else if (!_.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified) { res = new MatchResult(true); } else { res = MatchResult.Fail; }
				if (!res.Success) { return res; } match = match.Combine(res);
			} else {
				match = MatchResult.Fail;
			}
			return match;
		}

		/// <summary>
		/// Backtracking enumeration. Each loop level takes one result from a property's matcher and
		/// feeds it as the starting state for the next property, so the output is every combination
		/// that survives all properties. If Left gives two results and Right gives three for each,
		/// up to six results are yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult by = currBs;
		if (compound is SqlILikeExpression) {
			var _ = ((SqlILikeExpression)compound);
			foreach (IMatchResult x in LeftPropMatcher.MultiMatchCompound(_.Left, by, ctxt)) {
				by = x;
				IEnumerable<IMatchResult> zs;
				// A presence mismatch on Not leaves the Left loop with break. Nothing follows that
				// loop, so the sequence ends just as with yield break, and it does so before any
				// result has been yielded.
				if (_.Not.HasValue && NotPropMatcher.Specified) { zs = NotPropMatcher.Matcher.MultiMatchCompound(_.Not.Value, by, ctxt); } else if (!_.Not.HasValue && !NotPropMatcher.Specified) { zs = MatchResult.SingleElementSequence(by); } else { break; }
				foreach (IMatchResult y in zs) {
					by = y;
					IEnumerable<IMatchResult> ws;
					// In the both-absent case, the current state is wrapped in a one-element
					// sequence so that the loop below runs once and passes by through unchanged.
					if (_.Alias.HasValue && AliasPropMatcher.Specified) { ws = AliasPropMatcher.Matcher.MultiMatchAtom(_.Alias.Value, by, ctxt); } else if (!_.Alias.HasValue && !AliasPropMatcher.Specified) { ws = MatchResult.SingleElementSequence(by); } else { yield break; }
					foreach (IMatchResult w in ws) {
					by = w;
					foreach (IMatchResult z in RightPropMatcher.MultiMatchCompound(_.Right, by, ctxt)) {
						by = z;
						IEnumerable<IMatchResult> v;
						// A presence mismatch on EscapeSpecifier is reached with the first Right
						// result, before the innermost yield, so the whole sequence comes out
						// empty.
						if (_.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified) { v = EscapeSpecifierPropMatcher.Matcher.MultiMatchCompound(_.EscapeSpecifier.Value, by, ctxt); } else if (!_.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified) { v = MatchResult.SingleElementSequence(by); } else { yield break; }
						foreach (IMatchResult _x in v) {
							by = _x;
							// Only the innermost level yields, so each result has passed through
							// all five property matchers.
							yield return by;
						}
					}
				}}
			}
		}
		}
		/// <summary>
		/// Every property clause is written, including the optional ones. What text stands for an
		/// option that is not Specified is left to the OptionMatcher.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) 
		 {
			builder.Append("(");
			builder.Append("SqlILikeExpression _");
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
		 /// Matcher for SqlInPredicate: a required RowValuePredicand and InPredicateValue around an
		 /// optional Not.
		 /// </summary>
		 public class SqlInPredicateMatcher : BaseTypeMatcher
		 {
			 IMatcher RowValuePredicandPropMatcher;
			 OptionMatcher NotPropMatcher;
			 IMatcher InPredicateValuePropMatcher;
		 public SqlInPredicateMatcher(IMatcher RowValuePredicandPropMatcher, OptionMatcher NotPropMatcher, IMatcher InPredicateValuePropMatcher) 
		 {
			 this.RowValuePredicandPropMatcher = RowValuePredicandPropMatcher;
			 this.NotPropMatcher = NotPropMatcher;
			 this.InPredicateValuePropMatcher = InPredicateValuePropMatcher;
		 }

		 public override IMatchResult Match(ICompound compound)
		 {
			IMatchResult match;
			if (compound is SqlInPredicate) {
				IMatchResult res;
				var _ = ((SqlInPredicate)compound);
				match = new MatchResult(true);
				res = RowValuePredicandPropMatcher.MatchCompound(_.RowValuePredicand);
				if (!res.Success) { return res; } match = match.Combine(res);
				// Same presence rule for Not as in the other matchers; a mismatch fails before
				// InPredicateValue is looked at.
				if (_.Not.HasValue && NotPropMatcher.Specified) { res = NotPropMatcher.Matcher.MatchCompound(_.Not.Value); } else if (!_.Not.HasValue && !NotPropMatcher.Specified) { res = new MatchResult(true); } else { res = MatchResult.Fail; }
				if (!res.Success) { return res; } match = match.Combine(res);
				// InPredicateValue is matched last, and only after both earlier properties have
				// succeeded.
				res = InPredicateValuePropMatcher.MatchCompound(_.InPredicateValue);
				if (!res.Success) { return res; } match = match.Combine(res);
			} else {
				match = MatchResult.Fail;
			}
			return match;
		}

		/// <summary>
		/// Three nested levels, RowValuePredicand, then Not, then InPredicateValue, each starting
		/// from the state the previous level produced.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult by = currBs;
		if (compound is SqlInPredicate) {
			var _ = ((SqlInPredicate)compound);
			foreach (IMatchResult x in RowValuePredicandPropMatcher.MultiMatchCompound(_.RowValuePredicand, by, ctxt)) {
				by = x;
				IEnumerable<IMatchResult> zs;
				// If Not is present on only one side, the enumeration ends here with no results.
				if (_.Not.HasValue && NotPropMatcher.Specified) { zs = NotPropMatcher.Matcher.MultiMatchCompound(_.Not.Value, by, ctxt); } else if (!_.Not.HasValue && !NotPropMatcher.Specified) { zs = MatchResult.SingleElementSequence(by); } else { break; }
				foreach (IMatchResult y in zs) {
					by = y;
					foreach (IMatchResult z in InPredicateValuePropMatcher.MultiMatchCompound(_.InPredicateValue, by, ctxt)) {
						by = z;
						yield return by;
					}
				}
			}
		}
		}
		/// <summary>
		/// The clause order matches the order in which Match checks the properties.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) 
		 {
			builder.Append("(");
			builder.Append("SqlInPredicate _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.RowValuePredicand` :");
			RowValuePredicandPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Not` :");
			NotPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.InPredicateValue` :");
			InPredicateValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		 }
		 }
		 /// <summary>
		 /// Matcher for SqlLikeExpression. It has the same shape as the ILike matcher without
		 /// Alias: Left, Not, Right, EscapeSpecifier.
		 /// </summary>
		 public class SqlLikeExpressionMatcher : BaseTypeMatcher
		 {
			 IMatcher LeftPropMatcher;
			 OptionMatcher NotPropMatcher;
			 IMatcher RightPropMatcher;
			 OptionMatcher EscapeSpecifierPropMatcher;
		 public SqlLikeExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher, OptionMatcher EscapeSpecifierPropMatcher) 
		 {
			 this.LeftPropMatcher = LeftPropMatcher;
			 this.NotPropMatcher = NotPropMatcher;
			 this.RightPropMatcher = RightPropMatcher;
			 this.EscapeSpecifierPropMatcher = EscapeSpecifierPropMatcher;
		 }

		 public override IMatchResult Match(ICompound compound)
		 {
			IMatchResult match;
			if (compound is SqlLikeExpression) {
				IMatchResult res;
				var _ = ((SqlLikeExpression)compound);
				match = new MatchResult(true);
				res = LeftPropMatcher.MatchCompound(_.Left);
				if (!res.Success) { return res; } match = match.Combine(res);
				if (_.Not.HasValue && NotPropMatcher.Specified) { res = NotPropMatcher.Matcher.MatchCompound(_.Not.Value); } else if (!_.Not.HasValue && !NotPropMatcher.Specified) { res = new MatchResult(true); } else { res = MatchResult.Fail; }
				if (!res.Success) { return res; } match = match.Combine(res);
				res = RightPropMatcher.MatchCompound(_.Right);
				if (!res.Success) { return res; } match = match.Combine(res);
				// EscapeSpecifier is the last property checked, so its failure is the result
				// returned only when every earlier property has matched.
				if (_.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified) { res = EscapeSpecifierPropMatcher.Matcher.MatchCompound(_.EscapeSpecifier.Value); } else if (!_.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified) { res = new MatchResult(true); } else { res = MatchResult.Fail; }
				if (!res.Success) { return res; } match = match.Combine(res);
			} else {
				match = MatchResult.Fail;
			}
			return match;
		}

		/// <summary>
		/// Four nested levels. A presence mismatch on Not or EscapeSpecifier yields no results at
		/// all, because it is met before any yield.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult by = currBs;
		if (compound is SqlLikeExpression) {
			var _ = ((SqlLikeExpression)compound);
			foreach (IMatchResult x in LeftPropMatcher.MultiMatchCompound(_.Left, by, ctxt)) {
				by = x;
				IEnumerable<IMatchResult> zs;
				if (_.Not.HasValue && NotPropMatcher.Specified) { zs = NotPropMatcher.Matcher.MultiMatchCompound(_.Not.Value, by, ctxt); } else if (!_.Not.HasValue && !NotPropMatcher.Specified) { zs = MatchResult.SingleElementSequence(by); } else { break; }
				foreach (IMatchResult y in zs) {
					by = y;
					// Right is enumerated once for each combined Left and Not result, so its
					// matcher may run several times on the same node.
					foreach (IMatchResult z in RightPropMatcher.MultiMatchCompound(_.Right, by, ctxt)) {
						by = z;
						IEnumerable<IMatchResult> v;
						if (_.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified) { v = EscapeSpecifierPropMatcher.Matcher.MultiMatchCompound(_.EscapeSpecifier.Value, by, ctxt); } else if (!_.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified) { v = MatchResult.SingleElementSequence(by); } else { yield break; }
						foreach (IMatchResult _x in v) {
							by = _x;
							yield return by;
						}
					}
				}
			}
		}
		}
		/// <summary>
		/// With sub-patterns L, N, R and E the output is (SqlLikeExpression _: ((@`_.Left`
		/// :L)&amp;(@`_.Not` :N)&amp;(@`_.Right` :R)&amp;(@`_.EscapeSpecifier` :E))).
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) 
		 {
			builder.Append("(");
			builder.Append("SqlLikeExpression _");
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
		 public partial class SqlLikeRegexExpressionMatcher : BaseTypeMatcher
		 {
			 /// <summary>
			 /// Child matcher for Left, the required first property.
			 /// </summary>
			 IMatcher LeftPropMatcher;
			 OptionMatcher NotPropMatcher;
			 IMatcher RightPropMatcher;
			 /// <summary>
			 /// RegexFlag is optional, like Not, and follows the same presence rule.
			 /// </summary>
			 OptionMatcher RegexFlagPropMatcher;
		 public SqlLikeRegexExpressionMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher, OptionMatcher RegexFlagPropMatcher) 
		 {
			 this.LeftPropMatcher = LeftPropMatcher;
			 this.NotPropMatcher = NotPropMatcher;
			 this.RightPropMatcher = RightPropMatcher;
			 this.RegexFlagPropMatcher = RegexFlagPropMatcher;
		 }

		 /// <summary>
		 /// Same scheme as the LIKE matcher, with RegexFlag in place of EscapeSpecifier as the
		 /// last, optional property.
		 /// </summary>
		 public override IMatchResult Match(ICompound compound)
		 {
			IMatchResult match;
			if (compound is SqlLikeRegexExpression) {
				IMatchResult res;
				var _ = ((SqlLikeRegexExpression)compound);
				match = new MatchResult(true);
				res = LeftPropMatcher.MatchCompound(_.Left);
				if (!res.Success) { return res; } match = match.Combine(res);
				if (_.Not.HasValue && NotPropMatcher.Specified) { res = NotPropMatcher.Matcher.MatchCompound(_.Not.Value); } else if (!_.Not.HasValue && !NotPropMatcher.Specified) { res = new MatchResult(true); } else { res = MatchResult.Fail; }
				if (!res.Success) { return res; } match = match.Combine(res);
				res = RightPropMatcher.MatchCompound(_.Right);
				if (!res.Success) { return res; } match = match.Combine(res);
				// The RegexFlag value is matched as a compound, like the Not value.
				if (_.RegexFlag.HasValue && RegexFlagPropMatcher.Specified) { res = RegexFlagPropMatcher.Matcher.MatchCompound(_.RegexFlag.Value); } else if (!_.RegexFlag.HasValue && !RegexFlagPropMatcher.Specified) { res = new MatchResult(true); } else { res = MatchResult.Fail; }
				if (!res.Success) { return res; } match = match.Combine(res);
			} else {
				match = MatchResult.Fail;
			}
			return match;
		}

		/// <summary>
		/// Enumerates Left, Not, Right and RegexFlag in that order, carrying the state in by from
		/// each level to the next.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult by = currBs;
		if (compound is SqlLikeRegexExpression) {
			var _ = ((SqlLikeRegexExpression)compound);
			foreach (IMatchResult x in LeftPropMatcher.MultiMatchCompound(_.Left, by, ctxt)) {
				by = x;
				IEnumerable<IMatchResult> zs;
				// A presence mismatch on Not ends the enumeration on the first Left result, so
				// nothing is yielded.
				if (_.Not.HasValue && NotPropMatcher.Specified) { zs = NotPropMatcher.Matcher.MultiMatchCompound(_.Not.Value, by, ctxt); } else if (!_.Not.HasValue && !NotPropMatcher.Specified) { zs = MatchResult.SingleElementSequence(by); } else { break; }
				foreach (IMatchResult y in zs) {
					by = y;
					foreach (IMatchResult z in RightPropMatcher.MultiMatchCompound(_.Right, by, ctxt)) {
						by = z;
						IEnumerable<IMatchResult> v;
						// A presence mismatch on RegexFlag triggers yield break on the first Right
						// result, so the sequence is empty.
						if (_.RegexFlag.HasValue && RegexFlagPropMatcher.Specified) { v = RegexFlagPropMatcher.Matcher.MultiMatchCompound(_.RegexFlag.Value, by, ctxt); } else if (!_.RegexFlag.HasValue && !RegexFlagPropMatcher.Specified) { v = MatchResult.SingleElementSequence(by); } else { yield break; }
						foreach (IMatchResult _x in v) {
							by = _x;
							// Each yielded state reflects a successful match of all four
							// properties.
							yield return by;
						}
					}
				}
			}
		}
		}
		 }

	}
}
