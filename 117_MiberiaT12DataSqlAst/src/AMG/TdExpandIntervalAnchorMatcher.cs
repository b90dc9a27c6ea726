/*
 * Matches a TdExpandIntervalAnchor node by an optional atom-valued Period and a required compound
 * Expression. Period is checked first, then Expression. Match combines both property results into
 * one, stopping at the first failure. MultiMatchCompound nests the two searches, so each Period
 * continuation is fed into the Expression matcher. GenerateMatchinePattern writes both
 * sub-patterns joined by &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using static Zenletia.Common.Tools.Matching.MatchResult;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public class TdExpandIntervalAnchorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional: its Specified flag must agree with whether the node's Period has a value.
            /// Period is an atom, so the atom match methods are used on it.
            /// </summary>
            private OptionMatcher PeriodPropMatcher;
            /// <summary>
            /// Required: applied directly to node.Expression with no presence check.
            /// </summary>
            private IMatcher ExpressionPropMatcher;

            public TdExpandIntervalAnchorMatcher(OptionMatcher PeriodPropMatcher, IMatcher ExpressionPropMatcher)
            {
                this.PeriodPropMatcher = PeriodPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdExpandIntervalAnchor)
                {
                    IMatchResult propResult;
                    TdExpandIntervalAnchor node = ((TdExpandIntervalAnchor)(compound));
                    result = new MatchResult(true);
                    // Present-with-specified delegates to MatchAtom. Absent-with-unspecified
                    // succeeds. A mismatch fails before Expression is looked at.
                    if (node.Period.HasValue && this.PeriodPropMatcher.Specified)
                    {
                        propResult = this.PeriodPropMatcher.Matcher.MatchAtom(node.Period.Value);
                    }
                    else if (!node.Period.HasValue && !this.PeriodPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = Fail;
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Reached only after Period succeeded. A failure here is returned at once,
                    // discarding the Period result already combined.
                    propResult = this.ExpressionPropMatcher.MatchCompound(node.Expression);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                }
                else
                {
                    result = Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields one result for each pair of Period and Expression continuations. For example,
            /// 2 Period matches that each allow 3 Expression matches give 6 yields. Each Expression
            /// search starts from the Period result it was reached through.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                if (compound is TdExpandIntervalAnchor)
                {
                    TdExpandIntervalAnchor node = ((TdExpandIntervalAnchor)(compound));
                    IEnumerable<IMatchResult> periodMatches;
                    if (node.Period.HasValue && this.PeriodPropMatcher.Specified)
                    {
                        periodMatches = this.PeriodPropMatcher.Matcher.MultiMatchAtom(node.Period.Value, current, ctxt);
                    }
                    else if (!node.Period.HasValue && !this.PeriodPropMatcher.Specified)
                    {
                        periodMatches = SingleElementSequence(current);
                    }
                    else
                    {
                        // The presence check depends only on the node and the matcher, never on
                        // current, so a mismatch yields nothing at all.
                        yield break;
                    }
                    // When both sides lack Period, this loop runs once with currBs, so Expression
                    // is matched from the caller's starting result.
                    foreach (IMatchResult periodMatch in periodMatches)
                    {
                        current = periodMatch;
                        foreach (IMatchResult expressionMatch in this.ExpressionPropMatcher.MultiMatchCompound(node.Expression, current, ctxt))
                        {
                            current = expressionMatch;
                            yield return current;
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// If the sub-matchers write P and E, the output is (TdExpandIntervalAnchor _:
            /// ((@`_.Period` :P)&amp;(@`_.Expression` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdExpandIntervalAnchor _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append(@"@`_.Period` :");
                this.PeriodPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append(@"@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        }
    }
}
