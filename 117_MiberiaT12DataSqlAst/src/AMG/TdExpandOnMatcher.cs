/*
 * Matches a TdExpandOn node by four properties in a fixed order: Expression (required), Aas
 * (optional atom), ColumnAlias (required) and Interval (optional compound). Match checks them in
 * turn, combining each success and returning the first failure unchanged. MultiMatchCompound nests
 * one loop per property, threading the current result from each into the next.
 * GenerateMatchinePattern writes the four sub-patterns joined by &. For an optional property, node
 * and matcher must agree on presence.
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

        public class TdExpandOnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required: always applied to node.Expression.
            /// </summary>
            private IMatcher ExpressionPropMatcher;
            /// <summary>
            /// Optional: Specified must agree with whether node.Aas has a value. Because Aas is an
            /// atom, it uses MatchAtom and MultiMatchAtom.
            /// </summary>
            private OptionMatcher AasPropMatcher;
            /// <summary>
            /// Required: always applied to node.ColumnAlias, and only after Aas has passed.
            /// </summary>
            private IMatcher ColumnAliasPropMatcher;
            /// <summary>
            /// Optional compound: its Specified flag is checked against node.Interval's presence.
            /// </summary>
            private OptionMatcher IntervalPropMatcher;

            public TdExpandOnMatcher(IMatcher ExpressionPropMatcher, OptionMatcher AasPropMatcher, IMatcher ColumnAliasPropMatcher, OptionMatcher IntervalPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.ColumnAliasPropMatcher = ColumnAliasPropMatcher;
                this.IntervalPropMatcher = IntervalPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdExpandOn)
                {
                    IMatchResult propResult;
                    TdExpandOn node = ((TdExpandOn)(compound));
                    result = new MatchResult(true);
                    // Checking stops at the first failing property. For example, a failing
                    // Expression means Aas, ColumnAlias and Interval are never examined.
                    propResult = this.ExpressionPropMatcher.MatchCompound(node.Expression);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Both present delegates to the atom matcher; both absent succeeds; any other
                    // pairing fails.
                    if (node.Aas.HasValue && this.AasPropMatcher.Specified)
                    {
                        propResult = this.AasPropMatcher.Matcher.MatchAtom(node.Aas.Value);
                    }
                    else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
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
                    // Unlike the options around it, this property has no presence branch, so a
                    // null ColumnAlias goes straight to the matcher.
                    propResult = this.ColumnAliasPropMatcher.MatchCompound(node.ColumnAlias);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Last check. Interval follows the same presence rule as Aas but delegates to
                    // MatchCompound.
                    if (node.Interval.HasValue && this.IntervalPropMatcher.Specified)
                    {
                        propResult = this.IntervalPropMatcher.Matcher.MatchCompound(node.Interval.Value);
                    }
                    else if (!node.Interval.HasValue && !this.IntervalPropMatcher.Specified)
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
            /// Lazily yields one result per path through the four nested matchers. For example, 1
            /// Expression × 2 Aas × 2 ColumnAlias × 1 Interval continuations give 4 yields. Each
            /// matcher starts from the result produced by the one before it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                if (compound is TdExpandOn)
                {
                    TdExpandOn node = ((TdExpandOn)(compound));
                    foreach (IMatchResult expressionMatch in this.ExpressionPropMatcher.MultiMatchCompound(node.Expression, current, ctxt))
                    {
                        IEnumerable<IMatchResult> aasMatches;
                        current = expressionMatch;
                        if (node.Aas.HasValue && this.AasPropMatcher.Specified)
                        {
                            aasMatches = this.AasPropMatcher.Matcher.MultiMatchAtom(node.Aas.Value, current, ctxt);
                        }
                        else if (!node.Aas.HasValue && !this.AasPropMatcher.Specified)
                        {
                            aasMatches = SingleElementSequence(current);
                        }
                        else
                        {
                            // Leaves the Expression loop and so ends the sequence. The Aas
                            // presence check gives the same answer for every Expression match, so
                            // no result has been yielded yet.
                            break;
                        }
                        foreach (IMatchResult aasMatch in aasMatches)
                        {
                            IEnumerable<IMatchResult> intervalMatches;
                            current = aasMatch;
                            // ColumnAlias continuations are tried for each Aas continuation,
                            // starting from that Aas result.
                            foreach (IMatchResult columnAliasMatch in this.ColumnAliasPropMatcher.MultiMatchCompound(node.ColumnAlias, current, ctxt))
                            {
                                current = columnAliasMatch;
                                if (node.Interval.HasValue && this.IntervalPropMatcher.Specified)
                                {
                                    intervalMatches = this.IntervalPropMatcher.Matcher.MultiMatchCompound(node.Interval.Value, current, ctxt);
                                }
                                else if (!node.Interval.HasValue && !this.IntervalPropMatcher.Specified)
                                {
                                    intervalMatches = SingleElementSequence(current);
                                }
                                else
                                {
                                    // A presence mismatch on Interval ends the entire sequence. It
                                    // does not depend on current, so it happens before any result
                                    // is yielded.
                                    yield break;
                                }
                                // When both sides lack Interval, this loop runs once with the
                                // ColumnAlias result, which is then yielded as it is.
                                foreach (IMatchResult intervalMatch in intervalMatches)
                                {
                                    current = intervalMatch;
                                    yield return current;
                                }
                            }
                        }
                    }
                }
                yield break;
            }

            /// <summary>
            /// With sub-patterns E, A, C and I, the output is (TdExpandOn _: ((@`_.Expression`
            /// :E)&amp;(@`_.Aas` :A)&amp;(@`_.ColumnAlias` :C)&amp;(@`_.Interval` :I))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdExpandOn _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append(@"@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append(@"@`_.Aas` :");
                this.AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append(@"@`_.ColumnAlias` :");
                this.ColumnAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append(@"@`_.Interval` :");
                this.IntervalPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        }
    }
}
