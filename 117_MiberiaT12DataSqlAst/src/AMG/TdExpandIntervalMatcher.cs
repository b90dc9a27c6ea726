/*
 * Matches a TdExpandInterval node by three properties in a fixed order: a required
 * ExpandIntervalExpression, an optional atom For, and an optional compound PeriodExpr. Match
 * checks them in turn, combining each success into one result and returning the first failure
 * unchanged. MultiMatchCompound nests three loops in the same order, so every result that is
 * yielded has passed through all three matchers. GenerateMatchinePattern writes the three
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

        public class TdExpandIntervalMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required: applied to every TdExpandInterval without a presence check.
            /// </summary>
            private IMatcher ExpandIntervalExpressionPropMatcher;
            /// <summary>
            /// Optional and atom-valued; Specified must agree with whether node.For has a value.
            /// </summary>
            private OptionMatcher ForPropMatcher;
            /// <summary>
            /// Optional and compound-valued; the same presence rule as For.
            /// </summary>
            private OptionMatcher PeriodExprPropMatcher;

            public TdExpandIntervalMatcher(IMatcher ExpandIntervalExpressionPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher PeriodExprPropMatcher)
            {
                this.ExpandIntervalExpressionPropMatcher = ExpandIntervalExpressionPropMatcher;
                this.ForPropMatcher = ForPropMatcher;
                this.PeriodExprPropMatcher = PeriodExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdExpandInterval)
                {
                    IMatchResult propResult;
                    TdExpandInterval node = ((TdExpandInterval)(compound));
                    result = new MatchResult(true);
                    // The required expression is checked first, so a presence mismatch on For or
                    // PeriodExpr is only seen after this succeeds.
                    propResult = this.ExpandIntervalExpressionPropMatcher.MatchCompound(node.ExpandIntervalExpression);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Both present uses MatchAtom; both absent succeeds; a mismatch, such as a For
                    // present on the node with an unspecified matcher, fails.
                    if (node.For.HasValue && this.ForPropMatcher.Specified)
                    {
                        propResult = this.ForPropMatcher.Matcher.MatchAtom(node.For.Value);
                    }
                    else if (!node.For.HasValue && !this.ForPropMatcher.Specified)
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
                    // The same three-way presence rule as For, but delegating to MatchCompound
                    // because PeriodExpr is a compound.
                    if (node.PeriodExpr.HasValue && this.PeriodExprPropMatcher.Specified)
                    {
                        propResult = this.PeriodExprPropMatcher.Matcher.MatchCompound(node.PeriodExpr.Value);
                    }
                    else if (!node.PeriodExpr.HasValue && !this.PeriodExprPropMatcher.Specified)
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
                }
                else
                {
                    result = Fail;
                }
                return result;
            }

            /// <summary>
            /// The results form a cross product along the chain. For example, 2 expression matches
            /// × 1 For match × 3 PeriodExpr matches give 6 yields. Each inner search starts from
            /// the outer result it was reached through.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                if (compound is TdExpandInterval)
                {
                    TdExpandInterval node = ((TdExpandInterval)(compound));
                    // Each expression continuation becomes the starting result for the For check
                    // below.
                    foreach (IMatchResult expressionMatch in this.ExpandIntervalExpressionPropMatcher.MultiMatchCompound(node.ExpandIntervalExpression, current, ctxt))
                    {
                        IEnumerable<IMatchResult> forMatches;
                        current = expressionMatch;
                        if (node.For.HasValue && this.ForPropMatcher.Specified)
                        {
                            forMatches = this.ForPropMatcher.Matcher.MultiMatchAtom(node.For.Value, current, ctxt);
                        }
                        else if (!node.For.HasValue && !this.ForPropMatcher.Specified)
                        {
                            forMatches = SingleElementSequence(current);
                        }
                        else
                        {
                            // Exits the outer loop, and so the method, because the For presence
                            // check fails the same way for every expression match. It fails before
                            // anything is yielded.
                            break;
                        }
                        foreach (IMatchResult forMatch in forMatches)
                        {
                            IEnumerable<IMatchResult> periodExprMatches;
                            current = forMatch;
                            if (node.PeriodExpr.HasValue && this.PeriodExprPropMatcher.Specified)
                            {
                                periodExprMatches = this.PeriodExprPropMatcher.Matcher.MultiMatchCompound(node.PeriodExpr.Value, current, ctxt);
                            }
                            else if (!node.PeriodExpr.HasValue && !this.PeriodExprPropMatcher.Specified)
                            {
                                // A single-element sequence of current lets the innermost loop run
                                // once when both sides lack PeriodExpr, so the result from For
                                // passes straight through.
                                periodExprMatches = SingleElementSequence(current);
                            }
                            else
                            {
                                // Ends the whole sequence. The mismatch does not depend on
                                // current, so the first time it is reached no result has been
                                // yielded yet.
                                yield break;
                            }
                            foreach (IMatchResult periodExprMatch in periodExprMatches)
                            {
                                current = periodExprMatch;
                                yield return current;
                            }
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// With sub-patterns X, F and P, the output is (TdExpandInterval _:
            /// ((@`_.ExpandIntervalExpression` :X)&amp;(@`_.For` :F)&amp;(@`_.PeriodExpr` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdExpandInterval _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append(@"@`_.ExpandIntervalExpression` :");
                this.ExpandIntervalExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append(@"@`_.For` :");
                this.ForPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append(@"@`_.PeriodExpr` :");
                this.PeriodExprPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
                builder.Append(")");
               builder.Append(")");
            }
        }
    }
}
