/*
 * Structural matchers for several node types of a SQL syntax tree, nested in MatcherProcessor.
 * Each one accepts a node only if its runtime type is the expected class, then checks that node's
 * properties in a fixed order with the sub-matchers it was given. Match returns one result: the
 * first failing sub-result as it is, or else a starting success folded with every sub-result
 * through Combine. MultiMatchCompound threads a current result through the same sub-matchers as
 * nested lazy loops, yielding one result per combination of alternatives. Optional properties go
 * through OptionMatcher, which requires the node's value presence to agree with whether the
 * pattern specified it, and a two-way value goes through ChoiceMatcher keyed on Kind.
 * GenerateMatchinePattern writes pattern text that mirrors the same property order.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
    
        public partial class TdTimeZeroDatePrimaryTimeIndexMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Returns Fail for any node that is not a TdTimeZeroDatePrimaryTimeIndex. Otherwise
            /// the result rests on DateLiteralPropMatcher alone: its failing result is returned
            /// unchanged, or a fresh success is combined with its successful one.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // The type test guards the cast below; an instance of a class derived from
                // TdTimeZeroDatePrimaryTimeIndex also passes it.
                if ((compound is TdTimeZeroDatePrimaryTimeIndex))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res;
                    TdTimeZeroDatePrimaryTimeIndex concreteObj = ((TdTimeZeroDatePrimaryTimeIndex)(compound));
                    // The accumulator starts as a plain success so that Combine always has a left
                    // operand, even for node types with nothing to check.
                    res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // DateLiteral is the only property checked, and it is matched as a compound
                    // node.
                    var subMatch = this.DateLiteralPropMatcher.MatchCompound(concreteObj.DateLiteral);
                    if (!subMatch.Success)
                    {
                        // The failing sub-result is handed back as it is, not replaced by Fail, so
                        // the caller gets that matcher's own result.
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    return res;
                }
                else
                {
                    // A node of the wrong type never reaches any sub-matcher.
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Enumerates every result DateLiteralPropMatcher produces when started from currBs and
            /// passes each one through unchanged. A node of another type yields an empty sequence;
            /// no failure result is produced.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currRes = currBs;
                if ((compound is TdTimeZeroDatePrimaryTimeIndex))
                {
                    TdTimeZeroDatePrimaryTimeIndex concreteObj = ((TdTimeZeroDatePrimaryTimeIndex)(compound));
                    foreach (var subRes in this.DateLiteralPropMatcher.MultiMatchCompound(concreteObj.DateLiteral, currRes, ctxt))
                    {
                        currRes = subRes;
                        // Results are produced lazily, so the sub-matcher only advances when the
                        // caller asks for the next result.
                        yield return currRes;
                    }
                }
            }
            
            /// <summary>
            /// Writes this matcher as pattern text. If the sub-matcher writes SUB, the output is
            /// (TdTimeZeroDatePrimaryTimeIndex _: ((@`_.DateLiteral` :SUB))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTimeZeroDatePrimaryTimeIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DateLiteral` :");
                this.DateLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // The three closing parentheses close, in turn, the property group, the property
                // list and the whole pattern opened above.
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdInPredicate by five properties in the order RowValuePredicand, Is, Not,
        /// QuantifierAlias, InPredicateValue. The middle three are optional on the node and go
        /// through OptionMatcher.
        /// </summary>
        public class TdInPredicateMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the required RowValuePredicand property, matched as a compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher RowValuePredicandPropMatcher;
                
            /// <summary>
            /// Is, Not and QuantifierAlias each have an OptionMatcher. Specified says whether the
            /// pattern expects the property to be present, and Matcher checks its value when both
            /// sides have one.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IsPropMatcher;
                
            private Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;
                
            private Zenletia.Common.Tools.Matching.OptionMatcher QuantifierAliasPropMatcher;
                
            private Zenletia.Common.Tools.Matching.IMatcher InPredicateValuePropMatcher;
                
            /// <summary>
            /// Stores the five sub-matchers. Every method below uses them in this same order.
            /// </summary>
            public TdInPredicateMatcher(Zenletia.Common.Tools.Matching.IMatcher RowValuePredicandPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher QuantifierAliasPropMatcher, Zenletia.Common.Tools.Matching.IMatcher InPredicateValuePropMatcher)
            {
                this.RowValuePredicandPropMatcher = RowValuePredicandPropMatcher;
                this.IsPropMatcher = IsPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.QuantifierAliasPropMatcher = QuantifierAliasPropMatcher;
                this.InPredicateValuePropMatcher = InPredicateValuePropMatcher;
            }
            
            /// <summary>
            /// Checks the properties one by one and stops at the first failure, so later
            /// sub-matchers never run after one fails. For example, if RowValuePredicand matches
            /// but Is fails, then Not, QuantifierAlias and InPredicateValue are not consulted, and
            /// the Is failure is returned.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdInPredicate))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res;
                    TdInPredicate concreteObj = ((TdInPredicate)(compound));
                    res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var subMatch = this.RowValuePredicandPropMatcher.MatchCompound(concreteObj.RowValuePredicand);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // An optional property matches in two cases. If the node has a value and the
                    // pattern specified one, the inner matcher decides. If neither has one, the
                    // step succeeds outright.
                    if (concreteObj.Is.HasValue && this.IsPropMatcher.Specified)
                    {
                        // Is holds an atom, so MatchAtom is used here; Not below is matched as a
                        // compound.
                        subMatch = this.IsPropMatcher.Matcher.MatchAtom(concreteObj.Is.Value);
                    }
                    else if (!concreteObj.Is.HasValue && !this.IsPropMatcher.Specified)
                    {
                        // Both sides omitting Is counts as a success with nothing to combine
                        // beyond a bare success.
                        subMatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // Presence on one side only is a mismatch. A node with Is set fails
                        // against a pattern that left Is unspecified, and a node without Is fails
                        // against a pattern that specified it.
                        subMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // Same presence rule as for Is, applied to Not, whose value is a compound.
                    if (concreteObj.Not.HasValue && this.NotPropMatcher.Specified)
                    {
                        subMatch = this.NotPropMatcher.Matcher.MatchCompound(concreteObj.Not.Value);
                    }
                    else if (!concreteObj.Not.HasValue && !this.NotPropMatcher.Specified)
                    {
                        subMatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // Same presence rule for QuantifierAlias, whose value is an atom.
                    if (concreteObj.QuantifierAlias.HasValue && this.QuantifierAliasPropMatcher.Specified)
                    {
                        subMatch = this.QuantifierAliasPropMatcher.Matcher.MatchAtom(concreteObj.QuantifierAlias.Value);
                    }
                    else if (!concreteObj.QuantifierAlias.HasValue && !this.QuantifierAliasPropMatcher.Specified)
                    {
                        subMatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // InPredicateValue is required and is checked last, only after every optional
                    // property has agreed.
                    subMatch = this.InPredicateValuePropMatcher.MatchCompound(concreteObj.InPredicateValue);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // Reaching this point means all five checks succeeded. res holds the starting
                    // success combined with each of their results in order.
                    return res;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Produces every way the node can match, starting from currBs. Each property's matcher
            /// runs from the result left by the one before it, as nested loops in the same order as
            /// Match. For example, suppose RowValuePredicand yields two results, each optional step
            /// passes one through, and InPredicateValue yields three for each input; the caller
            /// then sees six results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currRes = currBs;
                if ((compound is TdInPredicate))
                {
                    TdInPredicate concreteObj = ((TdInPredicate)(compound));
                    foreach (var subRes in this.RowValuePredicandPropMatcher.MultiMatchCompound(concreteObj.RowValuePredicand, currRes, ctxt))
                    {
                        // Each loop level resets currRes to its own current element before
                        // starting the next level. This makes deeper matchers continue from that
                        // element, not from a result left over from an earlier iteration.
                        currRes = subRes;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> IsPropMatcherResults;
                        if (concreteObj.Is.HasValue && this.IsPropMatcher.Specified)
                        {
                            IsPropMatcherResults = this.IsPropMatcher.Matcher.MultiMatchAtom(concreteObj.Is.Value, currRes, ctxt);
                        }
                        else if (!concreteObj.Is.HasValue && !this.IsPropMatcher.Specified)
                        {
                            // When both the node and the pattern omit Is, the current result is
                            // wrapped in a one-element sequence, so the nesting goes on with
                            // exactly one branch.
                            IsPropMatcherResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currRes);
                        }
                        else
                        {
                            // The presence test depends only on the node and the pattern, not on
                            // the loop element, so a mismatch would repeat on every iteration.
                            // Leaving the outer loop ends the enumeration, and nothing has been
                            // yielded before that point.
                            break;
                        }
                        foreach (var IsPropMatcher in IsPropMatcherResults)
                        {
                            currRes = IsPropMatcher;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> NotPropMatcherResults;
                            if (concreteObj.Not.HasValue && this.NotPropMatcher.Specified)
                            {
                                NotPropMatcherResults = this.NotPropMatcher.Matcher.MultiMatchCompound(concreteObj.Not.Value, currRes, ctxt);
                            }
                            else if (!concreteObj.Not.HasValue && !this.NotPropMatcher.Specified)
                            {
                                NotPropMatcherResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currRes);
                            }
                            else
                            {
                                // yield break ends the whole sequence. As with Is, this mismatch
                                // would recur for every element, and no result has been yielded
                                // yet on this path.
                                yield break;
                            }
                            foreach (var NotPropMatcher in NotPropMatcherResults)
                            {
                                currRes = NotPropMatcher;
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> QuantifierAliasPropMatcherResults;
                                if (concreteObj.QuantifierAlias.HasValue && this.QuantifierAliasPropMatcher.Specified)
                                {
                                    // QuantifierAlias is an atom, so its alternatives come from
                                    // MultiMatchAtom.
                                    QuantifierAliasPropMatcherResults = this.QuantifierAliasPropMatcher.Matcher.MultiMatchAtom(concreteObj.QuantifierAlias.Value, currRes, ctxt);
                                }
                                else if (!concreteObj.QuantifierAlias.HasValue && !this.QuantifierAliasPropMatcher.Specified)
                                {
                                    QuantifierAliasPropMatcherResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currRes);
                                }
                                else
                                {
                                    // A QuantifierAlias presence mismatch ends the sequence in the
                                    // same way as a Not mismatch.
                                    yield break;
                                }
                                foreach (var QuantifierAliasPropMatcher in QuantifierAliasPropMatcherResults)
                                {
                                    currRes = QuantifierAliasPropMatcher;
                                    // The innermost loop runs InPredicateValue for every surviving
                                    // combination of the earlier properties and yields each of its
                                    // results. This is where the product of alternatives comes
                                    // from.
                                    foreach (var subRes2 in this.InPredicateValuePropMatcher.MultiMatchCompound(concreteObj.InPredicateValue, currRes, ctxt))
                                    {
                                        currRes = subRes2;
                                        // Only complete matches of all five properties are
                                        // yielded; the intermediate results of the outer levels
                                        // are never returned on their own.
                                        yield return currRes;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the five property groups joined by &amp; in the same order as Match. If the
            /// sub-matchers write A to E, the text is (TdInPredicate _: ((@`_.RowValuePredicand`
            /// :A)&amp;(@`_.Is` :B)&amp;(@`_.Not` :C)&amp;(@`_.QuantifierAlias`
            /// :D)&amp;(@`_.InPredicateValue` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdInPredicate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RowValuePredicand` :");
                this.RowValuePredicandPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Is` :");
                // Optional properties get a group like any other; what appears inside it is
                // written by the OptionMatcher.
                this.IsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QuantifierAlias` :");
                this.QuantifierAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InPredicateValue` :");
                this.InPredicateValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdInRange by PreviousExpr, the optional Is and Not, then RangeStart and
        /// RangeEnd, in that order. Unlike TdInPredicateMatcher, it matches Not as an atom.
        /// </summary>
        public class TdInRangeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the required PreviousExpr property, matched as a compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher PreviousExprPropMatcher;
                
            private Zenletia.Common.Tools.Matching.OptionMatcher IsPropMatcher;
                
            private Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;
                
            /// <summary>
            /// RangeStart and RangeEnd are both required and matched as compounds, start before
            /// end.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher RangeStartPropMatcher;
                
            private Zenletia.Common.Tools.Matching.IMatcher RangeEndPropMatcher;
                
            /// <summary>
            /// Takes the five sub-matchers in the order they are matched.
            /// </summary>
            public TdInRangeMatcher(Zenletia.Common.Tools.Matching.IMatcher PreviousExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RangeStartPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RangeEndPropMatcher)
            {
                this.PreviousExprPropMatcher = PreviousExprPropMatcher;
                this.IsPropMatcher = IsPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.RangeStartPropMatcher = RangeStartPropMatcher;
                this.RangeEndPropMatcher = RangeEndPropMatcher;
            }
            
            /// <summary>
            /// Uses the same short-circuit scheme as TdInPredicateMatcher.Match. The first failing
            /// property's result is returned and later ones are skipped; on success, res combines
            /// all five results.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdInRange))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res;
                    TdInRange concreteObj = ((TdInRange)(compound));
                    res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var subMatch = this.PreviousExprPropMatcher.MatchCompound(concreteObj.PreviousExpr);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // Is follows the presence rule. If both sides have it, the inner matcher
                    // decides; if both lack it, the step succeeds; any other case fails.
                    if (concreteObj.Is.HasValue && this.IsPropMatcher.Specified)
                    {
                        subMatch = this.IsPropMatcher.Matcher.MatchAtom(concreteObj.Is.Value);
                    }
                    else if (!concreteObj.Is.HasValue && !this.IsPropMatcher.Specified)
                    {
                        subMatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    if (concreteObj.Not.HasValue && this.NotPropMatcher.Specified)
                    {
                        // Not on a TdInRange carries an atom value, so it is matched with
                        // MatchAtom.
                        subMatch = this.NotPropMatcher.Matcher.MatchAtom(concreteObj.Not.Value);
                    }
                    else if (!concreteObj.Not.HasValue && !this.NotPropMatcher.Specified)
                    {
                        subMatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // RangeStart is reached only after PreviousExpr, Is and Not have all matched.
                    subMatch = this.RangeStartPropMatcher.MatchCompound(concreteObj.RangeStart);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // RangeEnd is checked only after RangeStart has matched.
                    subMatch = this.RangeEndPropMatcher.MatchCompound(concreteObj.RangeEnd);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    return res;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Nested lazy enumeration in the same order as Match. RangeStart and RangeEnd are the
            /// two innermost levels, so each RangeStart alternative is paired with every RangeEnd
            /// alternative reachable from it. For example, two RangeStart results that are each
            /// followed by two RangeEnd results give four yielded results for one PreviousExpr
            /// result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currRes = currBs;
                if ((compound is TdInRange))
                {
                    TdInRange concreteObj = ((TdInRange)(compound));
                    foreach (var subRes in this.PreviousExprPropMatcher.MultiMatchCompound(concreteObj.PreviousExpr, currRes, ctxt))
                    {
                        currRes = subRes;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> IsPropMatcherResults;
                        if (concreteObj.Is.HasValue && this.IsPropMatcher.Specified)
                        {
                            IsPropMatcherResults = this.IsPropMatcher.Matcher.MultiMatchAtom(concreteObj.Is.Value, currRes, ctxt);
                        }
                        else if (!concreteObj.Is.HasValue && !this.IsPropMatcher.Specified)
                        {
                            IsPropMatcherResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currRes);
                        }
                        else
                        {
                            // An Is mismatch does not depend on the loop element, so leaving the
                            // outer loop ends the sequence before anything is yielded.
                            break;
                        }
                        foreach (var IsPropMatcher in IsPropMatcherResults)
                        {
                            currRes = IsPropMatcher;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> NotPropMatcherResults;
                            if (concreteObj.Not.HasValue && this.NotPropMatcher.Specified)
                            {
                                NotPropMatcherResults = this.NotPropMatcher.Matcher.MultiMatchAtom(concreteObj.Not.Value, currRes, ctxt);
                            }
                            else if (!concreteObj.Not.HasValue && !this.NotPropMatcher.Specified)
                            {
                                NotPropMatcherResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currRes);
                            }
                            else
                            {
                                // A Not presence mismatch ends the whole sequence. No result can
                                // have been yielded before it, because the test gives the same
                                // outcome on every pass.
                                yield break;
                            }
                            foreach (var NotPropMatcher in NotPropMatcherResults)
                            {
                                currRes = NotPropMatcher;
                                foreach (var subRes2 in this.RangeStartPropMatcher.MultiMatchCompound(concreteObj.RangeStart, currRes, ctxt))
                                {
                                    currRes = subRes2;
                                    foreach (var subRes3 in this.RangeEndPropMatcher.MultiMatchCompound(concreteObj.RangeEnd, currRes, ctxt))
                                    {
                                        currRes = subRes3;
                                        // Only results that cover all five properties are yielded.
                                        yield return currRes;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// If the sub-matchers write A to E, the output is (TdInRange _: ((@`_.PreviousExpr`
            /// :A)&amp;(@`_.Is` :B)&amp;(@`_.Not` :C)&amp;(@`_.RangeStart` :D)&amp;(@`_.RangeEnd`
            /// :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdInRange _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PreviousExpr` :");
                this.PreviousExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Is` :");
                this.IsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RangeStart` :");
                this.RangeStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RangeEnd` :");
                this.RangeEndPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdInsStartKeyword purely by type. The node has no properties to check, so any
        /// instance succeeds.
        /// </summary>
        public class TdInsStartKeywordMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Returns a bare success for a TdInsStartKeyword and Fail for any other node.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdInsStartKeyword))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res;
                    TdInsStartKeyword concreteObj = ((TdInsStartKeyword)(compound));
                    res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return res;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields currBs once, unchanged, for a matching node and nothing otherwise. It
            /// therefore adds exactly one branch without altering the result it was given.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currRes = currBs;
                if ((compound is TdInsStartKeyword))
                {
                    TdInsStartKeyword concreteObj = ((TdInsStartKeyword)(compound));
                    yield return currRes;
                }
            }
            
            /// <summary>
            /// Writes (TdInsStartKeyword _) with no property list, since there is nothing to match.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdInsStartKeyword _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TdIntoOrAutoCompress. Its NodeValue holds one of two alternatives, selected by
        /// Kind, and is checked through a ChoiceMatcher.
        /// </summary>
        public class TdIntoOrAutoCompressMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The ChoiceMatcher's Kind names the alternative the pattern accepts, and its Matcher
            /// checks that alternative's value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher NodeValuePropMatcher;
                
            public TdIntoOrAutoCompressMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher NodeValuePropMatcher)
            {
                this.NodeValuePropMatcher = NodeValuePropMatcher;
            }
            
            /// <summary>
            /// Succeeds only when the node holds the alternative the pattern selected and that
            /// value matches. For example, a node with Kind 2 against a ChoiceMatcher of Kind 1
            /// fails without running the inner matcher.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdIntoOrAutoCompress))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res;
                    TdIntoOrAutoCompress concreteObj = ((TdIntoOrAutoCompress)(compound));
                    res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult subMatch;
                    // The pattern's Kind is compared first, so the inner matcher only ever sees
                    // the alternative the pattern asked for.
                    if (concreteObj.NodeValue.Kind == this.NodeValuePropMatcher.Kind)
                    {
                        // Kind 1 reads Value1 and Kind 2 reads Value2. Both go to the same inner
                        // matcher, which must accept whichever value the chosen kind holds.
                        if (concreteObj.NodeValue.Kind == 1)
                        {
                            subMatch = this.NodeValuePropMatcher.Matcher.MatchCompound(concreteObj.NodeValue.Value1);
                        }
                        else if (concreteObj.NodeValue.Kind == 2)
                        {
                            subMatch = this.NodeValuePropMatcher.Matcher.MatchCompound(concreteObj.NodeValue.Value2);
                        }
                        else
                        {
                            // A Kind other than 1 or 2 fails even when node and pattern agree on
                            // it, because only these two alternatives are read.
                            subMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        subMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    return res;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields every result the chosen alternative's matcher produces from currBs. A Kind
            /// mismatch, or a Kind other than 1 or 2, yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currRes = currBs;
                if ((compound is TdIntoOrAutoCompress))
                {
                    TdIntoOrAutoCompress concreteObj = ((TdIntoOrAutoCompress)(compound));
                    if (concreteObj.NodeValue.Kind == this.NodeValuePropMatcher.Kind)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> NodeValuePropMatcherResults;
                        if (concreteObj.NodeValue.Kind == 1)
                        {
                            NodeValuePropMatcherResults = this.NodeValuePropMatcher.Matcher.MultiMatchCompound(concreteObj.NodeValue.Value1, currRes, ctxt);
                        }
                        else if (concreteObj.NodeValue.Kind == 2)
                        {
                            NodeValuePropMatcherResults = this.NodeValuePropMatcher.Matcher.MultiMatchCompound(concreteObj.NodeValue.Value2, currRes, ctxt);
                        }
                        else
                        {
                            // A matching Kind other than 1 or 2 ends the sequence with no results,
                            // the counterpart of the Fail in Match.
                            yield break;
                        }
                        foreach (var NodeValuePropMatcher in NodeValuePropMatcherResults)
                        {
                            currRes = NodeValuePropMatcher;
                            yield return currRes;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes (TdIntoOrAutoCompress _: ((@`_.NodeValue` :X))), where X is the text the
            /// ChoiceMatcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdIntoOrAutoCompress _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NodeValue` :");
                this.NodeValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Type-only matcher for TdInXmlOption, built like TdInsStartKeywordMatcher: any instance
        /// matches.
        /// </summary>
        public class TdInXmlOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Returns a bare success for a TdInXmlOption and Fail for anything else.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdInXmlOption))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res;
                    TdInXmlOption concreteObj = ((TdInXmlOption)(compound));
                    res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    return res;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields one unchanged copy of currBs for a TdInXmlOption and none for any other node.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currRes = currBs;
                if ((compound is TdInXmlOption))
                {
                    TdInXmlOption concreteObj = ((TdInXmlOption)(compound));
                    yield return currRes;
                }
            }
            
            /// <summary>
            /// Writes (TdInXmlOption _), with no property list.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdInXmlOption _");
                builder.Append(")");
            }
        }
        
        public partial class TdLikeQuantifiedMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// TdLikeQuantified is matched by Left, optional Not, Alias, Right and optional
            /// EscapeSpecifier, in that order. This field is the sub-matcher for the required Left
            /// compound, which is checked first.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
                
            /// <summary>
            /// Not is optional on the node and follows the OptionMatcher presence rule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher;
                
            /// <summary>
            /// Alias is required and is an atom, so it is checked with MatchAtom and has no
            /// presence test.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher AliasPropMatcher;
                
            /// <summary>
            /// Right is required and matched as a compound, after Alias.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;
                
            /// <summary>
            /// EscapeSpecifier is optional and its value is a compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher EscapeSpecifierPropMatcher;
                
            /// <summary>
            /// Takes the sub-matchers in the order Match consults them.
            /// </summary>
            public TdLikeQuantifiedMatcher(Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher, Zenletia.Common.Tools.Matching.IMatcher AliasPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EscapeSpecifierPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
                this.EscapeSpecifierPropMatcher = EscapeSpecifierPropMatcher;
            }
            
            /// <summary>
            /// Short-circuits like the other Match methods. For example, if Left and Not succeed
            /// but Alias fails, Right and EscapeSpecifier are never matched and the Alias failure
            /// is returned.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdLikeQuantified))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult res;
                    TdLikeQuantified concreteObj = ((TdLikeQuantified)(compound));
                    res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var subMatch = this.LeftPropMatcher.MatchCompound(concreteObj.Left);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    if (concreteObj.Not.HasValue && this.NotPropMatcher.Specified)
                    {
                        // Here Not holds a compound value, so it is matched with MatchCompound
                        // under the same presence rule as elsewhere.
                        subMatch = this.NotPropMatcher.Matcher.MatchCompound(concreteObj.Not.Value);
                    }
                    else if (!concreteObj.Not.HasValue && !this.NotPropMatcher.Specified)
                    {
                        subMatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // No HasValue check is made, since Alias is not optional on this node.
                    subMatch = this.AliasPropMatcher.MatchAtom(concreteObj.Alias);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    subMatch = this.RightPropMatcher.MatchCompound(concreteObj.Right);
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // EscapeSpecifier is the last step. A pattern that specifies an escape
                    // therefore fails on a node without one only after every earlier property has
                    // matched.
                    if (concreteObj.EscapeSpecifier.HasValue && this.EscapeSpecifierPropMatcher.Specified)
                    {
                        subMatch = this.EscapeSpecifierPropMatcher.Matcher.MatchCompound(concreteObj.EscapeSpecifier.Value);
                    }
                    else if (!concreteObj.EscapeSpecifier.HasValue && !this.EscapeSpecifierPropMatcher.Specified)
                    {
                        subMatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        subMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatch.Success)
                    {
                        return subMatch;
                    }
                    else
                    {
                        res = res.Combine(subMatch);
                    }
                    // All five checks passed, and res is the starting success combined with each
                    // sub-result in order.
                    return res;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
        }
    }
}
