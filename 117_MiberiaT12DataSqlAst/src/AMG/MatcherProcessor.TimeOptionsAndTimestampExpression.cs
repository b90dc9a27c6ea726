/*
 * Matchers here test syntax-tree nodes for the transaction-time and valid-time options, and hold
 * the parts of a timestamp-expression matcher, against one sub-matcher per node property. Each
 * type matcher checks the node's concrete type and then walks its properties in a fixed order.
 * Match combines those checks into one result. MultiMatchCompound threads a binding result from
 * one property to the next and yields every combination that survives. GenerateMatchinePattern
 * writes the same structure as text. An optional property agrees only when the node's value is
 * present exactly when its OptionMatcher is Specified.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        public partial class TdTimeOptionTransactionTimeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns the failing child's own result at the first property that does not match, so
            /// later properties are never checked. If all three agree, it returns the successful
            /// results combined in order: Keyword, then Transactiontime, then AsOf.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type fails at once, without touching any property matcher.
                if (!(compound is TdTimeOptionTransactionTime)) return MatchResult.Fail;
                var current = (TdTimeOptionTransactionTime)compound;
                // Starts as a plain success so that each property's result can be folded in with
                // Combine.
                IMatchResult result = new MatchResult(true);
                IMatchResult childResult;
                // Presence has to agree on both sides. A present Keyword is matched only if the
                // option is Specified, and an absent Keyword passes only if it is not. For
                // example, a node with no Keyword checked against a matcher whose Keyword option
                // is Specified falls to the final branch and fails.
                if (current.Keyword.HasValue && this.KeywordPropMatcher.Specified)
                {
                    childResult = KeywordPropMatcher.Matcher.MatchAtom(current.Keyword.Value);
                }
                else if (!current.Keyword.HasValue && !this.KeywordPropMatcher.Specified)
                {
                    // Absent on both sides counts as a match that adds nothing to the combined
                    // result.
                    childResult = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                // Stops early so the failure comes back unchanged instead of being combined with
                // the earlier successes.
                if (!childResult.Success) return childResult;
                result = result.Combine(childResult);
                // Transactiontime is matched as a required atom through the matcher directly, with
                // no presence check, unlike the two optional properties around it.
                childResult = TransactiontimePropMatcher.MatchAtom(current.Transactiontime);
                if (!childResult.Success) return childResult;
                result = result.Combine(childResult);
                // AsOf is a compound, so it goes through MatchCompound rather than MatchAtom, with
                // the same presence rule as Keyword.
                if (current.AsOf.HasValue && this.AsOfPropMatcher.Specified)
                {
                    childResult = AsOfPropMatcher.Matcher.MatchCompound(current.AsOf.Value);
                }
                else if (!current.AsOf.HasValue && !this.AsOfPropMatcher.Specified)
                {
                    childResult = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!childResult.Success) return childResult;
                result = result.Combine(childResult);
                return result;
            }

            /// <summary>
            /// Yields every result that matches all properties, starting from the bindings in
            /// currBs. Each property's results seed the next property's matching, so the output is
            /// the cross product of the alternatives. For example, two Keyword results that each
            /// allow three Transactiontime results give up to six candidates. A presence mismatch
            /// yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs carries the bindings gathered so far, and it is the state handed to the
                // first property matcher.
                var result = currBs;
                // A node of the wrong type produces an empty sequence rather than a failure
                // result.
                if (!(compound is TdTimeOptionTransactionTime)) yield break;
                var current = compound as TdTimeOptionTransactionTime;
                IEnumerable<IMatchResult> keywordResults;
                if (current.Keyword.HasValue && this.KeywordPropMatcher.Specified)
                {
                    keywordResults = KeywordPropMatcher.Matcher.MultiMatchAtom(current.Keyword.Value, result, ctxt);
                }
                else if (!current.Keyword.HasValue && !this.KeywordPropMatcher.Specified)
                {
                    // With nothing to bind, the incoming result passes through unchanged as a
                    // one-element sequence.
                    keywordResults = MatchResult.SingleElementSequence(result);
                }
                else
                {
                    // A presence mismatch ends the iterator before anything is yielded.
                    yield break;
                }
                // The loops are nested, not sequential, so each Transactiontime match is tried
                // against each binding that Keyword produced.
                foreach (var cBSResult in keywordResults)
                    foreach (var childBindingResult in TransactiontimePropMatcher.MultiMatchAtom(current.Transactiontime, cBSResult, ctxt))
                    {
                        IEnumerable<IMatchResult> asOfResults;
                        if (current.AsOf.HasValue && this.AsOfPropMatcher.Specified)
                        {
                            asOfResults = AsOfPropMatcher.Matcher.MultiMatchCompound(current.AsOf.Value, childBindingResult, ctxt);
                        }
                        else if (!current.AsOf.HasValue && !this.AsOfPropMatcher.Specified)
                        {
                            asOfResults = MatchResult.SingleElementSequence(childBindingResult);
                        }
                        else
                        {
                            // The AsOf presence test does not depend on the loop variables. A
                            // mismatch therefore hits this exit on the first pass, before any
                            // result has been yielded.
                            yield break;
                        }
                        // Each AsOf result already holds the bindings of all three properties and
                        // is yielded as a finished match.
                        foreach (var cBSResult1 in asOfResults)
                            yield return cBSResult1;
                    }
            }

            /// <summary>
            /// Writes the pattern in the shape (TdTimeOptionTransactionTime _: ((@`_.Keyword`
            /// :K)&amp;(@`_.Transactiontime` :T)&amp;(@`_.AsOf` :A))), where K, T and A are the
            /// text appended by each property's matcher. The order follows the order used in
            /// matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTimeOptionTransactionTime _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Transactiontime` :");
                this.TransactiontimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsOf` :");
                this.AsOfPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close the property group and the outer pattern opened at
                // the start. Removing either one would leave the pattern unbalanced.
                builder.Append(")");
                builder.Append(")");
            }

        }        
        /// <summary>
        /// Matches valid-time option nodes on five optional properties, applying the same presence
        /// rule and the same binding threading as the transaction-time matcher.
        /// </summary>
        public class TdTimeOptionValidTimeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each field wraps a sub-matcher together with a Specified flag. An unspecified option
            /// requires the node's property to be absent.
            /// </summary>
            private OptionMatcher KeywordPropMatcher;
            private OptionMatcher ValidTimePropMatcher;
            private OptionMatcher PeriodLiteralPropMatcher;
            private OptionMatcher PeriodConstructorPropMatcher;
            private OptionMatcher AsOfPropMatcher;
            
            /// <summary>
            /// The five matchers are stored as given, and each one controls one property in the
            /// matching order that follows.
            /// </summary>
            public TdTimeOptionValidTimeMatcher(OptionMatcher KeywordPropMatcher, OptionMatcher ValidTimePropMatcher, OptionMatcher PeriodLiteralPropMatcher, OptionMatcher PeriodConstructorPropMatcher, OptionMatcher AsOfPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ValidTimePropMatcher = ValidTimePropMatcher;
                this.PeriodLiteralPropMatcher = PeriodLiteralPropMatcher;
                this.PeriodConstructorPropMatcher = PeriodConstructorPropMatcher;
                this.AsOfPropMatcher = AsOfPropMatcher;
            }
            
            /// <summary>
            /// Checks the properties in a fixed order: Keyword, ValidTime, PeriodLiteral,
            /// PeriodConstructor, AsOf. It returns the first failing child result as it is, or all
            /// five successes combined in order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdTimeOptionValidTime)) return MatchResult.Fail;
                var current = (TdTimeOptionValidTime)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult childResult;
                if (current.Keyword.HasValue && this.KeywordPropMatcher.Specified)
                {
                    childResult = KeywordPropMatcher.Matcher.MatchAtom(current.Keyword.Value);
                }
                else if (!current.Keyword.HasValue && !this.KeywordPropMatcher.Specified)
                {
                    childResult = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!childResult.Success) return childResult;
                result = result.Combine(childResult);
                // ValidTime is an atom and is optional here, unlike Transactiontime in the
                // transaction-time matcher, where it is required.
                if (current.ValidTime.HasValue && this.ValidTimePropMatcher.Specified)
                {
                    childResult = ValidTimePropMatcher.Matcher.MatchAtom(current.ValidTime.Value);
                }
                else if (!current.ValidTime.HasValue && !this.ValidTimePropMatcher.Specified)
                {
                    childResult = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!childResult.Success) return childResult;
                result = result.Combine(childResult);
                // PeriodLiteral and PeriodConstructor are separate properties with separate rules.
                // A node that has both present passes only if both options are Specified and both
                // sub-matchers succeed.
                if (current.PeriodLiteral.HasValue && this.PeriodLiteralPropMatcher.Specified)
                {
                    childResult = PeriodLiteralPropMatcher.Matcher.MatchCompound(current.PeriodLiteral.Value);
                }
                else if (!current.PeriodLiteral.HasValue && !this.PeriodLiteralPropMatcher.Specified)
                {
                    childResult = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!childResult.Success) return childResult;
                result = result.Combine(childResult);
                if (current.PeriodConstructor.HasValue && this.PeriodConstructorPropMatcher.Specified)
                {
                    childResult = PeriodConstructorPropMatcher.Matcher.MatchCompound(current.PeriodConstructor.Value);
                }
                else if (!current.PeriodConstructor.HasValue && !this.PeriodConstructorPropMatcher.Specified)
                {
                    childResult = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!childResult.Success) return childResult;
                result = result.Combine(childResult);
                // AsOf is checked last. A mismatch there still discards the four properties
                // already matched.
                if (current.AsOf.HasValue && this.AsOfPropMatcher.Specified)
                {
                    childResult = AsOfPropMatcher.Matcher.MatchCompound(current.AsOf.Value);
                }
                else if (!current.AsOf.HasValue && !this.AsOfPropMatcher.Specified)
                {
                    childResult = new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
                if (!childResult.Success) return childResult;
                result = result.Combine(childResult);
                return result;
            }

            /// <summary>
            /// Builds five nested levels of alternatives. Every result from one property is passed
            /// as the starting bindings into the next. Only results that survive AsOf are yielded,
            /// each one carrying bindings from all five properties.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (!(compound is TdTimeOptionValidTime)) yield break;
                var current = compound as TdTimeOptionValidTime;
                IEnumerable<IMatchResult> keywordResults;
                if (current.Keyword.HasValue && this.KeywordPropMatcher.Specified)
                {
                    keywordResults = KeywordPropMatcher.Matcher.MultiMatchAtom(current.Keyword.Value, result, ctxt);
                }
                else if (!current.Keyword.HasValue && !this.KeywordPropMatcher.Specified)
                {
                    // When Keyword is absent on both sides, the incoming bindings are passed along
                    // unchanged as the only alternative.
                    keywordResults = MatchResult.SingleElementSequence(result);
                }
                else
                {
                    yield break;
                }
                // A presence mismatch at any inner level ends the whole sequence, not just the
                // current branch, because yield break leaves the iterator.
                foreach (var cBSResult in keywordResults)
                {
                    IEnumerable<IMatchResult> validTimeResults;
                    if (current.ValidTime.HasValue && this.ValidTimePropMatcher.Specified)
                    {
                        validTimeResults = ValidTimePropMatcher.Matcher.MultiMatchAtom(current.ValidTime.Value, cBSResult, ctxt);
                    }
                    else if (!current.ValidTime.HasValue && !this.ValidTimePropMatcher.Specified)
                    {
                        validTimeResults = MatchResult.SingleElementSequence(cBSResult);
                    }
                    else
                    {
                        // Like the later presence exits, this test gives the same outcome on every
                        // pass, so it ends the iterator before any result is yielded.
                        yield break;
                    }
                    foreach (var childBindingResult in validTimeResults)
                    {
                        IEnumerable<IMatchResult> periodLiteralResults;
                        if (current.PeriodLiteral.HasValue && this.PeriodLiteralPropMatcher.Specified)
                        {
                            periodLiteralResults = PeriodLiteralPropMatcher.Matcher.MultiMatchCompound(current.PeriodLiteral.Value, childBindingResult, ctxt);
                        }
                        else if (!current.PeriodLiteral.HasValue && !this.PeriodLiteralPropMatcher.Specified)
                        {
                            periodLiteralResults = MatchResult.SingleElementSequence(childBindingResult);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var childBindingResult1 in periodLiteralResults)
                        {
                            IEnumerable<IMatchResult> periodConstructorResults;
                            if (current.PeriodConstructor.HasValue && this.PeriodConstructorPropMatcher.Specified)
                            {
                                periodConstructorResults = PeriodConstructorPropMatcher.Matcher.MultiMatchCompound(current.PeriodConstructor.Value, childBindingResult1, ctxt);
                            }
                            else if (!current.PeriodConstructor.HasValue && !this.PeriodConstructorPropMatcher.Specified)
                            {
                                periodConstructorResults = MatchResult.SingleElementSequence(childBindingResult1);
                            }
                            else
                            {
                                yield break;
                            }
                            // Each PeriodConstructor result is paired with the AsOf alternatives
                            // that follow. An empty result sequence at any level simply
                            // contributes no matches.
                            foreach (var cBSResult1 in periodConstructorResults)
                            {
                                IEnumerable<IMatchResult> asOfResults;
                                if (current.AsOf.HasValue && this.AsOfPropMatcher.Specified)
                                {
                                    asOfResults = AsOfPropMatcher.Matcher.MultiMatchCompound(current.AsOf.Value, cBSResult1, ctxt);
                                }
                                else if (!current.AsOf.HasValue && !this.AsOfPropMatcher.Specified)
                                {
                                    asOfResults = MatchResult.SingleElementSequence(cBSResult1);
                                }
                                else
                                {
                                    yield break;
                                }
                                // Each yielded result already includes the bindings of all five
                                // properties, in property order.
                                foreach (var cBSResult2 in asOfResults)
                                    yield return cBSResult2;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (TdTimeOptionValidTime _: ((@`_.Keyword` :…)&amp;(@`_.ValidTime`
            /// :…)&amp;(@`_.PeriodLiteral` :…)&amp;(@`_.PeriodConstructor` :…)&amp;(@`_.AsOf`
            /// :…))), with each "…" filled in by that property's matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTimeOptionValidTime _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValidTime` :");
                this.ValidTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PeriodLiteral` :");
                this.PeriodLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PeriodConstructor` :");
                this.PeriodConstructorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsOf` :");
                this.AsOfPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These close the group of five property clauses and then the outer type pattern.
                builder.Append(")");
                builder.Append(")");
            }

        }        
        public partial class TdTimestampExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// WithTimeZone is held as an optional matcher with a Specified flag, while Expr uses a
            /// plain matcher with no presence option.
            /// </summary>
            private OptionMatcher WithTimeZonePropMatcher;
            private IMatcher ExprPropMatcher;
            
            /// <summary>
            /// Only stores the two sub-matchers here. They decide how the timestamp-expression
            /// node's WithTimeZone and Expr properties are matched.
            /// </summary>
            public TdTimestampExpressionMatcher(OptionMatcher WithTimeZonePropMatcher, IMatcher ExprPropMatcher)
            {
                this.WithTimeZonePropMatcher = WithTimeZonePropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }

    }
}
