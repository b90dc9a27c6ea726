/*
 * Matches parsed Python syntax-tree nodes against patterns, with one matcher class per node kind,
 * each holding matchers for that node's properties. Every class offers three operations. Match
 * checks a node once and stops at the first property that fails. MultiMatchCompound enumerates
 * every way the property matchers can succeed together by nesting one loop per property.
 * GenerateMatchinePattern writes the pattern back out as text. Properties are visited in the same
 * fixed order in all three operations, so the result built for one property is the starting point
 * handed to the next. Optional properties go through an OptionMatcher, which can succeed only when
 * the node's value and the matcher's Specified flag agree.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PyStarEtcNoDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the node's type first, then ParamNoDefault, ParamsMaybeDefault and Kwds in
            /// that order, merging each success into one result with Combine. The first failing
            /// property's own result is returned unchanged, so later properties are never examined.
            /// Any node that is not a PyStarEtcNoDefault gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyStarEtcNoDefault)
                {
                    PyStarEtcNoDefault pyStarEtcNoDefault = (PyStarEtcNoDefault)compound;
                    // Starts from a plain successful result so Combine has something to fold the
                    // property results into. With no failures, the returned value is this seed
                    // combined with all three property results in order.
                    IMatchResult result = new MatchResult(true);
                    IMatchResult paramNoDefaultResult = ParamNoDefaultPropMatcher.MatchCompound(pyStarEtcNoDefault.ParamNoDefault);
                    if (!paramNoDefaultResult.Success)
                    {
                        return paramNoDefaultResult;
                    }
                    result = result.Combine(paramNoDefaultResult);
                    // ParamsMaybeDefault is matched through Match with a leading 0 instead of
                    // MatchCompound, the same call shape that MultiMatch uses in
                    // MultiMatchCompound below.
                    IMatchResult paramsMaybeDefaultResult = ParamsMaybeDefaultPropMatcher.Match(0, pyStarEtcNoDefault.ParamsMaybeDefault);
                    if (!paramsMaybeDefaultResult.Success)
                    {
                        return paramsMaybeDefaultResult;
                    }
                    result = result.Combine(paramsMaybeDefaultResult);
                    IMatchResult kwdsResult;
                    // Kwds is optional. When the node has a value and the pattern specifies one,
                    // the inner matcher decides. When neither has one, the property counts as
                    // matched. A value present on only one side fails, so a node with no Kwds
                    // against a pattern that specifies Kwds ends in MatchResult.Fail.
                    if (pyStarEtcNoDefault.Kwds.HasValue && KwdsPropMatcher.Specified)
                    {
                        kwdsResult = KwdsPropMatcher.Matcher.MatchCompound(pyStarEtcNoDefault.Kwds.Value);
                    }
                    else
                    if (!pyStarEtcNoDefault.Kwds.HasValue && !KwdsPropMatcher.Specified)
                    {
                        kwdsResult = new MatchResult(true);
                    }
                    else
                    {
                        kwdsResult = MatchResult.Fail;
                    }
                    if (!kwdsResult.Success)
                    {
                        return kwdsResult;
                    }
                    result = result.Combine(kwdsResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Enumerates every combined result lazily by nesting one foreach per property. Each
            /// result from the ParamNoDefault matcher becomes the starting result for
            /// ParamsMaybeDefault, and each of those becomes the start for Kwds. For example, if
            /// ParamNoDefault yields two results and ParamsMaybeDefault yields one for each, with
            /// Kwds absent on both sides, two results come out. A node of another type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs carries what the caller has already matched. It is threaded into the
                // first property matcher, and each deeper level then starts from the result
                // produced just above it.
                IMatchResult currentResult = currBs;
                if (compound is PyStarEtcNoDefault)
                {
                    PyStarEtcNoDefault pyStarEtcNoDefault = (PyStarEtcNoDefault)compound;
                    foreach (IMatchResult ParamNoDefaultMatchResult in ParamNoDefaultPropMatcher.MultiMatchCompound(pyStarEtcNoDefault.ParamNoDefault, currentResult, ctxt))
                    {
                        currentResult = ParamNoDefaultMatchResult;
                        foreach (IMatchResult ParamsMaybeDefaultMatchResult in ParamsMaybeDefaultPropMatcher.MultiMatch(0, pyStarEtcNoDefault.ParamsMaybeDefault, currentResult, ctxt))
                        {
                            currentResult = ParamsMaybeDefaultMatchResult;
                            IEnumerable<IMatchResult> KwdspropMatchResult;
                            // The Kwds presence check depends only on the node and the matcher,
                            // never on earlier results. On a mismatch, yield break therefore ends
                            // the whole enumeration before anything has been yielded, and no other
                            // branch could have succeeded.
                            if ((pyStarEtcNoDefault.Kwds.HasValue && KwdsPropMatcher.Specified))
                                KwdspropMatchResult = KwdsPropMatcher.Matcher.MultiMatchCompound(pyStarEtcNoDefault.Kwds.Value, currentResult, ctxt);
                            else if ((!pyStarEtcNoDefault.Kwds.HasValue && !KwdsPropMatcher.Specified))
                            {
                                // With Kwds absent on both sides, the current result passes
                                // through untouched as a one-element sequence, so the innermost
                                // loop still yields it exactly once.
                                KwdspropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                                yield break;
                            // Each Kwds result is a complete match for this node and is yielded as
                            // soon as it is found. A caller that stops early leaves the remaining
                            // combinations uncomputed.
                            foreach (IMatchResult KwdsMatchResult in KwdspropMatchResult)
                            {
                                currentResult = KwdsMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Appends the node type, the bound name _, then one parenthesised @`_.Property` : term
            /// per property, joined by &amp; in the same order matching uses. For sub-pattern texts
            /// P, Q and K it writes (PyStarEtcNoDefault _: ((@`_.ParamNoDefault`
            /// :P)&amp;(@`_.ParamsMaybeDefault` :Q)&amp;(@`_.Kwds` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyStarEtcNoDefault _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.ParamNoDefault` :");
                ParamNoDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParamsMaybeDefault` :");
                ParamsMaybeDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Kwds` :");
                KwdsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses end the property group and then the whole pattern
                // opened at the start. Dropping either leaves the text unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTypeCommentSuffixComma node, whose only checked property is the optional
        /// TypeComment.
        /// </summary>
        public class PyTypeCommentSuffixCommaMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Decides both whether a TypeComment must be present and, when it is, what it must
            /// match. It is set once by the constructor.
            /// </summary>
            private OptionMatcher TypeCommentPropMatcher;
            public PyTypeCommentSuffixCommaMatcher(OptionMatcher TypeCommentPropMatcher)
            {
                this.TypeCommentPropMatcher = TypeCommentPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any other node type. Otherwise it returns the outcome
            /// of the TypeComment option check, merged into a fresh success when that check passes.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTypeCommentSuffixComma)
                {
                    PyTypeCommentSuffixComma pyTypeCommentSuffixComma = (PyTypeCommentSuffixComma)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult TypeCommentResult;
                    // Presence must agree on both sides. A TypeComment on the node with Specified
                    // false, or none on the node with Specified true, fails without the inner
                    // matcher ever being consulted.
                    if (pyTypeCommentSuffixComma.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
                    {
                        TypeCommentResult = TypeCommentPropMatcher.Matcher.MatchCompound(pyTypeCommentSuffixComma.TypeComment.Value);
                    }
                    else
                    if (!pyTypeCommentSuffixComma.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
                    {
                        TypeCommentResult = new MatchResult(true);
                    }
                    else
                    {
                        TypeCommentResult = MatchResult.Fail;
                    }
                    // A failed option check is returned as it is rather than combined, so the
                    // caller sees the TypeComment failure directly.
                    if (!TypeCommentResult.Success)
                    {
                        return TypeCommentResult;
                    }
                    result = result.Combine(TypeCommentResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields the TypeComment matcher's results one by one, starting from currBs. When
            /// TypeComment is absent on both sides it yields currBs alone. A presence mismatch or a
            /// node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyTypeCommentSuffixComma)
                {
                    PyTypeCommentSuffixComma pyTypeCommentSuffixComma = (PyTypeCommentSuffixComma)compound;
                    IEnumerable<IMatchResult> TypeCommentpropMatchResult;
                    if ((pyTypeCommentSuffixComma.TypeComment.HasValue && TypeCommentPropMatcher.Specified))
                        TypeCommentpropMatchResult = TypeCommentPropMatcher.Matcher.MultiMatchCompound(pyTypeCommentSuffixComma.TypeComment.Value, currentResult, ctxt);
                    else if ((pyTypeCommentSuffixComma.TypeComment.HasValue == false && !TypeCommentPropMatcher.Specified))
                    {
                        // No TypeComment on either side means nothing new to match, so the
                        // incoming result is yielded once as the sole match.
                        TypeCommentpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    }
                    else
                        yield break;
                    foreach (IMatchResult TypeCommentMatchResult in TypeCommentpropMatchResult)
                    {
                        currentResult = TypeCommentMatchResult;
                        yield return currentResult;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Writes (PyTypeCommentSuffixComma _: ((@`_.TypeComment` :T))), where T is whatever
            /// the OptionMatcher appends for itself.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTypeCommentSuffixComma _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.TypeComment` :");
                TypeCommentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Follows the same logic as PyTypeCommentSuffixCommaMatcher. Only the type tested and the
        /// type name in the pattern text are PyTypeCommentSuffixSingle instead.
        /// </summary>
        public class PyTypeCommentSuffixSingleMatcher : BaseTypeMatcher
        {
            private OptionMatcher TypeCommentPropMatcher;
            public PyTypeCommentSuffixSingleMatcher(OptionMatcher TypeCommentPropMatcher)
            {
                this.TypeCommentPropMatcher = TypeCommentPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for a node of another type. Otherwise the result hinges
            /// entirely on the TypeComment option check below.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyTypeCommentSuffixSingle)
                {
                    PyTypeCommentSuffixSingle pyTypeCommentSuffixSingle = (PyTypeCommentSuffixSingle)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult TypeCommentResult;
                    // Succeeds only if TypeComment presence on the node agrees with Specified.
                    // When both are present, the inner matcher's verdict decides.
                    if (pyTypeCommentSuffixSingle.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
                    {
                        TypeCommentResult = TypeCommentPropMatcher.Matcher.MatchCompound(pyTypeCommentSuffixSingle.TypeComment.Value);
                    }
                    else
                    if (!pyTypeCommentSuffixSingle.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
                    {
                        TypeCommentResult = new MatchResult(true);
                    }
                    else
                    {
                        TypeCommentResult = MatchResult.Fail;
                    }
                    if (!TypeCommentResult.Success)
                    {
                        return TypeCommentResult;
                    }
                    result = result.Combine(TypeCommentResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Produces the inner TypeComment matcher's results, or currBs once when TypeComment is
            /// absent on both sides. It yields nothing on a presence mismatch or a different node
            /// type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyTypeCommentSuffixSingle)
                {
                    PyTypeCommentSuffixSingle pyTypeCommentSuffixSingle = (PyTypeCommentSuffixSingle)compound;
                    IEnumerable<IMatchResult> TypeCommentpropMatchResult;
                    if ((pyTypeCommentSuffixSingle.TypeComment.HasValue && TypeCommentPropMatcher.Specified))
                        TypeCommentpropMatchResult = TypeCommentPropMatcher.Matcher.MultiMatchCompound(pyTypeCommentSuffixSingle.TypeComment.Value, currentResult, ctxt);
                    else if ((pyTypeCommentSuffixSingle.TypeComment.HasValue == false && !TypeCommentPropMatcher.Specified))
                    {
                        TypeCommentpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    }
                    else
                        yield break;
                    foreach (IMatchResult TypeCommentMatchResult in TypeCommentpropMatchResult)
                    {
                        currentResult = TypeCommentMatchResult;
                        yield return currentResult;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Writes (PyTypeCommentSuffixSingle _: ((@`_.TypeComment` :T))), with T supplied by
            /// the OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTypeCommentSuffixSingle _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.TypeComment` :");
                TypeCommentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyIf2 node through its Condition, Then and optional Else properties.
        /// </summary>
        public class PyIf2Matcher : BaseTypeMatcher
        {
            private IMatcher ConditionPropMatcher;
            private IMatcher ThenPropMatcher;
            /// <summary>
            /// Else is optional, so it uses an OptionMatcher, while Condition and Then are required
            /// and use plain IMatcher instances.
            /// </summary>
            private OptionMatcher ElsePropMatcher;
            public PyIf2Matcher(IMatcher ConditionPropMatcher, IMatcher ThenPropMatcher, OptionMatcher ElsePropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.ThenPropMatcher = ThenPropMatcher;
                this.ElsePropMatcher = ElsePropMatcher;
            }
            /// <summary>
            /// Tests Condition, then Then, then Else, stopping at the first failure and returning
            /// that failure as it is. An if without an else matches only a pattern whose Else is
            /// unspecified.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyIf2)
                {
                    PyIf2 pyIf2 = (PyIf2)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult conditionResult = ConditionPropMatcher.MatchCompound(pyIf2.Condition);
                    if (!conditionResult.Success)
                    {
                        return conditionResult;
                    }
                    result = result.Combine(conditionResult);
                    IMatchResult thenResult = ThenPropMatcher.MatchCompound(pyIf2.Then);
                    if (!thenResult.Success)
                    {
                        return thenResult;
                    }
                    result = result.Combine(thenResult);
                    IMatchResult elseResult;
                    // Else is checked last. A pattern that specifies Else against a node without
                    // one fails here, even after Condition and Then have matched.
                    if (pyIf2.Else.HasValue && ElsePropMatcher.Specified)
                    {
                        elseResult = ElsePropMatcher.Matcher.MatchCompound(pyIf2.Else.Value);
                    }
                    else
                    if (!pyIf2.Else.HasValue && !ElsePropMatcher.Specified)
                    {
                        elseResult = new MatchResult(true);
                    }
                    else
                    {
                        elseResult = MatchResult.Fail;
                    }
                    if (!elseResult.Success)
                    {
                        return elseResult;
                    }
                    result = result.Combine(elseResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Nests one loop each for Condition, Then and Else, so every Then match is tried from
            /// every Condition match. If Condition yields 2 results and Then yields 3 for each,
            /// with Else absent on both sides, 6 results come out. A node of another type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyIf2)
                {
                    PyIf2 pyIf2 = (PyIf2)compound;
                    foreach (IMatchResult ConditionMatchResult in ConditionPropMatcher.MultiMatchCompound(pyIf2.Condition, currentResult, ctxt))
                    {
                        currentResult = ConditionMatchResult;
                        foreach (IMatchResult ThenMatchResult in ThenPropMatcher.MultiMatchCompound(pyIf2.Then, currentResult, ctxt))
                        {
                            currentResult = ThenMatchResult;
                            IEnumerable<IMatchResult> ElsepropMatchResult;
                            // Else presence is fixed by the node and the matcher alone. A mismatch
                            // therefore ends the enumeration before the first yield, and no
                            // combination can succeed.
                            if ((pyIf2.Else.HasValue && ElsePropMatcher.Specified))
                                ElsepropMatchResult = ElsePropMatcher.Matcher.MultiMatchCompound(pyIf2.Else.Value, currentResult, ctxt);
                            else if ((pyIf2.Else.HasValue == false && !ElsePropMatcher.Specified))
                            {
                                ElsepropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                                yield break;
                            foreach (IMatchResult ElseMatchResult in ElsepropMatchResult)
                            {
                                currentResult = ElseMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Writes (PyIf2 _: ((@`_.Condition` :C)&amp;(@`_.Then` :T)&amp;(@`_.Else` :E))) for
            /// sub-pattern texts C, T and E, where E comes from the OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyIf2 _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Then` :");
                ThenPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Else` :");
                ElsePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyAssignment2 node through its two required properties, Left and Right.
        /// </summary>
        public class PyAssignment2Matcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public PyAssignment2Matcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Left is matched first. A Left failure is returned before Right is ever tried, and a
            /// non-PyAssignment2 node gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAssignment2)
                {
                    PyAssignment2 pyAssignment2 = (PyAssignment2)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult leftResult = LeftPropMatcher.MatchCompound(pyAssignment2.Left);
                    if (!leftResult.Success)
                    {
                        return leftResult;
                    }
                    result = result.Combine(leftResult);
                    IMatchResult rightResult = RightPropMatcher.MatchCompound(pyAssignment2.Right);
                    if (!rightResult.Success)
                    {
                        return rightResult;
                    }
                    result = result.Combine(rightResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each Right match is sought starting from one Left result, so what a Left result
            /// carries becomes the start of Right matching. If Left yields one result and Right
            /// yields none from it, nothing is yielded at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyAssignment2)
                {
                    PyAssignment2 pyAssignment2 = (PyAssignment2)compound;
                    foreach (IMatchResult LeftMatchResult in LeftPropMatcher.MultiMatchCompound(pyAssignment2.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (IMatchResult RightMatchResult in RightPropMatcher.MultiMatchCompound(pyAssignment2.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield return currentResult;
                        }
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Writes (PyAssignment2 _: ((@`_.Left` :L)&amp;(@`_.Right` :R))) for sub-pattern texts
            /// L and R.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyAssignment2 _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyAugAssign node through its single AssignOperator property.
        /// </summary>
        public class PyAugAssignMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Tested against AssignOperator with the atom entry points, not the compound ones used
            /// by the other matchers here.
            /// </summary>
            private IMatcher AssignOperatorPropMatcher;
            public PyAugAssignMatcher(IMatcher AssignOperatorPropMatcher)
            {
                this.AssignOperatorPropMatcher = AssignOperatorPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAugAssign)
                {
                    PyAugAssign pyAugAssign = (PyAugAssign)compound;
                    IMatchResult result = new MatchResult(true);
                    // AssignOperator goes through MatchAtom rather than MatchCompound, so it is
                    // handled as an atom-valued property and not as a child node.
                    IMatchResult assignOperatorResult = AssignOperatorPropMatcher.MatchAtom(pyAugAssign.AssignOperator);
                    if (!assignOperatorResult.Success)
                    {
                        return assignOperatorResult;
                    }
                    result = result.Combine(assignOperatorResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyAugAssign)
                {
                    PyAugAssign pyAugAssign = (PyAugAssign)compound;
                    // Passes currBs to MultiMatchAtom and yields every operator match unchanged.
                    // If the operator matcher yields nothing, this matcher yields nothing.
                    foreach (IMatchResult AssignOperatorMatchResult in AssignOperatorPropMatcher.MultiMatchAtom(pyAugAssign.AssignOperator, currentResult, ctxt))
                    {
                        currentResult = AssignOperatorMatchResult;
                        yield return currentResult;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Writes (PyAugAssign _: ((@`_.AssignOperator` :A))), where A is the operator
            /// matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyAugAssign _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.AssignOperator` :");
                AssignOperatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyCommaExpr node by delegating its single Expr property to one inner matcher.
        /// </summary>
        public class PyCommaExprMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            public PyCommaExprMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// The result is Fail for other node types. Otherwise it is Expr's failure as it is, or
            /// a fresh success combined with Expr's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyCommaExpr)
                {
                    PyCommaExpr pyCommaExpr = (PyCommaExpr)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult exprResult = ExprPropMatcher.MatchCompound(pyCommaExpr.Expr);
                    if (!exprResult.Success)
                    {
                        return exprResult;
                    }
                    result = result.Combine(exprResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields exactly the results the Expr matcher produces from currBs, one per Expr
            /// match. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyCommaExpr)
                {
                    PyCommaExpr pyCommaExpr = (PyCommaExpr)compound;
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(pyCommaExpr.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Writes (PyCommaExpr _: ((@`_.Expr` :X))) for the Expr sub-pattern text X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyCommaExpr _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyExprStat node through its single Expr property. The logic is the same as
        /// PyCommaExprMatcher, with a different node type.
        /// </summary>
        public class PyExprStatMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            public PyExprStatMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// A PyExprStat with a non-matching Expr returns the Expr failure itself, and any other
            /// node type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyExprStat)
                {
                    PyExprStat pyExprStat = (PyExprStat)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult exprResult = ExprPropMatcher.MatchCompound(pyExprStat.Expr);
                    if (!exprResult.Success)
                    {
                        return exprResult;
                    }
                    result = result.Combine(exprResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Forwards currBs to the Expr matcher and yields each of its results in turn. A
            /// different node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyExprStat)
                {
                    PyExprStat pyExprStat = (PyExprStat)compound;
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(pyExprStat.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Writes (PyExprStat _: ((@`_.Expr` :X))) for the Expr sub-pattern text X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyExprStat _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyFor2 node through its three required properties: Variable, ASequence and
        /// Body.
        /// </summary>
        public class PyFor2Matcher : BaseTypeMatcher
        {
            private IMatcher VariablePropMatcher;
            private IMatcher ASequencePropMatcher;
            private IMatcher BodyPropMatcher;
            public PyFor2Matcher(IMatcher VariablePropMatcher, IMatcher ASequencePropMatcher, IMatcher BodyPropMatcher)
            {
                this.VariablePropMatcher = VariablePropMatcher;
                this.ASequencePropMatcher = ASequencePropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }
            /// <summary>
            /// Checks Variable, then ASequence, then Body, returning the first failing property's
            /// result unchanged. Only when all three pass is their combination returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyFor2)
                {
                    PyFor2 pyFor2 = (PyFor2)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult variableResult = VariablePropMatcher.MatchCompound(pyFor2.Variable);
                    if (!variableResult.Success)
                    {
                        return variableResult;
                    }
                    result = result.Combine(variableResult);
                    IMatchResult aSequenceResult = ASequencePropMatcher.MatchCompound(pyFor2.ASequence);
                    if (!aSequenceResult.Success)
                    {
                        return aSequenceResult;
                    }
                    result = result.Combine(aSequenceResult);
                    IMatchResult bodyResult = BodyPropMatcher.MatchCompound(pyFor2.Body);
                    if (!bodyResult.Success)
                    {
                        return bodyResult;
                    }
                    result = result.Combine(bodyResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Three nested loops try every ASequence match from each Variable match, and every
            /// Body match from each of those. If each level yields 2 results per input, up to 8
            /// results come out. An empty level at any depth cuts off that branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyFor2)
                {
                    PyFor2 pyFor2 = (PyFor2)compound;
                    foreach (IMatchResult VariableMatchResult in VariablePropMatcher.MultiMatchCompound(pyFor2.Variable, currentResult, ctxt))
                    {
                        currentResult = VariableMatchResult;
                        foreach (IMatchResult ASequenceMatchResult in ASequencePropMatcher.MultiMatchCompound(pyFor2.ASequence, currentResult, ctxt))
                        {
                            currentResult = ASequenceMatchResult;
                            foreach (IMatchResult BodyMatchResult in BodyPropMatcher.MultiMatchCompound(pyFor2.Body, currentResult, ctxt))
                            {
                                currentResult = BodyMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                    yield break;
                }
            }

            /// <summary>
            /// Writes (PyFor2 _: ((@`_.Variable` :V)&amp;(@`_.ASequence` :S)&amp;(@`_.Body` :B)))
            /// for sub-pattern texts V, S and B, in matching order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyFor2 _");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                builder.Append("@`_.Variable` :");
                VariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ASequence` :");
                ASequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
