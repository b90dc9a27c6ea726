/*
 * Tests syntax-tree nodes against structural patterns. Each nested matcher class checks that a
 * compound is one specific node type, then hands each of that node's properties to a sub-matcher
 * supplied at construction. Match gives one combined result and stops at the first property that
 * fails. MultiMatchCompound threads a running result through nested loops, one loop per property
 * in declaration order, and yields every combination the sub-matchers allow. Optional properties
 * are paired with an OptionMatcher and succeed only when the value's presence agrees with whether
 * that matcher was specified; GenerateMatchinePattern writes the same structure out as pattern
 * text.
 */
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Text;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TdsCommonLogTableMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Point is optional on the node, so its matcher is an OptionMatcher whose Specified
			/// flag says whether a value is expected, while TableName is always present and takes a
			/// plain IMatcher.
			/// </summary>
			public TdsCommonLogTableMatcher(OptionMatcher PointPropMatcher, IMatcher TableNamePropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.TableNamePropMatcher = TableNamePropMatcher;
			}

			/// <summary>
			/// Starts from a successful empty result and folds in each property's result with
			/// Combine, in declaration order. A compound of any other node type fails at once.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonLogTable val)
				{
					IMatchResult matches = new MatchResult(true);
					IMatchResult pointMatches;

					// Presence must agree. A Point value with a specified matcher is matched as an
					// atom, no value with no matcher succeeds trivially, and either mismatch
					// fails; for example, a node without Point checked against a matcher that
					// specifies one gets MatchResult.Fail.
					if (val.Point.HasValue && PointPropMatcher.Specified)
						pointMatches = PointPropMatcher.Matcher.MatchAtom(val.Point.Value);
					else if (!val.Point.HasValue && !PointPropMatcher.Specified)
						pointMatches = new MatchResult(true);
					else
						pointMatches = MatchResult.Fail;

					// Returning the failing result itself, rather than MatchResult.Fail, passes on
					// whatever the sub-matcher reported, and TableName is then never examined.
					if (!pointMatches.Success)
						return pointMatches;

					matches = matches.Combine(pointMatches);

					// TableName is a compound, so it goes through MatchCompound rather than
					// MatchAtom, and it is reached only once Point has succeeded.
					var tableNameMatches = TableNamePropMatcher.MatchCompound(val.TableName);

					if (!tableNameMatches.Success)
						return tableNameMatches;

					matches = matches.Combine(tableNameMatches);

					return matches;
				}
				else return MatchResult.Fail;

			}

			/// <summary>
			/// Enumerates every way the node can match, starting from currBs and passing each
			/// partial result into the next property's matcher; a node of the wrong type yields
			/// nothing. Results are produced lazily, so the sub-matchers run only as the caller
			/// iterates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currResult = currBs;
				if (compound is TdsCommonLogTable val)
				{
					IEnumerable<IMatchResult> pointMatches;
					// A presence mismatch ends the sequence before anything is yielded, which is
					// the multi-match form of MatchResult.Fail.
					if (val.Point.HasValue && PointPropMatcher.Specified)
						pointMatches = PointPropMatcher.Matcher.MultiMatchAtom(val.Point.Value, currResult, ctxt);
					else if (!val.Point.HasValue && !PointPropMatcher.Specified)
						pointMatches = MatchResult.SingleElementSequence(currResult);
					else
						yield break;

					// Each Point result seeds its own TableName search, so the output is the cross
					// product: two Point alternatives with three TableName alternatives each yield
					// up to six results, all from the first Point alternative before any from the
					// second. currResult is passed by value at each call, so reassigning it later
					// does not disturb enumerables already created.
					foreach (var pointMatches1 in pointMatches)
					{
						currResult = pointMatches1;
						var tableNameMatches = TableNamePropMatcher.MultiMatchCompound(val.TableName, currResult, ctxt);
						foreach (var tableNameMatches1 in tableNameMatches)
						{
							currResult = tableNameMatches1;
							yield return currResult;
						}
					}

				}

			}

			/// <summary>
			/// Writes the node name with a placeholder binding, then one parenthesized clause per
			/// property joined by "&amp;", each tagged with its property path; the sub-matchers
			/// write their own patterns in between. With sub-patterns P and T the output is
			/// "(TdsCommonLogTable _: ((@`_.Point` :P)&amp;(@`_.TableName` :T)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsCommonLogTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Point` :");
				this.PointPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				this.TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Matches a node with an optional Lpar, a required ServerCharsetName and an optional Rpar,
		/// checked in that order. Both optional ends follow the same presence-agreement rule as
		/// Point above.
		/// </summary>
		public class TdsCommonMacrocharsetMatcher : BaseTypeMatcher
		{
			public TdsCommonMacrocharsetMatcher(OptionMatcher LparPropMatcher, IMatcher ServerCharsetNamePropMatcher, OptionMatcher RparPropMatcher)
			{
				this.LparPropMatcher = LparPropMatcher;
				this.ServerCharsetNamePropMatcher = ServerCharsetNamePropMatcher;
				this.RparPropMatcher = RparPropMatcher;
			}

			/// <summary>
			/// The sub-matchers are assigned only in the constructor and afterwards only read, so
			/// one matcher instance can be applied to any number of nodes.
			/// </summary>
			OptionMatcher LparPropMatcher;
			IMatcher ServerCharsetNamePropMatcher;
			OptionMatcher RparPropMatcher;
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonMacrocharset val)
				{
					IMatchResult matches = new MatchResult(true);
					IMatchResult lparMatches;

					if (val.Lpar.HasValue && LparPropMatcher.Specified)
						lparMatches = LparPropMatcher.Matcher.MatchAtom(val.Lpar.Value);
					else if (!val.Lpar.HasValue && !LparPropMatcher.Specified)
						lparMatches = new MatchResult(true);
					else
						lparMatches = MatchResult.Fail;

					if (!lparMatches.Success)
						return lparMatches;

					matches = matches.Combine(lparMatches);

					var serverCharsetNameMatches = ServerCharsetNamePropMatcher.MatchCompound(val.ServerCharsetName);

					if (!serverCharsetNameMatches.Success)
						return serverCharsetNameMatches;

					matches = matches.Combine(serverCharsetNameMatches);
					IMatchResult rparMatches;

					// Rpar is tested only after ServerCharsetName has succeeded, so when both are
					// wrong the returned failure is the one from ServerCharsetName.
					if (val.Rpar.HasValue && RparPropMatcher.Specified)
						rparMatches = RparPropMatcher.Matcher.MatchAtom(val.Rpar.Value);
					else if (!val.Rpar.HasValue && !RparPropMatcher.Specified)
						rparMatches = new MatchResult(true);
					else
						rparMatches = MatchResult.Fail;

					if (!rparMatches.Success)
						return rparMatches;

					matches = matches.Combine(rparMatches);

					return matches;
				}
				else return MatchResult.Fail;

			}

			/// <summary>
			/// Three nested loops, with Lpar outermost and Rpar innermost; every yielded result has
			/// passed through all three property matchers in turn.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currResult = currBs;
				if (compound is TdsCommonMacrocharset val)
				{
					IEnumerable<IMatchResult> lparMatches;
					if (val.Lpar.HasValue && LparPropMatcher.Specified)
						lparMatches = LparPropMatcher.Matcher.MultiMatchAtom(val.Lpar.Value, currResult, ctxt);
					else if (!val.Lpar.HasValue && !LparPropMatcher.Specified)
						lparMatches = MatchResult.SingleElementSequence(currResult);
					else
						yield break;

					foreach (var lparMatches1 in lparMatches)
					{
						currResult = lparMatches1;
						var serverCharsetNameMatches = ServerCharsetNamePropMatcher.MultiMatchCompound(val.ServerCharsetName, currResult, ctxt);
						foreach (var serverCharsetNameMatches1 in serverCharsetNameMatches)
						{
							currResult = serverCharsetNameMatches1;
							IEnumerable<IMatchResult> rparMatches;
							// The presence test depends only on the node and the matcher, not on
							// currResult. If it fails, it fails on the first pass through the
							// outer loops, so the sequence ends empty.
							if (val.Rpar.HasValue && RparPropMatcher.Specified)
								rparMatches = RparPropMatcher.Matcher.MultiMatchAtom(val.Rpar.Value, currResult, ctxt);
							else if (!val.Rpar.HasValue && !RparPropMatcher.Specified)
								rparMatches = MatchResult.SingleElementSequence(currResult);
							else
								yield break;

							foreach (var rparMatches1 in rparMatches)
							{
								currResult = rparMatches1;
								yield return currResult;
							}
						}
					}

				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsCommonMacrocharset _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				this.LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ServerCharsetName` :");
				this.ServerCharsetNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				this.RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Matches a node that has no properties to inspect: the type test alone decides success,
		/// and the constructor takes no sub-matchers.
		/// </summary>
		public class TdsCommonQuoteNoMatcher : BaseTypeMatcher
		{
			public TdsCommonQuoteNoMatcher()
			{
			}

			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonQuoteNo val)
				{
					IMatchResult matches = new MatchResult(true);
					return matches;
				}
				else return MatchResult.Fail;

			}

			/// <summary>
			/// Yields the incoming result unchanged, exactly once, so this node adds no bindings
			/// and does not multiply the alternatives of an enclosing match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currResult = currBs;
				if (compound is TdsCommonQuoteNo val)
				{
					yield return currResult;
				}

			}

			/// <summary>
			/// The pattern is just the node name and placeholder, with no property clause:
			/// "(TdsCommonQuoteNo _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsCommonQuoteNo _");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Keyword is required and matched as an atom, while FirstLiteral and SecondLiteral are
		/// optional compounds, each paired with an OptionMatcher.
		/// </summary>
		public class TdsCommonQuoteOptionalYesMatcher : BaseTypeMatcher
		{
			public TdsCommonQuoteOptionalYesMatcher(IMatcher KeywordPropMatcher, OptionMatcher FirstLiteralPropMatcher, OptionMatcher SecondLiteralPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.FirstLiteralPropMatcher = FirstLiteralPropMatcher;
				this.SecondLiteralPropMatcher = SecondLiteralPropMatcher;
			}

			IMatcher KeywordPropMatcher;
			OptionMatcher FirstLiteralPropMatcher;
			OptionMatcher SecondLiteralPropMatcher;
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonQuoteOptionalYes val)
				{
					IMatchResult matches = new MatchResult(true);
					// Keyword goes through MatchAtom, while both literals go through MatchCompound
					// on their unwrapped values; each property is matched according to how it is
					// stored on the node.
					var keywordMatches = KeywordPropMatcher.MatchAtom(val.Keyword);

					if (!keywordMatches.Success)
						return keywordMatches;

					matches = matches.Combine(keywordMatches);
					IMatchResult firstLiteralMatches;

					if (val.FirstLiteral.HasValue && FirstLiteralPropMatcher.Specified)
						firstLiteralMatches = FirstLiteralPropMatcher.Matcher.MatchCompound(val.FirstLiteral.Value);
					else if (!val.FirstLiteral.HasValue && !FirstLiteralPropMatcher.Specified)
						firstLiteralMatches = new MatchResult(true);
					else
						firstLiteralMatches = MatchResult.Fail;

					// The first literal must succeed before the second is looked at, so a failure
					// on both reports the first literal's result.
					if (!firstLiteralMatches.Success)
						return firstLiteralMatches;

					matches = matches.Combine(firstLiteralMatches);
					IMatchResult secondLiteralMatches;

					if (val.SecondLiteral.HasValue && SecondLiteralPropMatcher.Specified)
						secondLiteralMatches = SecondLiteralPropMatcher.Matcher.MatchCompound(val.SecondLiteral.Value);
					else if (!val.SecondLiteral.HasValue && !SecondLiteralPropMatcher.Specified)
						secondLiteralMatches = new MatchResult(true);
					else
						secondLiteralMatches = MatchResult.Fail;

					if (!secondLiteralMatches.Success)
						return secondLiteralMatches;

					matches = matches.Combine(secondLiteralMatches);

					return matches;
				}
				else return MatchResult.Fail;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currResult = currBs;
				if (compound is TdsCommonQuoteOptionalYes val)
				{
					var keywordMatches = KeywordPropMatcher.MultiMatchAtom(val.Keyword, currResult, ctxt);
					foreach (var keywordMatches1 in keywordMatches)
					{
						currResult = keywordMatches1;
						IEnumerable<IMatchResult> firstLiteralMatches;
						// Leaving the keyword loop here ends the whole sequence. The presence test
						// ignores the keyword result, so it fails on the first keyword
						// alternative, before anything has been yielded, which gives the same
						// outcome as yield break.
						if (val.FirstLiteral.HasValue && FirstLiteralPropMatcher.Specified)
							firstLiteralMatches = FirstLiteralPropMatcher.Matcher.MultiMatchCompound(val.FirstLiteral.Value, currResult, ctxt);
						else if (!val.FirstLiteral.HasValue && !FirstLiteralPropMatcher.Specified)
							firstLiteralMatches = MatchResult.SingleElementSequence(currResult);
						else
							break;

						foreach (var firstLiteralMatches1 in firstLiteralMatches)
						{
							currResult = firstLiteralMatches1;
							IEnumerable<IMatchResult> secondLiteralMatches;
							if (val.SecondLiteral.HasValue && SecondLiteralPropMatcher.Specified)
								secondLiteralMatches = SecondLiteralPropMatcher.Matcher.MultiMatchCompound(val.SecondLiteral.Value, currResult, ctxt);
							else if (!val.SecondLiteral.HasValue && !SecondLiteralPropMatcher.Specified)
								secondLiteralMatches = MatchResult.SingleElementSequence(currResult);
							else
								yield break;

							foreach (var secondLiteralMatches1 in secondLiteralMatches)
							{
								currResult = secondLiteralMatches1;
								yield return currResult;
							}
						}
					}

				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsCommonQuoteOptionalYes _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FirstLiteral` :");
				this.FirstLiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SecondLiteral` :");
				this.SecondLiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Matches a node with one required compound property, Minutes. Both matching paths
		/// delegate to the single sub-matcher, so the node matches exactly when Minutes does.
		/// </summary>
		public class TdsCommonSleepMatcher : BaseTypeMatcher
		{
			public TdsCommonSleepMatcher(IMatcher MinutesPropMatcher)
			{
				this.MinutesPropMatcher = MinutesPropMatcher;
			}

			IMatcher MinutesPropMatcher;
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonSleep val)
				{
					IMatchResult matches = new MatchResult(true);
					var minutesMatches = MinutesPropMatcher.MatchCompound(val.Minutes);

					if (!minutesMatches.Success)
						return minutesMatches;

					matches = matches.Combine(minutesMatches);

					return matches;
				}
				else return MatchResult.Fail;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currResult = currBs;
				if (compound is TdsCommonSleep val)
				{
					var minutesMatches = MinutesPropMatcher.MultiMatchCompound(val.Minutes, currResult, ctxt);
					// One result is yielded per Minutes alternative, so the output count equals
					// that of the sub-matcher.
					foreach (var minutesMatches1 in minutesMatches)
					{
						currResult = minutesMatches1;
						yield return currResult;
					}

				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsCommonSleep _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Minutes` :");
				this.MinutesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Has the same shape as the sleep matcher, applied to the required Hours compound.
		/// </summary>
		public class TdsCommonTenacityMatcher : BaseTypeMatcher
		{
			public TdsCommonTenacityMatcher(IMatcher HoursPropMatcher)
			{
				this.HoursPropMatcher = HoursPropMatcher;
			}

			IMatcher HoursPropMatcher;
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonTenacity val)
				{
					IMatchResult matches = new MatchResult(true);
					var hoursMatches = HoursPropMatcher.MatchCompound(val.Hours);

					if (!hoursMatches.Success)
						return hoursMatches;

					matches = matches.Combine(hoursMatches);

					return matches;
				}
				else return MatchResult.Fail;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currResult = currBs;
				if (compound is TdsCommonTenacity val)
				{
					var hoursMatches = HoursPropMatcher.MultiMatchCompound(val.Hours, currResult, ctxt);
					foreach (var hoursMatches1 in hoursMatches)
					{
						currResult = hoursMatches1;
						yield return currResult;
					}

				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsCommonTenacity _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Hours` :");
				this.HoursPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Pairs a required atom Keyword with an optional compound LiteralValue. A node without
		/// LiteralValue matches only when the matcher's Specified flag is false.
		/// </summary>
		public class TdsCommonTrimLeadingTrailingBothMatcher : BaseTypeMatcher
		{
			public TdsCommonTrimLeadingTrailingBothMatcher(IMatcher KeywordPropMatcher, OptionMatcher LiteralValuePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.LiteralValuePropMatcher = LiteralValuePropMatcher;
			}

			IMatcher KeywordPropMatcher;
			OptionMatcher LiteralValuePropMatcher;
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonTrimLeadingTrailingBoth val)
				{
					IMatchResult matches = new MatchResult(true);
					var keywordMatches = KeywordPropMatcher.MatchAtom(val.Keyword);

					if (!keywordMatches.Success)
						return keywordMatches;

					matches = matches.Combine(keywordMatches);
					IMatchResult literalValueMatches;

					if (val.LiteralValue.HasValue && LiteralValuePropMatcher.Specified)
						literalValueMatches = LiteralValuePropMatcher.Matcher.MatchCompound(val.LiteralValue.Value);
					else if (!val.LiteralValue.HasValue && !LiteralValuePropMatcher.Specified)
						literalValueMatches = new MatchResult(true);
					else
						literalValueMatches = MatchResult.Fail;

					if (!literalValueMatches.Success)
						return literalValueMatches;

					matches = matches.Combine(literalValueMatches);

					return matches;
				}
				else return MatchResult.Fail;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currResult = currBs;
				if (compound is TdsCommonTrimLeadingTrailingBoth val)
				{
					var keywordMatches = KeywordPropMatcher.MultiMatchAtom(val.Keyword, currResult, ctxt);
					foreach (var keywordMatches1 in keywordMatches)
					{
						currResult = keywordMatches1;
						IEnumerable<IMatchResult> literalValueMatches;
						// As in the quote matcher, this break fires before any yield because the
						// test ignores the keyword result, so a presence mismatch gives an empty
						// sequence.
						if (val.LiteralValue.HasValue && LiteralValuePropMatcher.Specified)
							literalValueMatches = LiteralValuePropMatcher.Matcher.MultiMatchCompound(val.LiteralValue.Value, currResult, ctxt);
						else if (!val.LiteralValue.HasValue && !LiteralValuePropMatcher.Specified)
							literalValueMatches = MatchResult.SingleElementSequence(currResult);
						else
							break;

						foreach (var literalValueMatches1 in literalValueMatches)
						{
							currResult = literalValueMatches1;
							yield return currResult;
						}
					}

				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsCommonTrimLeadingTrailingBoth _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LiteralValue` :");
				this.LiteralValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Like the quote-no matcher, succeeds on the type test alone and yields the incoming
		/// result once.
		/// </summary>
		public class TdsCommonTrimNoneMatcher : BaseTypeMatcher
		{
			public TdsCommonTrimNoneMatcher()
			{
			}

			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsCommonTrimNone val)
				{
					IMatchResult matches = new MatchResult(true);
					return matches;
				}
				else return MatchResult.Fail;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currResult = currBs;
				if (compound is TdsCommonTrimNone val)
				{
					yield return currResult;
				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsCommonTrimNone _");
				builder.Append(")");
			}

		}

		/// <summary>
		/// Matches a node on its single required Condition compound, which is handed whole to the
		/// condition sub-matcher.
		/// </summary>
		public class TdsContinueIfMatcher : BaseTypeMatcher
		{
			public TdsContinueIfMatcher(IMatcher ConditionPropMatcher)
			{
				this.ConditionPropMatcher = ConditionPropMatcher;
			}

			IMatcher ConditionPropMatcher;
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsContinueIf val)
				{
					IMatchResult matches = new MatchResult(true);
					var conditionMatches = ConditionPropMatcher.MatchCompound(val.Condition);

					if (!conditionMatches.Success)
						return conditionMatches;

					matches = matches.Combine(conditionMatches);

					return matches;
				}
				else return MatchResult.Fail;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currResult = currBs;
				if (compound is TdsContinueIf val)
				{
					// Every Condition alternative becomes one output, carrying whatever bindings
					// the condition matcher added on top of currBs.
					var conditionMatches = ConditionPropMatcher.MultiMatchCompound(val.Condition, currResult, ctxt);
					foreach (var conditionMatches1 in conditionMatches)
					{
						currResult = conditionMatches1;
						yield return currResult;
					}

				}

			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsContinueIf _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Condition` :");
				this.ConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		public partial class TdsContinueIfOrIndicatorsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Takes a ChoiceMatcher, rather than a plain or option matcher, for the
			/// ContinueOrIndicators property and only stores it.
			/// </summary>
			public TdsContinueIfOrIndicatorsMatcher(ChoiceMatcher ContinueOrIndicatorsPropMatcher)
			{
				this.ContinueOrIndicatorsPropMatcher = ContinueOrIndicatorsPropMatcher;
			}

			ChoiceMatcher ContinueOrIndicatorsPropMatcher;
			
		}
	}
}
