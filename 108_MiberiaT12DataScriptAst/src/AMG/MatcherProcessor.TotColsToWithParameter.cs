/*
 * Matchers for several script AST node types test a candidate compound node against per-property
 * sub-matchers, in two modes. Match checks the node's runtime type, then tests each property in a
 * fixed order. It returns the first failing sub-result as is; otherwise it folds every success
 * into one result with Combine. MultiMatchCompound instead enumerates every consistent binding
 * lazily: it starts from the caller's result, feeds each binding made for one property into the
 * matcher of the next, and yields only what survives the last property. GenerateMatchinePattern
 * writes a textual pattern with one @`_.Property` clause per property, joined by &, and each
 * optional property follows one presence rule (node value and pattern both present, both absent,
 * or mismatched).
 */
#pragma warning disable

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class TdsTotColsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// A node of any other type gets Fail. A TdsTotCols node is checked on Equals, then N.
            /// The first failing sub-result is returned unchanged, so bindings already gathered for
            /// Equals are not carried into a failed result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult matchResult;
                if (compound is TdsTotCols)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult matchElemResult;
                    TdsTotCols elem = ((TdsTotCols)(compound));
                    // A plain success seeds the fold, giving Combine something to merge each
                    // per-property result into. When both properties pass, the value returned is
                    // this seed combined with the Equals result and then the N result.
                    matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Equals is optional on both sides. Its sub-matcher runs only when the node
                    // carries a value and the pattern has Specified set; the value is cast to Atom
                    // because the sub-matcher is called through MatchAtom.
                    if ((elem.Equals.HasValue && EqualsPropMatcher.Specified))
                    {
                        matchElemResult = EqualsPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.Equals.Value)));
                    }
                    else
                    {
                        // Absent on both sides counts as a match that binds nothing. Worked case:
                        // the node has Equals but the pattern leaves it unspecified, so HasValue
                        // is true and Specified is false. The first test fails and this test fails
                        // too, so the result is Fail.
                        if (((!elem.Equals.HasValue && !EqualsPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    // Short-circuit: once Equals has failed, N is never examined and no Combine
                    // happens.
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                    // N has no HasValue or Specified check, so its matcher is called on every
                    // TdsTotCols node that got past Equals. A failure here again discards the
                    // partial result built so far.
                    matchElemResult = NPropMatcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.N)));
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                }
                else
                {
                    matchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return matchResult;
            }

            /// <summary>
            /// Lazily yields every result that satisfies both properties, each one built on top of
            /// currBs. A node of another type yields an empty sequence rather than a Fail value, so
            /// callers see no match as no elements. Worked example: two Equals bindings, each
            /// extended by exactly one N binding, yield two results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // result carries the binding from one property level to the next. Each nested
                // MultiMatchAtom call receives the value produced at the level above it, not the
                // original currBs.
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is TdsTotCols)
                {
                    TdsTotCols elem = ((TdsTotCols)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> equalsMatcher;
                    // Both sides have Equals, so the sub-matcher enumerates every way the atom can
                    // match, each extending result.
                    if ((elem.Equals.HasValue && EqualsPropMatcher.Specified))
                    {
                        equalsMatcher = EqualsPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.Equals.Value)), result, ctxt);
                    }
                    else
                    {
                        // Reached only when at most one side has Equals. If exactly one does, no
                        // binding can exist and the enumeration ends empty before N is looked at.
                        if (((elem.Equals.HasValue || EqualsPropMatcher.Specified)))
                        {
                            yield break;
                        }
                        // Neither side has Equals: currBs passes through unchanged as a
                        // one-element sequence, so the N loop below still runs exactly once.
                        equalsMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    // The nested loops form a cross product. For every Equals binding in turn,
                    // every N binding that extends it is yielded before the next Equals binding is
                    // drawn.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult in equalsMatcher)
                    {
                        result = nResult;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult nMatcher in NPropMatcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.N)), result, ctxt))
                        {
                            result = nMatcher;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdsTotCols _: ((@`_.Equals` :…)&amp;(@`_.N` :…))), where each … is whatever
            /// the matching sub-matcher appends. The &amp; sits only between the two clauses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTotCols _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Equals` :");
                // The sub-matcher writes straight into the same builder, so its call must come
                // after the label and before the clause's closing parenthesis.
                this.EqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.N` :");
                this.NPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdsTrimTrailingSpaces nodes on three optional properties, Point, Set and
        /// OnOrOff, using one OptionMatcher per property supplied at construction.
        /// </summary>
        public class TdsTrimTrailingSpacesMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher pairs a Specified flag with the Matcher that is called only when
            /// Specified is true and the node also holds the property.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher;
            /// <summary>
            /// Stores the three option matchers as given, with no checks. Match and
            /// MultiMatchCompound read Specified on each without a null test, so each must be
            /// non-null before either is called.
            /// </summary>
            public TdsTrimTrailingSpacesMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
            }
            /// <summary>
            /// Checks Point, Set and OnOrOff in that order. The first property whose presence
            /// differs between node and pattern, or whose sub-matcher fails, ends the check with
            /// that failure. Any other node type gets Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult matchResult;
                if (compound is TdsTrimTrailingSpaces)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult matchElemResult;
                    TdsTrimTrailingSpaces elem = ((TdsTrimTrailingSpaces)(compound));
                    matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Point is delegated only when both the node and the pattern have it.
                    if ((elem.Point.HasValue && PointPropMatcher.Specified))
                    {
                        matchElemResult = PointPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.Point.Value)));
                    }
                    else
                    {
                        // Worked case: node without Point and pattern without Point gives HasValue
                        // false and Specified false, so this is a match that binds nothing. With
                        // Point set on either side alone, the result is Fail.
                        if (((!elem.Point.HasValue && !PointPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    // Stops before Set and OnOrOff are read, returning the failing Point result
                    // rather than the combined one.
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                    // Set follows the same presence rule as Point; it is evaluated only after
                    // Point has succeeded.
                    if ((elem.Set.HasValue && SetPropMatcher.Specified))
                    {
                        matchElemResult = SetPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.Set.Value)));
                    }
                    else
                    {
                        if (((!elem.Set.HasValue && !SetPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    // By this point matchResult holds the seed combined with the Point and Set
                    // results, in property order.
                    matchResult = matchResult.Combine(matchElemResult);
                    // OnOrOff is the last property, so its success completes the match.
                    if ((elem.OnOrOff.HasValue && OnOrOffPropMatcher.Specified))
                    {
                        matchElemResult = OnOrOffPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.OnOrOff.Value)));
                    }
                    else
                    {
                        if (((!elem.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    // After all three pass, the returned value is the seed combined with three
                    // sub-results in the order Point, Set, OnOrOff.
                    matchResult = matchResult.Combine(matchElemResult);
                }
                else
                {
                    matchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return matchResult;
            }

            /// <summary>
            /// Three nested loops: Point bindings feed Set, Set bindings feed OnOrOff, and only the
            /// innermost level yields. Each yielded result extends currBs through all three levels.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is TdsTrimTrailingSpaces)
                {
                    TdsTrimTrailingSpaces elem = ((TdsTrimTrailingSpaces)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> pointMatcher;
                    // Both sides have Point: enumerate its atom bindings starting from currBs.
                    if ((elem.Point.HasValue && PointPropMatcher.Specified))
                    {
                        pointMatcher = PointPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.Point.Value)), result, ctxt);
                    }
                    else
                    {
                        // Presence differs on Point, so nothing can match and the sequence ends
                        // with no results.
                        if (((elem.Point.HasValue || PointPropMatcher.Specified)))
                        {
                            yield break;
                        }
                        // Point absent on both sides: pass currBs through as the sole binding so
                        // the Set level runs once.
                        pointMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult in pointMatcher)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> setMatcher;
                        result = nResult;
                        // Set's presence test does not depend on the Point binding, so it gives
                        // the same answer on every pass of the outer loop.
                        if ((elem.Set.HasValue && SetPropMatcher.Specified))
                        {
                            setMatcher = SetPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.Set.Value)), result, ctxt);
                        }
                        else
                        {
                            if (((!elem.Set.HasValue && !SetPropMatcher.Specified)))
                            {
                                setMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // break leaves the Point loop on its first pass, before anything
                                // is yielded. Since no code follows that loop, the enumeration
                                // ends empty, the same outcome as yield break.
                                break;
                            }
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult2 in setMatcher)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> onOrOffMatcher;
                            result = nResult2;
                            // Evaluated once per Set binding, with result holding that binding.
                            if ((elem.OnOrOff.HasValue && OnOrOffPropMatcher.Specified))
                            {
                                onOrOffMatcher = OnOrOffPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.OnOrOff.Value)), result, ctxt);
                            }
                            else
                            {
                                if (((!elem.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)))
                                {
                                    onOrOffMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    // Presence differs on OnOrOff. Because the test is the same
                                    // for every binding, this fires on the first pass before any
                                    // yield, so the sequence is empty.
                                    yield break;
                                }
                            }
                            // Only here are results yielded. Each is a full binding across Point,
                            // Set and OnOrOff.
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult3 in onOrOffMatcher)
                            {
                                result = nResult3;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdsTrimTrailingSpaces _: ((@`_.Point` :…)&amp;(@`_.Set`
            /// :…)&amp;(@`_.OnOrOff` :…))). Clauses appear in the same order that Match and
            /// MultiMatchCompound test the properties.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTrimTrailingSpaces _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdsTso nodes on one optional property, Point. This is the smallest form of the
        /// shared presence-then-delegate scheme.
        /// </summary>
        public class TdsTsoMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            public TdsTsoMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
            }
            /// <summary>
            /// With a single property, the result is Fail for a wrong type or a Point mismatch;
            /// otherwise it is the seed combined with the Point result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult matchResult;
                if (compound is TdsTso)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult matchElemResult;
                    TdsTso elem = ((TdsTso)(compound));
                    matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if ((elem.Point.HasValue && PointPropMatcher.Specified))
                    {
                        matchElemResult = PointPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.Point.Value)));
                    }
                    else
                    {
                        // Point absent on both sides is the only way to succeed without calling
                        // the sub-matcher.
                        if (((!elem.Point.HasValue && !PointPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                }
                else
                {
                    matchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return matchResult;
            }

            /// <summary>
            /// Yields each Point binding built on currBs, or currBs alone when neither side has
            /// Point. A presence mismatch or a wrong node type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is TdsTso)
                {
                    TdsTso elem = ((TdsTso)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> pointMatcher;
                    if ((elem.Point.HasValue && PointPropMatcher.Specified))
                    {
                        pointMatcher = PointPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.Point.Value)), result, ctxt);
                    }
                    else
                    {
                        // Exactly one side has Point: end with an empty sequence.
                        if (((elem.Point.HasValue || PointPropMatcher.Specified)))
                        {
                            yield break;
                        }
                        pointMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    // No further properties follow, so every Point binding is yielded as is.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult in pointMatcher)
                    {
                        result = nResult;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes (TdsTso _: ((@`_.Point` :…))), the same wrapper shape as the multi-property
            /// matchers but with a single clause and no &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTso _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdsUnderLine nodes on four optional properties. Point, Set and OnOrOff are
        /// matched as atoms; Parameters is matched as a compound.
        /// </summary>
        public class TdsUnderLineMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher;
            /// <summary>
            /// Parameters' OptionMatcher wraps a matcher that is used through MatchCompound and
            /// MultiMatchCompound, not the atom entry points.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher;
            /// <summary>
            /// Assigns the four option matchers in property order, without null checks.
            /// </summary>
            public TdsUnderLineMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParametersPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
                this.ParametersPropMatcher = ParametersPropMatcher;
            }
            /// <summary>
            /// Checks Point, Set, OnOrOff, then Parameters, returning the first failure unchanged.
            /// On success, all four sub-results are combined into the seed in that order.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult matchResult;
                if (compound is TdsUnderLine)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult matchElemResult;
                    TdsUnderLine elem = ((TdsUnderLine)(compound));
                    matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Same presence rule as the other atom properties: delegate only when both
                    // sides have Point.
                    if ((elem.Point.HasValue && PointPropMatcher.Specified))
                    {
                        matchElemResult = PointPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.Point.Value)));
                    }
                    else
                    {
                        if (((!elem.Point.HasValue && !PointPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                    // Runs only after Point succeeded; a Set failure skips OnOrOff and Parameters.
                    if ((elem.Set.HasValue && SetPropMatcher.Specified))
                    {
                        matchElemResult = SetPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.Set.Value)));
                    }
                    else
                    {
                        if (((!elem.Set.HasValue && !SetPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                    // Third property; its failure still stops Parameters from being examined.
                    if ((elem.OnOrOff.HasValue && OnOrOffPropMatcher.Specified))
                    {
                        matchElemResult = OnOrOffPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.OnOrOff.Value)));
                    }
                    else
                    {
                        if (((!elem.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                    // Parameters is a compound, so its value goes to MatchCompound without the
                    // cast to Atom used for the other properties.
                    if ((elem.Parameters.HasValue && ParametersPropMatcher.Specified))
                    {
                        matchElemResult = ParametersPropMatcher.Matcher.MatchCompound(elem.Parameters.Value);
                    }
                    else
                    {
                        // No Parameters on either side matches; a node with Parameters against an
                        // unspecified pattern, or the reverse, fails.
                        if (((!elem.Parameters.HasValue && !ParametersPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    // The Parameters result is combined last, completing the four-property result.
                    matchResult = matchResult.Combine(matchElemResult);
                }
                else
                {
                    matchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return matchResult;
            }

            /// <summary>
            /// Four-deep nesting in property order Point, Set, OnOrOff, Parameters. Each level
            /// feeds every binding it produces to the next, and only the innermost loop yields.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is TdsUnderLine)
                {
                    TdsUnderLine elem = ((TdsUnderLine)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> pointMatcher;
                    if ((elem.Point.HasValue && PointPropMatcher.Specified))
                    {
                        pointMatcher = PointPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.Point.Value)), result, ctxt);
                    }
                    else
                    {
                        // Point presence differs: no results at all.
                        if (((elem.Point.HasValue || PointPropMatcher.Specified)))
                        {
                            yield break;
                        }
                        pointMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult in pointMatcher)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> setMatcher;
                        result = nResult;
                        // Set is enumerated afresh for every Point binding, starting from that
                        // binding.
                        if ((elem.Set.HasValue && SetPropMatcher.Specified))
                        {
                            setMatcher = SetPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.Set.Value)), result, ctxt);
                        }
                        else
                        {
                            if (((!elem.Set.HasValue && !SetPropMatcher.Specified)))
                            {
                                setMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // break exits the Point loop on its first pass, before any yield.
                                // No code follows that loop, so the sequence ends empty.
                                break;
                            }
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult2 in setMatcher)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> onOrOffMatcher;
                            result = nResult2;
                            // OnOrOff is enumerated once per Set binding.
                            if ((elem.OnOrOff.HasValue && OnOrOffPropMatcher.Specified))
                            {
                                onOrOffMatcher = OnOrOffPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.OnOrOff.Value)), result, ctxt);
                            }
                            else
                            {
                                if (((!elem.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)))
                                {
                                    onOrOffMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    // OnOrOff presence differs: the test does not vary across
                                    // bindings, so this ends the enumeration before anything is
                                    // yielded.
                                    yield break;
                                }
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult3 in onOrOffMatcher)
                            {
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> parametersMatcher;
                                result = nResult3;
                                // Parameters is enumerated once per OnOrOff binding, with result
                                // holding that binding.
                                if ((elem.Parameters.HasValue && ParametersPropMatcher.Specified))
                                {
                                    // The compound form of multi-matching, mirroring the
                                    // MatchCompound call in Match.
                                    parametersMatcher = ParametersPropMatcher.Matcher.MultiMatchCompound(elem.Parameters.Value, result, ctxt);
                                }
                                else
                                {
                                    if (((!elem.Parameters.HasValue && !ParametersPropMatcher.Specified)))
                                    {
                                        parametersMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                    }
                                    else
                                    {
                                        // Presence differs on Parameters: end the enumeration,
                                        // again before any yield.
                                        yield break;
                                    }
                                }
                                // Each yielded result extends currBs through all four properties.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult4 in parametersMatcher)
                                {
                                    result = nResult4;
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdsUnderLine _: ((@`_.Point` :…)&amp;(@`_.Set` :…)&amp;(@`_.OnOrOff`
            /// :…)&amp;(@`_.Parameters` :…))), with three &amp; separators between four clauses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsUnderLine _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                this.ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdsUnderLineParameters nodes, whose Parameters property holds one of two
        /// alternatives told apart by Kind. Kind 1 is an atom in Value1; Kind 2 is a compound in
        /// Value2.
        /// </summary>
        public class TdsUnderLineParametersMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// A ChoiceMatcher, not an OptionMatcher. It carries the Kind the pattern expects plus
            /// the matcher for that alternative, and has no Specified flag.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher;
            public TdsUnderLineParametersMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ParametersPropMatcher)
            {
                this.ParametersPropMatcher = ParametersPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult matchResult;
                // A wrong node type gets Fail, as in the other matchers.
                if (compound is TdsUnderLineParameters)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult matchElemResult;
                    TdsUnderLineParameters elem = ((TdsUnderLineParameters)(compound));
                    matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The node's Kind must equal the pattern's Kind before any sub-matching.
                    // Worked case: node Kind 2 against pattern Kind 1 fails without calling the
                    // sub-matcher.
                    if ((elem.Parameters.Kind == ParametersPropMatcher.Kind))
                    {
                        // Kind 1 selects the atom alternative Value1, matched through MatchAtom.
                        if ((elem.Parameters.Kind == 1))
                        {
                            matchElemResult = ParametersPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.Parameters.Value1)));
                        }
                        else
                        {
                            // Kind 2 selects the compound alternative Value2, matched through
                            // MatchCompound.
                            if ((elem.Parameters.Kind == 2))
                            {
                                matchElemResult = ParametersPropMatcher.Matcher.MatchCompound(((Zenletia.Common.AST.ICompound)(elem.Parameters.Value2)));
                            }
                            else
                            {
                                // Any other Kind fails, even when node and pattern agree on it.
                                matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    // On success the result is the seed combined with the single Parameters
                    // result.
                    matchResult = matchResult.Combine(matchElemResult);
                }
                else
                {
                    matchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return matchResult;
            }

            /// <summary>
            /// Yields the bindings of the selected alternative, each built on currBs. A wrong node
            /// type or a Kind mismatch yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is TdsUnderLineParameters)
                {
                    TdsUnderLineParameters elem = ((TdsUnderLineParameters)(compound));
                    // Kind mismatch skips the whole block, so nothing is yielded.
                    if ((elem.Parameters.Kind == ParametersPropMatcher.Kind))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> parametersMatcher;
                        if ((elem.Parameters.Kind == 1))
                        {
                            // Kind 1: enumerate atom bindings of Value1.
                            parametersMatcher = ParametersPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.Parameters.Value1)), result, ctxt);
                        }
                        else
                        {
                            if ((elem.Parameters.Kind == 2))
                            {
                                // Kind 2: enumerate compound bindings of Value2.
                                parametersMatcher = ParametersPropMatcher.Matcher.MultiMatchCompound(((Zenletia.Common.AST.ICompound)(elem.Parameters.Value2)), result, ctxt);
                            }
                            else
                            {
                                // An unknown Kind ends with no results, in line with the Fail
                                // returned by Match.
                                yield break;
                            }
                        }
                        // Single property, so every binding of the alternative is yielded
                        // directly.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult in parametersMatcher)
                        {
                            result = nResult;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdsUnderLineParameters _: ((@`_.Parameters` :…))); the choice matcher writes
            /// its own part of the pattern inside the clause.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsUnderLineParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                this.ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdsWidth nodes: Point and Set are optional atoms, while N is a required atom.
        /// </summary>
        public class TdsWidthMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
            /// <summary>
            /// N is held as a plain IMatcher with no Specified flag, so it is matched on every node
            /// that gets past Point and Set.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NPropMatcher;
            /// <summary>
            /// Stores the three matchers unchecked; all three are dereferenced during matching.
            /// </summary>
            public TdsWidthMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.NPropMatcher = NPropMatcher;
            }
            /// <summary>
            /// Checks Point, Set, then N, returning the first failure unchanged; otherwise it
            /// combines all three results.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult matchResult;
                if (compound is TdsWidth)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult matchElemResult;
                    TdsWidth elem = ((TdsWidth)(compound));
                    matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if ((elem.Point.HasValue && PointPropMatcher.Specified))
                    {
                        matchElemResult = PointPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.Point.Value)));
                    }
                    else
                    {
                        // Point absent on both sides is a match that binds nothing; presence on
                        // one side only fails.
                        if (((!elem.Point.HasValue && !PointPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                    if ((elem.Set.HasValue && SetPropMatcher.Specified))
                    {
                        matchElemResult = SetPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.Set.Value)));
                    }
                    else
                    {
                        // Same presence rule for Set, reached only after Point succeeded.
                        if (((!elem.Set.HasValue && !SetPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                    // N is always delegated, cast to Atom, with no presence test.
                    matchElemResult = NPropMatcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.N)));
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                }
                else
                {
                    matchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return matchResult;
            }

            /// <summary>
            /// Nested enumeration: Point bindings feed Set, and each Set binding feeds N. Only N's
            /// results are yielded, and each extends currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;
                if (compound is TdsWidth)
                {
                    TdsWidth elem = ((TdsWidth)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> pointMatcher;
                    if ((elem.Point.HasValue && PointPropMatcher.Specified))
                    {
                        pointMatcher = PointPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.Point.Value)), result, ctxt);
                    }
                    else
                    {
                        // Exactly one side has Point: end with no results.
                        if (((elem.Point.HasValue || PointPropMatcher.Specified)))
                        {
                            yield break;
                        }
                        pointMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult in pointMatcher)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> setMatcher;
                        result = nResult;
                        if ((elem.Set.HasValue && SetPropMatcher.Specified))
                        {
                            setMatcher = SetPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.Set.Value)), result, ctxt);
                        }
                        else
                        {
                            if (((!elem.Set.HasValue && !SetPropMatcher.Specified)))
                            {
                                setMatcher = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // break leaves the Point loop on its first pass before anything is
                                // yielded. Nothing follows the loop, so the sequence ends empty.
                                break;
                            }
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult nResult2 in setMatcher)
                        {
                            result = nResult2;
                            // N's matcher runs once per Set binding and decides how many results
                            // that binding produces; zero means that branch contributes nothing.
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult nMatcher in NPropMatcher.MultiMatchAtom(((Zenletia.Common.AST.Atom)(elem.N)), result, ctxt))
                            {
                                result = nMatcher;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdsWidth _: ((@`_.Point` :…)&amp;(@`_.Set` :…)&amp;(@`_.N` :…))). N's clause
            /// is written the same way as the optional ones.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsWidth _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.N` :");
                this.NPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TdsWithParameterMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher for the optional SPL property of TdsWithParameter nodes.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher SPLPropMatcher;
            /// <summary>
            /// Stores the SPL option matcher without a null check; Match reads its Specified flag
            /// directly.
            /// </summary>
            public TdsWithParameterMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SPLPropMatcher)
            {
                this.SPLPropMatcher = SPLPropMatcher;
            }
            /// <summary>
            /// A wrong node type gets Fail. Otherwise SPL follows the presence rule, and the result
            /// is the seed combined with the SPL result, or the failing SPL result itself.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult matchResult;
                if (compound is TdsWithParameter)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult matchElemResult;
                    TdsWithParameter elem = ((TdsWithParameter)(compound));
                    matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // SPL is delegated, cast to Atom, only when both the node and the pattern have
                    // it.
                    if ((elem.SPL.HasValue && SPLPropMatcher.Specified))
                    {
                        matchElemResult = SPLPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(elem.SPL.Value)));
                    }
                    else
                    {
                        // Worked case: node without SPL against a pattern that specifies SPL gives
                        // HasValue false and Specified true, so both tests are false and the
                        // result is Fail.
                        if (((!elem.SPL.HasValue && !SPLPropMatcher.Specified)))
                        {
                            matchElemResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            matchElemResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((false == matchElemResult.Success))
                    {
                        return matchElemResult;
                    }
                    matchResult = matchResult.Combine(matchElemResult);
                }
                else
                {
                    matchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return matchResult;
            }
        }
    }
}
#pragma warning restore
