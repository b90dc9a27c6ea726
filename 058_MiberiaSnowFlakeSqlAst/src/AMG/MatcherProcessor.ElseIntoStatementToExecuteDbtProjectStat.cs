/*
 * Nested matcher classes test whether a syntax-tree node is of one given node type and whether its
 * properties satisfy sub-matchers passed to the constructor. Match returns one result: it checks
 * the runtime type, then each property in a fixed order, stops at the first failing property, and
 * otherwise folds each success into a running result with Combine. MultiMatchCompound takes a
 * starting result and lazily yields every combined result, by nesting one loop per property so
 * each stage starts from the result produced by the stage before it. An OptionMatcher property
 * matches only when the node's value and the matcher's Specified flag are both present or both
 * absent. GenerateMatchinePattern writes the matcher back out as pattern text, where properties
 * are joined with "&".
 */
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
	using System.Text;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.Tools.Matching;
	using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System.Collections.Generic;
	using System.Linq;
	
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        public partial class SfElseIntoStatementMatcher : BaseTypeMatcher
        {
			/// <summary>
			/// Writes "(SfElseIntoStatement _: ((@`_.InsertIntoValues` :" then the sub-matcher's
			/// own text, then three closing parentheses; the three closers balance the "(", ": ("
			/// and "(" opened before the sub-pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfElseIntoStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.InsertIntoValues` :");
				this.InsertIntoValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
        }

        /// <summary>
        /// Matches SfErrorStateCondition on four properties in the order SqlState, Equal, Value,
        /// StateCode; the first three are optional and StateCode is required.
        /// </summary>
        public class SfErrorStateConditionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher carries a Specified flag, and its inner Matcher is consulted only
            /// when Specified is set and the node also has a value.
            /// </summary>
            private OptionMatcher SqlStatePropMatcher;
            private OptionMatcher EqualPropMatcher;
            private OptionMatcher ValuePropMatcher;
            private IMatcher StateCodePropMatcher;

            /// <summary>
            /// Stores the four sub-matchers exactly as given; the constructor does no null checks
            /// and makes no copies.
            /// </summary>
            public SfErrorStateConditionMatcher(OptionMatcher SqlStatePropMatcher, OptionMatcher EqualPropMatcher, OptionMatcher ValuePropMatcher, IMatcher StateCodePropMatcher)
			{
				this.SqlStatePropMatcher = SqlStatePropMatcher;
				this.EqualPropMatcher = EqualPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
				this.StateCodePropMatcher = StateCodePropMatcher;
			}

			/// <summary>
			/// Any compound that is not an SfErrorStateCondition fails at once, without any
			/// property being checked.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfErrorStateCondition o)
				{
					result = new MatchResult(true);
					IMatchResult subResult;
					// Three presence cases decide the result. If the node has a SqlState and the
					// matcher is specified, the inner matcher judges the value. If neither has
					// one, the step passes. If only one of them has one, the step fails.
					if (o.SqlState.HasValue && SqlStatePropMatcher.Specified)
					{
						subResult = SqlStatePropMatcher.Matcher.MatchAtom(o.SqlState.Value);
					}
					else if (!o.SqlState.HasValue && !SqlStatePropMatcher.Specified)
					{
						subResult = new MatchResult(true);
					}
					else
					{
						subResult = MatchResult.Fail;
					}
					// The failing sub-result itself is returned, not the running result, and the
					// remaining properties are not tested.
					if (!subResult.Success)
					{
						return subResult;
					}
					// Folds this property's success into the running result, so the returned value
					// reflects every property checked so far.
					result = result.Combine(subResult);
					if (o.Equal.HasValue && EqualPropMatcher.Specified)
					{
						subResult = EqualPropMatcher.Matcher.MatchAtom(o.Equal.Value);
					}
					else if (!o.Equal.HasValue && !EqualPropMatcher.Specified)
					{
						subResult = new MatchResult(true);
					}
					else
					{
						subResult = MatchResult.Fail;
					}
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
					if (o.Value.HasValue && ValuePropMatcher.Specified)
					{
						subResult = ValuePropMatcher.Matcher.MatchAtom(o.Value.Value);
					}
					else if (!o.Value.HasValue && !ValuePropMatcher.Specified)
					{
						subResult = new MatchResult(true);
					}
					else
					{
						subResult = MatchResult.Fail;
					}
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
					// StateCode has no presence check: it is always handed to its matcher as a
					// compound, even when the node's value could be empty.
					subResult = StateCodePropMatcher.MatchCompound(o.StateCode);
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
				}
				else
				{
					// A wrong node type gives the shared Fail result.
					result = MatchResult.Fail;
				}
				return result;
			}

            /// <summary>
            /// An iterator, so nothing runs until it is enumerated. Every yielded result extends
            /// currBs through all four properties. A non-matching node type yields nothing. The
            /// number of results is the product of each stage's count: for example, two SqlState
            /// results times one result each for the later stages gives two yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is SfErrorStateCondition o)
				{
					IEnumerable<IMatchResult> subResults;
					if (o.SqlState.HasValue && SqlStatePropMatcher.Specified)
					{
						subResults = SqlStatePropMatcher.Matcher.MultiMatchAtom(o.SqlState.Value, currentResult, ctxt);
					}
					else if (!o.SqlState.HasValue && !SqlStatePropMatcher.Specified)
					{
						// With no SqlState on either side, currentResult is passed on unchanged so
						// the Equal stage starts from it.
						subResults = MatchResult.SingleElementSequence(currentResult);
					}
					else
					{
						// A presence mismatch ends the whole enumeration with no results.
						yield break;
					}
					foreach (var subResult in subResults)
					{
						// Reassigning subResults below does not disturb this foreach, because the
						// loop already holds its own enumerator.
						currentResult = subResult;
						if (o.Equal.HasValue && EqualPropMatcher.Specified)
						{
							subResults = EqualPropMatcher.Matcher.MultiMatchAtom(o.Equal.Value, currentResult, ctxt);
						}
						else if (!o.Equal.HasValue && !EqualPropMatcher.Specified)
						{
							subResults = MatchResult.SingleElementSequence(currentResult);
						}
						else
						{
							// The Equal presence check does not depend on the SqlState result, so
							// on a mismatch it stops on the first pass, before anything has been
							// yielded.
							yield break;
						}
						foreach (var subResult1 in subResults)
						{
							currentResult = subResult1;
							if (o.Value.HasValue && ValuePropMatcher.Specified)
							{
								subResults = ValuePropMatcher.Matcher.MultiMatchAtom(o.Value.Value, currentResult, ctxt);
							}
							else if (!o.Value.HasValue && !ValuePropMatcher.Specified)
							{
								subResults = MatchResult.SingleElementSequence(currentResult);
							}
							else
							{
								yield break;
							}
							foreach (var subResult2 in subResults)
							{
								currentResult = subResult2;
								// The innermost stage matches the required StateCode, and each of
								// its results is a complete match over all four properties.
								foreach (var subResult3 in StateCodePropMatcher.MultiMatchCompound(o.StateCode, currentResult, ctxt))
								{
									currentResult = subResult3;
									yield return currentResult;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// The output has the shape "(SfErrorStateCondition _: ((@`_.SqlState`
			/// :…)&amp;(@`_.Equal` :…)&amp;(@`_.Value` :…)&amp;(@`_.StateCode` :…)))", with each
			/// "…" written by the corresponding sub-matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfErrorStateCondition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SqlState` :");
				this.SqlStatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Equal` :");
				this.EqualPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				this.ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StateCode` :");
				this.StateCodePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
        }

        /// <summary>
        /// Matches SfErrorTableName on its single required Name property.
        /// </summary>
        public class SfErrorTableNameMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
        
            public SfErrorTableNameMatcher(IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}

			/// <summary>
			/// The result is success combined with the Name result, or the failing Name result
			/// itself, or Fail for a wrong node type.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfErrorTableName o)
				{
					result = new MatchResult(true);
					var subResult = NamePropMatcher.MatchCompound(o.Name);
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

            /// <summary>
            /// Yields one result for each Name match, each extended from currBs. A wrong node type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is SfErrorTableName o)
				{
					foreach (var subResult in NamePropMatcher.MultiMatchCompound(o.Name, currentResult, ctxt))
					{
						currentResult = subResult;
						yield return currentResult;
					}
				}
			}

			/// <summary>
			/// Writes "(SfErrorTableName _: ((@`_.Name` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfErrorTableName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
        }

        /// <summary>
        /// Matches SfExceptionData on two required atom properties, Code and then Message.
        /// </summary>
        public class SfExceptionDataMatcher : BaseTypeMatcher
        {
            private IMatcher CodePropMatcher;
            private IMatcher MessagePropMatcher;
        
            public SfExceptionDataMatcher(IMatcher CodePropMatcher, IMatcher MessagePropMatcher)
			{
				this.CodePropMatcher = CodePropMatcher;
				this.MessagePropMatcher = MessagePropMatcher;
			}

			/// <summary>
			/// Code is matched first; if it fails, Message is never tested.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfExceptionData o)
				{
					result = new MatchResult(true);
					var subResult = CodePropMatcher.MatchAtom(o.Code);
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
					subResult = MessagePropMatcher.MatchAtom(o.Message);
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

            /// <summary>
            /// For each Code result, Message is matched starting from that result, so the yields
            /// are every Code×Message combination.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is SfExceptionData o)
				{
					foreach (var subResult in CodePropMatcher.MultiMatchAtom(o.Code, currentResult, ctxt))
					{
						currentResult = subResult;
						foreach (var subResult1 in MessagePropMatcher.MultiMatchAtom(o.Message, currentResult, ctxt))
						{
							currentResult = subResult1;
							yield return currentResult;
						}
					}
				}
			}

			/// <summary>
			/// Writes the Code and Message sub-patterns joined with "&amp;" inside the
			/// SfExceptionData wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfExceptionData _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Code` :");
				this.CodePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Message` :");
				this.MessagePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
        }

        /// <summary>
        /// Matches SfExceptionDeclaration on a required Name and an optional Data. Both are
        /// compounds, so MatchCompound is used rather than MatchAtom.
        /// </summary>
        public class SfExceptionDeclarationMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private OptionMatcher DataPropMatcher;
        
            public SfExceptionDeclarationMatcher(IMatcher NamePropMatcher, OptionMatcher DataPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.DataPropMatcher = DataPropMatcher;
			}

			/// <summary>
			/// Name is checked first; Data then follows the same three-way presence rule as other
			/// optional properties.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfExceptionDeclaration o)
				{
					result = new MatchResult(true);
					var subResult = NamePropMatcher.MatchCompound(o.Name);
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
					// Data is a compound, so the inner matcher's MatchCompound is called on the
					// node's value.
					if (o.Data.HasValue && DataPropMatcher.Specified)
					{
						subResult = DataPropMatcher.Matcher.MatchCompound(o.Data.Value);
					}
					else if (!o.Data.HasValue && !DataPropMatcher.Specified)
					{
						subResult = new MatchResult(true);
					}
					else
					{
						subResult = MatchResult.Fail;
					}
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

            /// <summary>
            /// Each Name result seeds the Data stage. Data results, or the unchanged result when
            /// neither side has Data, are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is SfExceptionDeclaration o)
				{
					foreach (var subResult in NamePropMatcher.MultiMatchCompound(o.Name, currentResult, ctxt))
					{
						currentResult = subResult;
						IEnumerable<IMatchResult> subResults;
						if (o.Data.HasValue && DataPropMatcher.Specified)
						{
							subResults = DataPropMatcher.Matcher.MultiMatchCompound(o.Data.Value, currentResult,
								ctxt);
						}
						else if (!o.Data.HasValue && !DataPropMatcher.Specified)
						{
							subResults = MatchResult.SingleElementSequence(currentResult);
						}
						else
						{
							// Leaving the Name loop ends the iterator, with the same effect as
							// yield break elsewhere. The Data presence check does not depend on
							// the Name result, so a mismatch stops on the first Name result.
							break;
						}
						foreach (var subResult1 in subResults)
						{
							currentResult = subResult1;
							yield return currentResult;
						}
					}
				}
			}

			/// <summary>
			/// Writes the Name and Data sub-patterns joined with "&amp;" inside the
			/// SfExceptionDeclaration wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfExceptionDeclaration _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Data` :");
				this.DataPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
        }

        /// <summary>
        /// Matches SfExceptionHandler on five properties in the order When, Condition,
        /// ContinueOrExit, Then, Statements. Condition and Statements are sequences matched by
        /// ISeqMatcher; the other three are optional.
        /// </summary>
        public class SfExceptionHandlerMatcher : BaseTypeMatcher
        {
            private OptionMatcher WhenPropMatcher;
            private ISeqMatcher<SqlExceptionCondition> ConditionPropMatcher;
            private OptionMatcher ContinueOrExitPropMatcher;
            private OptionMatcher ThenPropMatcher;
            private ISeqMatcher<ISqlStatement> StatementsPropMatcher;
        
            public SfExceptionHandlerMatcher(OptionMatcher WhenPropMatcher, ISeqMatcher<SqlExceptionCondition> ConditionPropMatcher, OptionMatcher ContinueOrExitPropMatcher, OptionMatcher ThenPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher)
			{
				this.WhenPropMatcher = WhenPropMatcher;
				this.ConditionPropMatcher = ConditionPropMatcher;
				this.ContinueOrExitPropMatcher = ContinueOrExitPropMatcher;
				this.ThenPropMatcher = ThenPropMatcher;
				this.StatementsPropMatcher = StatementsPropMatcher;
			}

			/// <summary>
			/// When and Then are optional atoms and ContinueOrExit is an optional compound; the two
			/// sequences are always matched.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfExceptionHandler o)
				{
					result = new MatchResult(true);
					IMatchResult subResult;
					if (o.When.HasValue && WhenPropMatcher.Specified)
					{
						subResult = WhenPropMatcher.Matcher.MatchAtom(o.When.Value);
					}
					else if (!o.When.HasValue && !WhenPropMatcher.Specified)
					{
						subResult = new MatchResult(true);
					}
					else
					{
						subResult = MatchResult.Fail;
					}
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
					// The Condition list is handed to the sequence matcher starting at index 0.
					subResult = ConditionPropMatcher.Match(0, o.Condition);
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
					if (o.ContinueOrExit.HasValue && ContinueOrExitPropMatcher.Specified)
					{
						// ContinueOrExit is matched as a compound, unlike the atom properties When
						// and Then.
						subResult = ContinueOrExitPropMatcher.Matcher.MatchCompound(o.ContinueOrExit.Value);
					}
					else if (!o.ContinueOrExit.HasValue && !ContinueOrExitPropMatcher.Specified)
					{
						subResult = new MatchResult(true);
					}
					else
					{
						subResult = MatchResult.Fail;
					}
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
					if (o.Then.HasValue && ThenPropMatcher.Specified)
					{
						subResult = ThenPropMatcher.Matcher.MatchAtom(o.Then.Value);
					}
					else if (!o.Then.HasValue && !ThenPropMatcher.Specified)
					{
						subResult = new MatchResult(true);
					}
					else
					{
						subResult = MatchResult.Fail;
					}
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
					// Statements is the last check, and its sequence matching also starts at index
					// 0.
					subResult = StatementsPropMatcher.Match(0, o.Statements);
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

            /// <summary>
            /// Nests five stages in property order, so each result yielded has passed When,
            /// Condition, ContinueOrExit, Then and Statements, each stage continuing from the
            /// previous stage's result. If the Condition sequence matcher yields nothing, the later
            /// presence checks are never reached and nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is SfExceptionHandler o)
				{
					IEnumerable<IMatchResult> subResults;
					if (o.When.HasValue && WhenPropMatcher.Specified)
					{
						subResults = WhenPropMatcher.Matcher.MultiMatchAtom(o.When.Value, currentResult, ctxt);
					}
					else if (!o.When.HasValue && !WhenPropMatcher.Specified)
					{
						subResults = MatchResult.SingleElementSequence(currentResult);
					}
					else
					{
						yield break;
					}
					foreach (var subResult in subResults)
					{
						currentResult = subResult;
						// MultiMatch may yield several ways of matching the Condition list, and
						// each one is carried into the later stages separately.
						foreach (var subResult1 in ConditionPropMatcher.MultiMatch(0, o.Condition, currentResult,
							ctxt))
						{
							currentResult = subResult1;
							if (o.ContinueOrExit.HasValue && ContinueOrExitPropMatcher.Specified)
							{
								subResults = ContinueOrExitPropMatcher.Matcher.MultiMatchCompound(
									o.ContinueOrExit.Value, currentResult, ctxt);
							}
							else if (!o.ContinueOrExit.HasValue && !ContinueOrExitPropMatcher.Specified)
							{
								subResults = MatchResult.SingleElementSequence(currentResult);
							}
							else
							{
								// The presence checks on ContinueOrExit and Then end the whole
								// enumeration, including any outer alternatives not yet tried.
								yield break;
							}
							foreach (var subResult2 in subResults)
							{
								currentResult = subResult2;
								if (o.Then.HasValue && ThenPropMatcher.Specified)
								{
									subResults = ThenPropMatcher.Matcher.MultiMatchAtom(o.Then.Value, currentResult,
										ctxt);
								}
								else if (!o.Then.HasValue && !ThenPropMatcher.Specified)
								{
									subResults = MatchResult.SingleElementSequence(currentResult);
								}
								else
								{
									yield break;
								}
								foreach (var subResult3 in subResults)
								{
									currentResult = subResult3;
									// The Statements sequence is the innermost stage, and each of
									// its results is yielded as a full match.
									foreach (var subResult4 in StatementsPropMatcher.MultiMatch(0, o.Statements,
										currentResult, ctxt))
									{
										currentResult = subResult4;
										yield return currentResult;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the five property sub-patterns, in matching order and joined with "&amp;",
			/// inside the SfExceptionHandler wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfExceptionHandler _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.When` :");
				this.WhenPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Condition` :");
				this.ConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ContinueOrExit` :");
				this.ContinueOrExitPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Then` :");
				this.ThenPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Statements` :");
				this.StatementsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
        }

        /// <summary>
        /// Matches SfExceptionOther by node type alone; it has no properties and so no
        /// sub-matchers.
        /// </summary>
        public class SfExceptionOtherMatcher : BaseTypeMatcher
        {
            public SfExceptionOtherMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfExceptionOther)
				{
					result = new MatchResult(true);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

            /// <summary>
            /// On a matching type, currBs is yielded once and unchanged; otherwise nothing is
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if (compound is SfExceptionOther)
				{
					yield return currentResult;
				}
				else
				{
					yield break;
				}
			}

			/// <summary>
			/// Writes "(SfExceptionOther _)" with no property section, since there is nothing to
			/// constrain.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfExceptionOther _");
				builder.Append(")");
			}
        }

        public partial class SfExecuteDbtProjectStatMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private IMatcher ArgumentsClausePropMatcher;
        
            /// <summary>
            /// Stores the Name and ArgumentsClause sub-matchers; both properties are required
            /// compounds.
            /// </summary>
            public SfExecuteDbtProjectStatMatcher(IMatcher NamePropMatcher, IMatcher ArgumentsClausePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.ArgumentsClausePropMatcher = ArgumentsClausePropMatcher;
			}

			/// <summary>
			/// Name is matched before ArgumentsClause, and a failing Name returns its own
			/// sub-result without ArgumentsClause being examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfExecuteDbtProjectStat o)
				{
					result = new MatchResult(true);
					var subResult = NamePropMatcher.MatchCompound(o.Name);
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
					subResult = ArgumentsClausePropMatcher.MatchCompound(o.ArgumentsClause);
					if (!subResult.Success)
					{
						return subResult;
					}
					result = result.Combine(subResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
        }
	}
}
