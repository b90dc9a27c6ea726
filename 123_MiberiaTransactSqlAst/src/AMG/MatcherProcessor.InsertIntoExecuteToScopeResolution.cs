/*
 * Matchers for T-SQL syntax-tree nodes that test a node's runtime type and then match its
 * properties through sub-matchers supplied to the constructor and kept in fields. Match gives a
 * single result: it starts from a neutral success, combines each property's result in turn and
 * returns the first failing sub-result as it is. MultiMatchCompound lazily enumerates every way
 * the properties can match, passing each result on as the starting bindings for the next property,
 * so the enumeration backtracks through nested loops. GenerateMatchinePattern writes the matcher
 * as parenthesised pattern text, with one "@`_.Prop` :" group per property and groups joined by
 * "&".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{	

		public partial class TSqlInsertIntoExecuteMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields one result per way the Execute property matches, each built on top of currBs;
			/// the Execute matcher decides how many there are.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
			  ICompound compound,
			  IMatchResult currBs,
			  IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				// Because this is an iterator, the type test runs only when the sequence is
				// enumerated; a node of another type gives an empty sequence rather than a failed
				// result.
				if (compound is TSqlInsertIntoExecute)
				{
					TSqlInsertIntoExecute at = (TSqlInsertIntoExecute)compound;
					// The incoming bindings go to the property matcher so that its results extend
					// them; each result is passed through to the caller unchanged.
					foreach (IMatchResult matchResult in ExecutePropMatcher.MultiMatchCompound(at.Execute, prevBs, ctxt))
					{
						prevBs = matchResult;
						yield return prevBs;
					}
				}
			}

			/// <summary>
			/// For a property pattern P the text is "(TSqlInsertIntoExecute _: ((@`_.Execute`
			/// :P)))": three opening parentheses before P and three closing ones after it, which
			/// must stay balanced.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlInsertIntoExecute _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Execute` :");
				this.ExecutePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TSqlInsertIntoValues node by running a sequence matcher over its RowList
		/// elements.
		/// </summary>
		public class TSqlInsertIntoValuesMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher over SqlExpr items, applied to the whole RowList in both Match and
			/// MultiMatchCompound.
			/// </summary>
			private ISeqMatcher<SqlExpr> RowListPropMatcher;

			public TSqlInsertIntoValuesMatcher(
			  ISeqMatcher<SqlExpr> RowListPropMatcher)
			{
				this.RowListPropMatcher = RowListPropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail for any other node type; otherwise returns the RowList
			/// result combined onto an empty success, or the RowList failure itself.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is TSqlInsertIntoValues)
				{
					TSqlInsertIntoValues at = (TSqlInsertIntoValues)compound;
					// Neutral starting result that the property results are combined onto; with no
					// property it would be the result as it stands.
					matchResult = new MatchResult(true);
					IMatchResult matchResult2 = this.RowListPropMatcher.Match(0, at.RowList);
					// The child's own failing result is returned rather than MatchResult.Fail, so
					// the caller gets whatever the child produced.
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}

			/// <summary>
			/// Lazy: each RowList result is yielded as soon as the sequence matcher produces it,
			/// and a wrong node type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
			  ICompound compound,
			  IMatchResult currBs,
			  IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is TSqlInsertIntoValues)
				{
					TSqlInsertIntoValues at = (TSqlInsertIntoValues)compound;
					// The same 0 argument as in Match is passed, along with the caller's bindings,
					// so both paths apply the sequence matcher in the same way.
					foreach (IMatchResult matchResult in this.RowListPropMatcher.MultiMatch(0, at.RowList, prevBs, ctxt))
					{
						prevBs = matchResult;
						yield return prevBs;
					}
				}
			}

			/// <summary>
			/// Same shape as the other single-property patterns, with "_.RowList" as the property
			/// path and the sequence matcher's own text inside.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlInsertIntoValues _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RowList` :");
				this.RowListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TSqlInsertionTargetVariable node through a single compound property,
		/// AtNameExpr.
		/// </summary>
		public class TSqlInsertionTargetVariableMatcher : BaseTypeMatcher
		{
			private IMatcher AtNameExprPropMatcher;

			public TSqlInsertionTargetVariableMatcher(
			  IMatcher AtNameExprPropMatcher)
			{
				this.AtNameExprPropMatcher = AtNameExprPropMatcher;
			}

			/// <summary>
			/// AtNameExpr is matched as a compound (MatchCompound), not as an atom; a failure there
			/// is returned as it is, and a wrong node type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is TSqlInsertionTargetVariable)
				{
					TSqlInsertionTargetVariable at = (TSqlInsertionTargetVariable)compound;
					matchResult = new MatchResult(true);
					IMatchResult matchResult2 = this.AtNameExprPropMatcher.MatchCompound(at.AtNameExpr);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(
			  ICompound compound,
			  IMatchResult currBs,
			  IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is TSqlInsertionTargetVariable)
				{
					TSqlInsertionTargetVariable at = (TSqlInsertionTargetVariable)compound;
					// Every AtNameExpr result extends the caller's bindings and is yielded in the
					// order the property matcher produces it.
					foreach (IMatchResult matchResult in AtNameExprPropMatcher.MultiMatchCompound(at.AtNameExpr, prevBs, ctxt))
					{
						prevBs = matchResult;
						yield return prevBs;
					}
				}
			}

			/// <summary>
			/// Writes "(TSqlInsertionTargetVariable _: ((@`_.AtNameExpr` :" then the property
			/// pattern and three closing parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlInsertionTargetVariable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AtNameExpr` :");
				this.AtNameExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TSqlAtName node: Name is always required, while Dot and RightName are optional
		/// on the node and are checked through OptionMatchers that record whether the pattern
		/// expects them.
		/// </summary>
		public class TSqlAtNameMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			/// <summary>
			/// OptionMatcher pairs a Specified flag with the Matcher to use when it is set; Matcher
			/// is read only after Specified has been checked.
			/// </summary>
			private OptionMatcher DotPropMatcher;
			private OptionMatcher RightNamePropMatcher;

			public TSqlAtNameMatcher(
			  IMatcher NamePropMatcher,
			  OptionMatcher DotPropMatcher,
			  OptionMatcher RightNamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.DotPropMatcher = DotPropMatcher;
				this.RightNamePropMatcher = RightNamePropMatcher;
			}

			/// <summary>
			/// Checks Name, then Dot, then RightName, stopping at the first failure; Name and Dot
			/// are matched as atoms and RightName as a compound.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is TSqlAtName)
				{
					TSqlAtName at = (TSqlAtName)compound;
					matchResult = new MatchResult(true);
					IMatchResult matchResult2 = this.NamePropMatcher.MatchAtom(at.Name);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
					// Presence rule: the node value and the pattern must both be present (then the
					// sub-matcher decides) or both absent (trivial success). For example, a node
					// with a Dot against a pattern whose Dot is not specified goes to the last
					// branch and fails.
					if (at.Dot.HasValue && this.DotPropMatcher.Specified)
					{
						matchResult2 = this.DotPropMatcher.Matcher.MatchAtom(at.Dot.Value);
					}
					else if (!at.Dot.HasValue && !this.DotPropMatcher.Specified)
					{
						matchResult2 = new MatchResult(true);
					}
					else
					{
						matchResult2 = MatchResult.Fail;
					}
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
					// Same presence rule as for Dot, but RightName's value is matched as a
					// compound; a RightName present on only one side makes the whole match fail.
					if (at.RightName.HasValue && this.RightNamePropMatcher.Specified)
					{
						matchResult2 = this.RightNamePropMatcher.Matcher.MatchCompound(at.RightName.Value);
					}
					else if (!at.RightName.HasValue && !this.RightNamePropMatcher.Specified)
					{
						matchResult2 = new MatchResult(true);
					}
					else
					{
						matchResult2 = MatchResult.Fail;
					}
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}

			/// <summary>
			/// Three nested loops: for each Name result, each Dot result and then each RightName
			/// result are enumerated, so with 2 Name results, 1 Dot result and 3 RightName results
			/// each, up to 6 results are yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
			  ICompound compound,
			  IMatchResult currBs,
			  IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is TSqlAtName)
				{
					TSqlAtName at = (TSqlAtName)compound;
                    // prevBs carries the bindings from the enclosing level into the next
                    // property's matcher, so later properties only see results consistent with
                    // earlier ones.
                    foreach (IMatchResult matchResult2 in this.NamePropMatcher.MultiMatchAtom(at.Name, prevBs, ctxt))
                    {
                        IEnumerable<IMatchResult> matchResults;
                        prevBs = matchResult2;
                        // When Dot is absent on both sides, the current result is wrapped as a
                        // one-element sequence so the loop below still runs once. A presence
                        // mismatch leaves the outer loop, and since the check does not depend on
                        // the Name result, nothing is yielded at all.
                        if (at.Dot.HasValue && this.DotPropMatcher.Specified)
                        {
                            matchResults = this.DotPropMatcher.Matcher.MultiMatchAtom(at.Dot.Value, prevBs, ctxt);
                        }
                        else if (!at.Dot.HasValue && !this.DotPropMatcher.Specified)
                        {
                            matchResults = MatchResult.SingleElementSequence(prevBs);
                        }
                        else
                            break;

                        foreach (var matchResult in matchResults)
                        {
                            IEnumerable<IMatchResult> matchResults1;
                            prevBs = matchResult;
                            // Presence rule again for RightName; a mismatch ends the whole
                            // enumeration with yield break, which for the same reason means no
                            // result is yielded.
                            if (at.RightName.HasValue && this.RightNamePropMatcher.Specified)
                            {
                                matchResults1 = this.RightNamePropMatcher.Matcher.MultiMatchCompound(at.RightName.Value, prevBs, ctxt);
                            }
                            else if (!at.RightName.HasValue && !this.RightNamePropMatcher.Specified)
                            {
                                matchResults1 = MatchResult.SingleElementSequence(prevBs);
                            }
                            else
                                yield break;

                            // Only results that have passed all three properties reach the caller.
                            foreach (var matchResult1 in matchResults1)
                            {
                                prevBs = matchResult1;
                                yield return prevBs;
                            }
                        }
                    }
                }
			}

			/// <summary>
			/// Property groups are joined by "&amp;", so the text reads "(TSqlAtName _: ((@`_.Name`
			/// :N)&amp;(@`_.Dot` :D)&amp;(@`_.RightName` :R)))"; the OptionMatchers write their own
			/// text for D and R.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlAtName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Dot` :");
				this.DotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RightName` :");
				this.RightNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TSqlDotSimpleName node by matching its Name as an atom; the other node types
		/// listed in this file follow the same single-property shape as this one.
		/// </summary>
		public class TSqlDotSimpleNameMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;

			public TSqlDotSimpleNameMatcher(
			  IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is TSqlDotSimpleName)
				{
					TSqlDotSimpleName at = (TSqlDotSimpleName)compound;
					matchResult = new MatchResult(true);
					IMatchResult matchResult2 = this.NamePropMatcher.MatchAtom(at.Name);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(
			  ICompound compound,
			  IMatchResult currBs,
			  IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is TSqlDotSimpleName)
				{
					TSqlDotSimpleName at = (TSqlDotSimpleName)compound;
					// Each atom result extends the caller's bindings; a wrong node type yields an
					// empty sequence.
					foreach (IMatchResult matchResult in this.NamePropMatcher.MultiMatchAtom(at.Name, prevBs, ctxt))
					{
						prevBs = matchResult;
						yield return prevBs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlDotSimpleName _");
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
		/// Matches a TSqlSysName node through its Name atom, the same way as the dot-name matcher
		/// above.
		/// </summary>
		public class TSqlSysNameMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			public TSqlSysNameMatcher(IMatcher NamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is TSqlSysName)
				{
					TSqlSysName at = (TSqlSysName)compound;
					matchResult = new MatchResult(true);
					// A failing Name result is returned directly; on success it is combined onto
					// the neutral starting result.
					IMatchResult matchResult2 = this.NamePropMatcher.MatchAtom(at.Name);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(
			  ICompound compound,
			  IMatchResult currBs,
			  IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is TSqlSysName)
				{
					TSqlSysName at = (TSqlSysName)compound;
					foreach (IMatchResult matchResult in this.NamePropMatcher.MultiMatchAtom(at.Name, prevBs, ctxt))
					{
						prevBs = matchResult;
						yield return prevBs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlSysName _");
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
		/// Matches a TSqlLegacyNotGt node through its Left and Right compound operands; the three
		/// comparison matchers that follow have the same structure, differing only in node type.
		/// </summary>
		public class TSqlLegacyNotGtMatcher : BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;

			public TSqlLegacyNotGtMatcher(
			  IMatcher LeftPropMatcher,
			  IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Left is matched before Right, and Right is never tried when Left fails, so the
			/// result reported is the first failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is TSqlLegacyNotGt)
				{
					TSqlLegacyNotGt at = (TSqlLegacyNotGt)compound;
					matchResult = new MatchResult(true);
					IMatchResult matchResult2 = this.LeftPropMatcher.MatchCompound(at.Left);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
					matchResult2 = this.RightPropMatcher.MatchCompound(at.Right);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(
			  ICompound compound,
			  IMatchResult currBs,
			  IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is TSqlLegacyNotGt)
				{
					TSqlLegacyNotGt at = (TSqlLegacyNotGt)compound;
					// Right is matched once for each Left result, starting from that Left result's
					// bindings; with 2 Left results and 3 Right results each, 6 combined results
					// are yielded, in Left-major order.
					foreach (IMatchResult matchResult1 in LeftPropMatcher.MultiMatchCompound(at.Left, prevBs, ctxt))
					{
						// Reset from the outer loop variable on each pass, so the inner loop's
						// reassignments do not carry over into the next Left result.
						prevBs = matchResult1;
						foreach (IMatchResult matchResult2 in RightPropMatcher.MultiMatchCompound(at.Right, prevBs, ctxt))
						{
							prevBs = matchResult2;
							yield return prevBs;
						}
					}
				}
			}

			/// <summary>
			/// Two property groups joined by "&amp;": "(TSqlLegacyNotGt _: ((@`_.Left`
			/// :L)&amp;(@`_.Right` :R)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlLegacyNotGt _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				this.LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Right` :");
				this.RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same Left-then-Right matching as the matcher above, for TSqlLegacyNotLt nodes.
		/// </summary>
		public class TSqlLegacyNotLtMatcher : BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;

			public TSqlLegacyNotLtMatcher(
			  IMatcher LeftPropMatcher,
			  IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is TSqlLegacyNotLt)
				{
					TSqlLegacyNotLt at = (TSqlLegacyNotLt)compound;
					matchResult = new MatchResult(true);
					IMatchResult matchResult2 = this.LeftPropMatcher.MatchCompound(at.Left);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
					matchResult2 = this.RightPropMatcher.MatchCompound(at.Right);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(
			  ICompound compound,
			  IMatchResult currBs,
			  IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is TSqlLegacyNotLt)
				{
					TSqlLegacyNotLt at = (TSqlLegacyNotLt)compound;
					// Nested enumeration: every Right result is built on the Left result that came
					// before it.
					foreach (IMatchResult matchResult1 in LeftPropMatcher.MultiMatchCompound(at.Left, prevBs, ctxt))
					{
						prevBs = matchResult1;
						foreach (IMatchResult matchResult2 in RightPropMatcher.MultiMatchCompound(at.Right, prevBs, ctxt))
						{
							prevBs = matchResult2;
							yield return prevBs;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlLegacyNotLt _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				this.LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Right` :");
				this.RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same two-operand structure, for TSqlNotGreaterThan nodes.
		/// </summary>
		public class TSqlNotGreaterThanMatcher : BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;

			public TSqlNotGreaterThanMatcher(
			  IMatcher LeftPropMatcher,
			  IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is TSqlNotGreaterThan)
				{
					TSqlNotGreaterThan at = (TSqlNotGreaterThan)compound;
					matchResult = new MatchResult(true);
					IMatchResult matchResult2 = this.LeftPropMatcher.MatchCompound(at.Left);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
					matchResult2 = this.RightPropMatcher.MatchCompound(at.Right);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(
			  ICompound compound,
			  IMatchResult currBs,
			  IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is TSqlNotGreaterThan)
				{
					TSqlNotGreaterThan at = (TSqlNotGreaterThan)compound;
					// Yields Left×Right combinations lazily; an empty Left sequence yields
					// nothing, and Right is never consulted.
					foreach (IMatchResult matchResult1 in LeftPropMatcher.MultiMatchCompound(at.Left, prevBs, ctxt))
					{
						prevBs = matchResult1;
						foreach (IMatchResult matchResult2 in RightPropMatcher.MultiMatchCompound(at.Right, prevBs, ctxt))
						{
							prevBs = matchResult2;
							yield return prevBs;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlNotGreaterThan _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				this.LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Right` :");
				this.RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same two-operand structure, for TSqlNotLessThan nodes.
		/// </summary>
		public class TSqlNotLessThanMatcher : BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;

			public TSqlNotLessThanMatcher(
			  IMatcher LeftPropMatcher,
			  IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is TSqlNotLessThan)
				{
					TSqlNotLessThan at = (TSqlNotLessThan)compound;
					matchResult = new MatchResult(true);
					IMatchResult matchResult2 = this.LeftPropMatcher.MatchCompound(at.Left);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
					matchResult2 = this.RightPropMatcher.MatchCompound(at.Right);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(
			  ICompound compound,
			  IMatchResult currBs,
			  IMatchContext ctxt)
			{
				IMatchResult prevBs = currBs;
				if (compound is TSqlNotLessThan)
				{
					TSqlNotLessThan at = (TSqlNotLessThan)compound;
					// prevBs is set to each Left result before the Right matcher runs, so both
					// operands' bindings end up in each yielded result.
					foreach (IMatchResult matchResult1 in LeftPropMatcher.MultiMatchCompound(at.Left, prevBs, ctxt))
					{
						prevBs = matchResult1;
						foreach (IMatchResult matchResult2 in RightPropMatcher.MultiMatchCompound(at.Right, prevBs, ctxt))
						{
							prevBs = matchResult2;
							yield return prevBs;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlNotLessThan _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				this.LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Right` :");
				this.RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class TSqlScopeResolutionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matchers for the Left and Right operands of a TSqlScopeResolution node, set once
			/// in the constructor.
			/// </summary>
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;

			public TSqlScopeResolutionMatcher(
			  IMatcher LeftPropMatcher,
			  IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}

			/// <summary>
			/// Single-result match: wrong type gives MatchResult.Fail; otherwise Left and then
			/// Right are matched as compounds, and the first failing sub-result is returned as it
			/// is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult matchResult;
				if (compound is TSqlScopeResolution)
				{
					TSqlScopeResolution at = (TSqlScopeResolution)compound;
					matchResult = new MatchResult(true);
					IMatchResult matchResult2 = this.LeftPropMatcher.MatchCompound(at.Left);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
					matchResult2 = this.RightPropMatcher.MatchCompound(at.Right);
					if (!matchResult2.Success)
					{
						return matchResult2;
					}
					matchResult = matchResult.Combine(matchResult2);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}
		}
	}
}
