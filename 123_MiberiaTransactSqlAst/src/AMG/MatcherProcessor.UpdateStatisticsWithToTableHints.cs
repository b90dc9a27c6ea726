/*
 * Provides structural matchers for several T-SQL AST node kinds: UPDATE STATISTICS WITH options,
 * stream options, table hints and OPENXML WITH table-name clauses. Each matcher checks the runtime
 * type of the compound it is given, then tests that node's properties in a fixed order against
 * sub-matchers held by the matcher. Match returns one combined result or the first failure.
 * MultiMatchCompound lazily enumerates every binding that satisfies all properties, feeding the
 * result from each property into the next, and GenerateMatchinePattern writes a text pattern of
 * the same shape. An optional property pairs a nullable node value with an OptionMatcher and
 * succeeds only when both are present or both are absent.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		public partial class TSqlUpdateStatisticsWithMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Enumerates every result that satisfies both Value and Options, starting from currBs.
			/// A compound of another type yields an empty sequence rather than a failure result.
			/// Value is handled first, and each binding it produces becomes the starting result for
			/// the Options sequence matcher, so every yielded result extends one Value binding.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TSqlUpdateStatisticsWith)
				{
					var _ = (TSqlUpdateStatisticsWith)compound;
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _1;
					// Value is optional on both sides. If the node has a Value and the pattern
					// specifies one, the Value node is matched as a compound. If exactly one side
					// has it, the sequence ends empty. If neither has it, currBs passes through
					// unchanged as a one-element sequence.
					if (_.Value.HasValue && ValuePropMatcher.Specified)
						_1 = ValuePropMatcher.Matcher.MultiMatchCompound(_.Value.Value, result , ctxt);
					else
					if (_.Value.HasValue || ValuePropMatcher.Specified)
					yield break;
					else
					_1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
					// result is reset to each Value binding before Options is matched, so bindings
					// from one Value alternative do not carry into the next.
					foreach (var _2 in _1)
					{
						result = _2;
						// Options is matched as a sequence with 0 as the first argument; each
						// result it yields already includes the Value binding and goes straight to
						// the caller.
						foreach (var _3 in OptionsPropMatcher.MultiMatch(0,_.Options, result, ctxt))
						{
							result = _3;
							yield return result;
						}
					}
				}
			}
			/// <summary>
			/// With Value pattern V and Options pattern O, this writes (TSqlUpdateStatisticsWith _:
			/// ((@`_.Value` :V)&amp;(@`_.Options` :O))). An &amp; separates the two property
			/// clauses, and the final closing parentheses must balance the three opened at the
			/// start.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) { 
				builder.Append("("); 
				builder.Append("TSqlUpdateStatisticsWith _"); 
				builder.Append(": ("); 
				builder.Append("("); 
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TSqlUpdateStatisticsWithIncremental nodes on an optional Comma and a required
		/// Keyword, both compared with atom matching.
		/// </summary>
		public class TSqlUpdateStatisticsWithIncrementalMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Pattern for the optional Comma. Specified says whether the pattern expects a comma,
			/// and its Matcher is consulted only when both the pattern and the node have one.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
			/// <summary>
			/// Keyword pattern, applied to the node's Keyword without any presence check.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
			public TSqlUpdateStatisticsWithIncrementalMatcher( 
			Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher,
			Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
			{
				this.CommaPropMatcher = CommaPropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			/// <summary>
			/// Starts from a success result and folds in each property's result with Combine, Comma
			/// first, then Keyword. The first failing sub-result is returned as is rather than
			/// being replaced by MatchResult.Fail. A compound of another type gives
			/// MatchResult.Fail.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{ 
				IMatchResult _;
				if (compound is TSqlUpdateStatisticsWithIncremental)
				{
					IMatchResult _1;
					var _x = (TSqlUpdateStatisticsWithIncremental)compound;
					_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
					// Presence rule for Comma. If node and pattern both have a comma, the atom is
					// matched. If neither has one, the step succeeds with nothing to add. Any
					// mismatch fails: for example, a node without a comma checked against a
					// pattern that specifies one fails here, before Keyword is examined.
					if (_x.Comma.HasValue && CommaPropMatcher.Specified)
					_1 = CommaPropMatcher.Matcher.MatchAtom(_x.Comma.Value);
					else if (!_x.Comma.HasValue && !CommaPropMatcher.Specified)
					_1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
					else
					_1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					// This early return stops Keyword from being tested after Comma has failed,
					// and keeps the failure from being folded into the accumulated result.
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
					_1 = KeywordPropMatcher.MatchAtom(_x.Keyword);
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
				}else
					_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				return _;
			}
			/// <summary>
			/// Lazy counterpart of Match with the same Comma rule, except that sub-matchers yield
			/// every binding that extends the running result. Each Comma binding is extended by
			/// every Keyword binding. A mismatch in comma presence ends the sequence with no
			/// results instead of producing Fail.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TSqlUpdateStatisticsWithIncremental)
				{
					var _ = (TSqlUpdateStatisticsWithIncremental)compound;
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _1;
					if (_.Comma.HasValue && CommaPropMatcher.Specified)
					_1 = CommaPropMatcher.Matcher.MultiMatchAtom(_.Comma.Value, result , ctxt);
					else if (_.Comma.HasValue || CommaPropMatcher.Specified)
					yield break;
					else
					_1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
					// result carries the current Comma binding into the Keyword matcher. Each
					// inner result overwrites it, and it is reset at the next outer item.
					foreach (var _2 in _1)
					{
						result = _2;
						foreach (var _3 in KeywordPropMatcher.MultiMatchAtom(_.Keyword, result, ctxt))
						{
							result = _3;
							yield return result;
						}
					}
				}
			}
			/// <summary>
			/// Writes (TSqlUpdateStatisticsWithIncremental _: ((@`_.Comma` :C)&amp;(@`_.Keyword`
			/// :K))), where C and K are the text the sub-matchers append.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) { 
				builder.Append("("); 
				builder.Append("TSqlUpdateStatisticsWithIncremental _"); 
				builder.Append(": ("); 
				builder.Append("("); 
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TSqlUpdateStatisticsWithKeyword nodes in which both Comma and Keyword are
		/// optional atoms, each governed by its own OptionMatcher.
		/// </summary>
		public class TSqlUpdateStatisticsWithKeywordMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher;
			public TSqlUpdateStatisticsWithKeywordMatcher( 
			Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher,
			Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher)
			{
				this.CommaPropMatcher = CommaPropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			/// <summary>
			/// Applies the presence rule twice, Comma then Keyword, and stops at the first failure.
			/// A node with neither a comma nor a keyword, checked against a pattern that specifies
			/// neither, succeeds with only the initial success result.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{ 
				IMatchResult _;
				if (compound is TSqlUpdateStatisticsWithKeyword)
				{
					IMatchResult _1;
					var _x = (TSqlUpdateStatisticsWithKeyword)compound;
					_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
					if (_x.Comma.HasValue && CommaPropMatcher.Specified)
					_1 = CommaPropMatcher.Matcher.MatchAtom(_x.Comma.Value);
					else if (!_x.Comma.HasValue && !CommaPropMatcher.Specified)
					_1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
					else
					_1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
					// Same presence rule as for Comma: a pattern with a Keyword never matches a
					// node without one, and the reverse also fails.
					if (_x.Keyword.HasValue && KeywordPropMatcher.Specified)
					_1 = KeywordPropMatcher.Matcher.MatchAtom(_x.Keyword.Value);
					else if (!_x.Keyword.HasValue && !KeywordPropMatcher.Specified)
					_1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
					else
					_1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
				}else
					_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				return _;
			}
			/// <summary>
			/// Nests the Comma enumeration around the Keyword enumeration, so a result is yielded
			/// only when both stages produce a binding.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TSqlUpdateStatisticsWithKeyword)
				{
					var _ = (TSqlUpdateStatisticsWithKeyword)compound;
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _1;
					if (_.Comma.HasValue && CommaPropMatcher.Specified)
					_1 = CommaPropMatcher.Matcher.MultiMatchAtom(_.Comma.Value, result , ctxt);
					else if (_.Comma.HasValue || CommaPropMatcher.Specified)
					yield break;
					else
					_1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
					foreach (var _2 in _1)
					{
						result = _2;
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _3;
						// The Keyword presence check does not depend on the Comma binding. A
						// mismatch therefore breaks on the first outer item before anything has
						// been yielded, leaving the whole sequence empty. If Comma yields no
						// bindings, the check is never reached and the sequence is also empty.
						if (_.Keyword.HasValue && KeywordPropMatcher.Specified)
						_3 = KeywordPropMatcher.Matcher.MultiMatchAtom(_.Keyword.Value, result , ctxt);
						else if (!_.Keyword.HasValue && !KeywordPropMatcher.Specified)
						_3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
						else
						yield break;
						foreach (var _4 in _3)
						{
							result = _4;
							yield return result;
						}
					}
				}
			}
			/// <summary>
			/// Uses the same layout as the other two-property patterns, with the Comma clause
			/// before the Keyword clause.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) { 
				builder.Append("("); 
				builder.Append("TSqlUpdateStatisticsWithKeyword _"); 
				builder.Append(": ("); 
				builder.Append("("); 
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TSqlUpdateStatisticsWithMaxop on an optional Comma atom and an Expr that is
		/// matched as a compound node.
		/// </summary>
		public class TSqlUpdateStatisticsWithMaxopMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
			/// <summary>
			/// Expr pattern. Unlike the atom matchers it is called through MatchCompound and
			/// MultiMatchCompound, so it works on a whole node rather than a single atom.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;
			public TSqlUpdateStatisticsWithMaxopMatcher( 
			Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher,
			Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
			{
				this.CommaPropMatcher = CommaPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}
			/// <summary>
			/// Comma goes through the presence rule, then Expr is matched with MatchCompound;
			/// whichever fails first is returned unchanged.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{ 
				IMatchResult _;
				if (compound is TSqlUpdateStatisticsWithMaxop)
				{
					IMatchResult _1;
					var _x = (TSqlUpdateStatisticsWithMaxop)compound;
					_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
					if (_x.Comma.HasValue && CommaPropMatcher.Specified)
					_1 = CommaPropMatcher.Matcher.MatchAtom(_x.Comma.Value);
					else if (!_x.Comma.HasValue && !CommaPropMatcher.Specified)
					_1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
					else
					_1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
					_1 = ExprPropMatcher.MatchCompound(_x.Expr);
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
				}else
					_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				return _;
			}
			/// <summary>
			/// Each Comma binding becomes the starting result for Expr's MultiMatchCompound. Two
			/// Expr bindings for one comma binding therefore yield two results.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TSqlUpdateStatisticsWithMaxop)
				{
					var _ = (TSqlUpdateStatisticsWithMaxop)compound;
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _1;
					if (_.Comma.HasValue && CommaPropMatcher.Specified)
					_1 = CommaPropMatcher.Matcher.MultiMatchAtom(_.Comma.Value, result , ctxt);
					else if (_.Comma.HasValue || CommaPropMatcher.Specified)
					yield break;
					else
					_1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
					foreach (var _2 in _1)
					{
						result = _2;
						foreach (var _3 in ExprPropMatcher.MultiMatchCompound(_.Expr, result, ctxt))
						{
							result = _3;
							yield return result;
						}
					}
				}
			}
			/// <summary>
			/// Writes (TSqlUpdateStatisticsWithMaxop _: ((@`_.Comma` :C)&amp;(@`_.Expr` :E))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) { 
				builder.Append("("); 
				builder.Append("TSqlUpdateStatisticsWithMaxop _"); 
				builder.Append(": ("); 
				builder.Append("("); 
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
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
		/// Matches TSqlUpdateStatisticsWithNorecompute, whose only compared property is the
		/// optional Comma.
		/// </summary>
		public class TSqlUpdateStatisticsWithNorecomputeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
			public TSqlUpdateStatisticsWithNorecomputeMatcher( 
			Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher)
			{
				this.CommaPropMatcher = CommaPropMatcher;
			}
			/// <summary>
			/// Succeeds only when comma presence agrees between node and pattern and, where both
			/// have one, the atom matches.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{ 
				IMatchResult _;
				if (compound is TSqlUpdateStatisticsWithNorecompute)
				{
					IMatchResult _1;
					var _x = (TSqlUpdateStatisticsWithNorecompute)compound;
					_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
					if (_x.Comma.HasValue && CommaPropMatcher.Specified)
					_1 = CommaPropMatcher.Matcher.MatchAtom(_x.Comma.Value);
					else if (!_x.Comma.HasValue && !CommaPropMatcher.Specified)
					_1 = new Zenletia.Common.Tools.Matching.MatchResult(true);
					else
					_1 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
				}else
					_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				return _;
			}
			/// <summary>
			/// Yields the Comma bindings directly. With no comma on either side it yields currBs
			/// once; with a presence mismatch it yields nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TSqlUpdateStatisticsWithNorecompute)
				{
					var _ = (TSqlUpdateStatisticsWithNorecompute)compound;
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _1;
					if (_.Comma.HasValue && CommaPropMatcher.Specified)
					_1 = CommaPropMatcher.Matcher.MultiMatchAtom(_.Comma.Value, result , ctxt);
					else if (_.Comma.HasValue || CommaPropMatcher.Specified)
					yield break;
					else
					_1 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
					foreach (var _2 in _1)
					{
						result = _2;
						yield return result;
					}
				}
			}
			/// <summary>
			/// Writes (TSqlUpdateStatisticsWithNorecompute _: ((@`_.Comma` :C))), with no &amp;
			/// because there is only one property clause.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) { 
				builder.Append("("); 
				builder.Append("TSqlUpdateStatisticsWithNorecompute _"); 
				builder.Append(": ("); 
				builder.Append("("); 
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TSqlUpdateStatsStreamOption by its KeywordEquals list of TSqlKeywordEqualsExpr
		/// items, using a sequence matcher.
		/// </summary>
		public class TSqlUpdateStatsStreamOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlKeywordEqualsExpr> KeywordEqualsPropMatcher;
			public TSqlUpdateStatsStreamOptionMatcher( 
			Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlKeywordEqualsExpr> KeywordEqualsPropMatcher)
			{
				this.KeywordEqualsPropMatcher = KeywordEqualsPropMatcher;
			}
			/// <summary>
			/// Passes the whole list to the sequence matcher with 0 as the first argument. The
			/// outcome is that matcher's result combined onto a fresh success, or its failure
			/// returned directly.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{ 
				IMatchResult _;
				if (compound is TSqlUpdateStatsStreamOption)
				{
					IMatchResult _1;
					var _x = (TSqlUpdateStatsStreamOption)compound;
					_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
					_1 = KeywordEqualsPropMatcher.Match(0,_x.KeywordEquals);
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
				}else
					_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				return _;
			}
			/// <summary>
			/// Yields each binding the sequence matcher produces for the list; each binding is
			/// built on currBs.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TSqlUpdateStatsStreamOption)
				{
					var _ = (TSqlUpdateStatsStreamOption)compound;
					foreach (var _1 in KeywordEqualsPropMatcher.MultiMatch(0,_.KeywordEquals, result, ctxt))
					{
						result = _1;
						yield return result;
					}
				}
			}
			/// <summary>
			/// Writes (TSqlUpdateStatsStreamOption _: ((@`_.KeywordEquals` :S))), where S is the
			/// sequence matcher's text.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) { 
				builder.Append("("); 
				builder.Append("TSqlUpdateStatsStreamOption _"); 
				builder.Append(": ("); 
				builder.Append("("); 
				builder.Append("@`_.KeywordEquals` :");
				KeywordEqualsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TSqlCommaSeparatedTableHints by its TableHints list of TSqlTableHint items.
		/// </summary>
		public class TSqlCommaSeparatedTableHintsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlTableHint> TableHintsPropMatcher;
			public TSqlCommaSeparatedTableHintsMatcher( 
			Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlTableHint> TableHintsPropMatcher)
			{
				this.TableHintsPropMatcher = TableHintsPropMatcher;
			}
			/// <summary>
			/// The list is handed whole to the sequence matcher, so the count and order of hints
			/// are judged entirely by that matcher.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{ 
				IMatchResult _;
				if (compound is TSqlCommaSeparatedTableHints)
				{
					IMatchResult _1;
					var _x = (TSqlCommaSeparatedTableHints)compound;
					_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
					_1 = TableHintsPropMatcher.Match(0,_x.TableHints);
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
				}else
					_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				return _;
			}
			/// <summary>
			/// Yields each sequence-matcher binding for TableHints, starting from currBs. A
			/// compound of another type yields nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TSqlCommaSeparatedTableHints)
				{
					var _ = (TSqlCommaSeparatedTableHints)compound;
					foreach (var _1 in TableHintsPropMatcher.MultiMatch(0,_.TableHints, result, ctxt))
					{
						result = _1;
						yield return result;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) { 
				builder.Append("("); 
				builder.Append("TSqlCommaSeparatedTableHints _"); 
				builder.Append(": ("); 
				builder.Append("("); 
				builder.Append("@`_.TableHints` :");
				TableHintsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TSqlKeywordTableHint by its single Hint, compared with atom matching.
		/// </summary>
		public class TSqlKeywordTableHintMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher HintPropMatcher;
			public TSqlKeywordTableHintMatcher( 
			Zenletia.Common.Tools.Matching.IMatcher HintPropMatcher)
			{
				this.HintPropMatcher = HintPropMatcher;
			}
			/// <summary>
			/// Success depends only on the type test and the Hint atom; the first failure is
			/// returned as is.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{ 
				IMatchResult _;
				if (compound is TSqlKeywordTableHint)
				{
					IMatchResult _1;
					var _x = (TSqlKeywordTableHint)compound;
					_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
					_1 = HintPropMatcher.MatchAtom(_x.Hint);
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
				}else
					_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				return _;
			}
			/// <summary>
			/// Each Hint binding extends currBs and is yielded as it arrives.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TSqlKeywordTableHint)
				{
					var _ = (TSqlKeywordTableHint)compound;
					foreach (var _1 in HintPropMatcher.MultiMatchAtom(_.Hint, result, ctxt))
					{
						result = _1;
						yield return result;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) { 
				builder.Append("("); 
				builder.Append("TSqlKeywordTableHint _"); 
				builder.Append(": ("); 
				builder.Append("("); 
				builder.Append("@`_.Hint` :");
				HintPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches TSqlOpenXmlWithTableNameClause by its TableName, which is matched as a compound
		/// node rather than an atom.
		/// </summary>
		public class TSqlOpenXmlWithTableNameClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher;
			public TSqlOpenXmlWithTableNameClauseMatcher( 
			Zenletia.Common.Tools.Matching.IMatcher TableNamePropMatcher)
			{
				this.TableNamePropMatcher = TableNamePropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{ 
				IMatchResult _;
				if (compound is TSqlOpenXmlWithTableNameClause)
				{
					IMatchResult _1;
					var _x = (TSqlOpenXmlWithTableNameClause)compound;
					_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
					// MatchCompound lets the TableName pattern examine the name node's own
					// properties.
					_1 = TableNamePropMatcher.MatchCompound(_x.TableName);
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
				}else
					_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				return _;
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TSqlOpenXmlWithTableNameClause)
				{
					var _ = (TSqlOpenXmlWithTableNameClause)compound;
					// Each TableName binding extends currBs and is yielded as it is produced.
					foreach (var _1 in TableNamePropMatcher.MultiMatchCompound(_.TableName, result, ctxt))
					{
						result = _1;
						yield return result;
					}
				}
			}
			/// <summary>
			/// Writes (TSqlOpenXmlWithTableNameClause _: ((@`_.TableName` :T))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) { 
				builder.Append("("); 
				builder.Append("TSqlOpenXmlWithTableNameClause _"); 
				builder.Append(": ("); 
				builder.Append("("); 
				builder.Append("@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class TSqlTableHintsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher for the TableHints list of TSqlTableHint items.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlTableHint> TableHintsPropMatcher;
			public TSqlTableHintsMatcher( 
			Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlTableHint> TableHintsPropMatcher)
			{
				this.TableHintsPropMatcher = TableHintsPropMatcher;
			}
			/// <summary>
			/// Follows the same single-list scheme as TSqlCommaSeparatedTableHintsMatcher's Match,
			/// applied to TSqlTableHints: a type test, then the sequence matcher with 0 as the
			/// first argument, returning its failure or the combined success.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{ 
				IMatchResult _;
				if (compound is TSqlTableHints)
				{
					IMatchResult _1;
					var _x = (TSqlTableHints)compound;
					_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
					_1 = TableHintsPropMatcher.Match(0,_x.TableHints);
					if (!_1.Success) return _1;
					_ = _.Combine(_1);
				}else
					_ = Zenletia.Common.Tools.Matching.MatchResult.Fail;
				return _;
			}
		}
	}
}
