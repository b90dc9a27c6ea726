/*
 * Matches Python parameter-list syntax nodes against patterns, with one nested matcher class per
 * node type, each holding sub-matchers for that node's properties. Each matcher offers up to three
 * paths. Match gives a single yes/no test: it checks the node type, then each property in
 * declaration order, and folds successful property results together. MultiMatchCompound enumerates
 * every way the properties can match, passing the partial result from one property into the next
 * so that later properties build on earlier ones. GenerateMatchinePattern writes the matcher out
 * as text, and optional properties go through an OptionMatcher whose Specified flag must agree
 * with whether the node has a value.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Python.AST.AMG
{
    #region MATCHER PROCESSOR
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Matchers
        #region PyParamNoDefaultMatcher
        public partial class PyParamNoDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Appends the node type with a `_` binder, then one parenthesised `@`_.Name` :` group
            /// per property, each filled by the sub-matcher's own pattern and joined by &amp;. With
            /// sub-patterns P and T the output is "(PyParamNoDefault _: ((@`_.Param`
            /// :P)&amp;(@`_.TypeComment` :T)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParamNoDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Param` :"); {
                    // The sub-matcher appends in place into the same builder, so nested matchers
                    // produce nested pattern text with no intermediate strings.
                    ParamPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeComment` :"); {
                    TypeCommentPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                // These two closings balance the ": (" and the leading "(" appended at the start;
                // adding or removing a property group must keep the counts equal.
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion PyParamNoDefaultMatcher
        #region PyParamNoDefaultCommaMatcher
        /// <summary>
        /// Matches PyParamNoDefaultComma nodes by a required Param property and an optional
        /// TypeComment property.
        /// </summary>
        public class PyParamNoDefaultCommaMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for Param, which is always matched because this property is required.
            /// </summary>
            private IMatcher ParamPropMatcher;
            /// <summary>
            /// Wraps the TypeComment sub-matcher; its Specified flag says whether the pattern
            /// expects a type comment at all, and its Matcher is used only when one is both
            /// expected and present.
            /// </summary>
            private OptionMatcher TypeCommentPropMatcher;
            /// <summary>
            /// Stores the sub-matchers as given; the matcher keeps them for its whole life and
            /// performs no checks here.
            /// </summary>
            public PyParamNoDefaultCommaMatcher(IMatcher ParamPropMatcher, OptionMatcher TypeCommentPropMatcher)
            {
                this.ParamPropMatcher = ParamPropMatcher;
                this.TypeCommentPropMatcher = TypeCommentPropMatcher;
            }
            /// <summary>
            /// Returns a single result: the combined result when every property matches, the first
            /// failing property's result otherwise, and MatchResult.Fail for any other node type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A compound of any other type, including null, fails the `is` test and reaches
                // the final else.
                if (compound is PyParamNoDefaultComma)
                {
                    PyParamNoDefaultComma node = ((PyParamNoDefaultComma)(compound));
                    // Starts from an empty successful result so that each successful property
                    // result has something to be combined into.
                    IMatchResult matchResult = new MatchResult(true);
                    IMatchResult propMatchResult = ParamPropMatcher.MatchCompound(node.Param);
                    // Returns the failing sub-result itself rather than MatchResult.Fail, so the
                    // caller sees the property-level failure and TypeComment is never examined.
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    // Option rule: present and specified delegates to the inner matcher; absent
                    // and unspecified counts as success; any other combination fails.
                    if (node.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
                    {
                        propMatchResult = TypeCommentPropMatcher.Matcher.MatchCompound(node.TypeComment.Value);
                    }
                    else if (!node.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        // Presence mismatch, for example a node that carries a type comment while
                        // the pattern left TypeComment unspecified, or the reverse.
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    // Only reached when both properties succeeded, so the combined result holds
                    // both contributions.
                    matchResult = matchResult.Combine(propMatchResult);
                    return matchResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Lazy iterator over every way this node can match, starting from currBs; a node of
            /// the wrong type yields an empty sequence instead of a Fail result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyParamNoDefaultComma)
                {
                    PyParamNoDefaultComma node = ((PyParamNoDefaultComma)(compound));
                    // Each Param candidate is fed into the TypeComment step, so every result
                    // yielded below extends one Param candidate.
                    foreach (IMatchResult ParamMatchResult in ParamPropMatcher.MultiMatchCompound(node.Param, currentResult, ctxt))
                    {
                        // Reset on every outer iteration, so the TypeComment step always starts
                        // from the current Param candidate and not from a result left over by the
                        // previous pass.
                        currentResult = ParamMatchResult;
                        IEnumerable<IMatchResult> TypeCommentpropMatchResult;
                        if (node.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
                        {
                            TypeCommentpropMatchResult = TypeCommentPropMatcher.Matcher.MultiMatchCompound(node.TypeComment.Value, currentResult, ctxt);
                        }
                        else if (!node.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
                        {
                            // Wraps the unchanged result in a one-element sequence so the shared
                            // loop below handles the "absent and unspecified" case as exactly one
                            // path.
                            TypeCommentpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                        {
                            // Ends the whole iterator; the presence check depends only on the node
                            // and the option, so every remaining Param candidate would reach this
                            // same branch anyway.
                            yield break;
                        }
                        foreach (IMatchResult TypeCommentMatchResult in TypeCommentpropMatchResult)
                        {
                            currentResult = TypeCommentMatchResult;
                            // Results are produced lazily, so sub-matchers run only as far as the
                            // consumer enumerates.
                            yield return currentResult;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the same two-property shape as PyParamNoDefaultMatcher, using this node's
            /// type name in the header.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParamNoDefaultComma _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Param` :"); {
                    ParamPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeComment` :"); {
                    TypeCommentPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion PyParamNoDefaultCommaMatcher
        #region PyParamsNoDefaultMatcher
        /// <summary>
        /// Matches PyParamsNoDefault nodes through two parameter lists, ParamsNoDefault then
        /// ParamsWithDefault, followed by an optional StarEtc.
        /// </summary>
        public class PyParamsNoDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the list of PyParamNoDefault items.
            /// </summary>
            private ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher;
            /// <summary>
            /// Sequence matcher over the list of PyParamWithDefault items.
            /// </summary>
            private ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher;
            /// <summary>
            /// Option wrapper for StarEtc, with the same Specified-versus-present rule as the type
            /// comment in the matcher above.
            /// </summary>
            private OptionMatcher StarEtcPropMatcher;
            public PyParamsNoDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
            {
                this.ParamsNoDefaultPropMatcher = ParamsNoDefaultPropMatcher;
                this.ParamsWithDefaultPropMatcher = ParamsWithDefaultPropMatcher;
                this.StarEtcPropMatcher = StarEtcPropMatcher;
            }
            /// <summary>
            /// Checks properties in a fixed order (ParamsNoDefault, ParamsWithDefault, StarEtc) and
            /// stops at the first failure, so later sub-matchers are not run once an earlier one
            /// fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyParamsNoDefault)
                {
                    PyParamsNoDefault node = ((PyParamsNoDefault)(compound));
                    IMatchResult matchResult = new MatchResult(true);
                    // Sequence properties go through Match with 0 as the first argument, the
                    // position in the node's list where matching begins.
                    IMatchResult propMatchResult = ParamsNoDefaultPropMatcher.Match(0, node.ParamsNoDefault);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    // Reuses propMatchResult for each property in turn; only its success check and
                    // its Combine into matchResult matter between steps.
                    propMatchResult = ParamsWithDefaultPropMatcher.Match(0, node.ParamsWithDefault);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    // Same three-way option rule as elsewhere: both present and specified
                    // delegates, both absent succeeds, a mismatch fails.
                    if (node.StarEtc.HasValue && StarEtcPropMatcher.Specified)
                    {
                        propMatchResult = StarEtcPropMatcher.Matcher.MatchCompound(node.StarEtc.Value);
                    }
                    else if (!node.StarEtc.HasValue && !StarEtcPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    // Success requires all three steps to pass, and the returned result folds all
                    // three contributions into the initial empty success.
                    return matchResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Nested enumeration in property order yields one result per combination of
            /// candidates; with 2 ParamsNoDefault candidates, 3 ParamsWithDefault candidates each
            /// and 1 StarEtc result each, it yields 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyParamsNoDefault)
                {
                    PyParamsNoDefault node = ((PyParamsNoDefault)(compound));
                    // MultiMatch receives currentResult at call time, so the starting point is
                    // fixed before the loop begins.
                    foreach (IMatchResult ParamsNoDefaultMatchResult in ParamsNoDefaultPropMatcher.MultiMatch(0, node.ParamsNoDefault, currentResult, ctxt))
                    {
                        // Each outer candidate overwrites currentResult before the inner list is
                        // matched; moving this assignment would let results from one branch leak
                        // into the next.
                        currentResult = ParamsNoDefaultMatchResult;
                        // The inner list match runs again for every outer candidate, because its
                        // start point differs each time.
                        foreach (IMatchResult ParamsWithDefaultMatchResult in ParamsWithDefaultPropMatcher.MultiMatch(0, node.ParamsWithDefault, currentResult, ctxt))
                        {
                            currentResult = ParamsWithDefaultMatchResult;
                            IEnumerable<IMatchResult> StarEtcpropMatchResult;
                            if (node.StarEtc.HasValue && StarEtcPropMatcher.Specified)
                            {
                                StarEtcpropMatchResult = StarEtcPropMatcher.Matcher.MultiMatchCompound(node.StarEtc.Value, currentResult, ctxt);
                            }
                            else if (!node.StarEtc.HasValue && !StarEtcPropMatcher.Specified)
                            {
                                StarEtcpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                            {
                                // Leaves the whole iterator and not just this loop; because the
                                // mismatch does not depend on any candidate, no combination could
                                // get past it.
                                yield break;
                            }
                            foreach (IMatchResult StarEtcMatchResult in StarEtcpropMatchResult)
                            {
                                currentResult = StarEtcMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes three property groups joined by &amp;, in the same order Match checks them,
            /// so the text reflects the matcher's structure.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParamsNoDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParamsNoDefault` :"); {
                    ParamsNoDefaultPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParamsWithDefault` :"); {
                    ParamsWithDefaultPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StarEtc` :"); {
                    StarEtcPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion PyParamsNoDefaultMatcher
        #region PyParamsSlashNoDefaultMatcher
        /// <summary>
        /// Matches PyParamsSlashNoDefault nodes by a required SlashNoDefault part, two parameter
        /// lists and an optional StarEtc, in that order.
        /// </summary>
        public class PyParamsSlashNoDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Plain matcher for the required SlashNoDefault part; unlike the optional properties
            /// it has no presence check.
            /// </summary>
            private IMatcher SlashNoDefaultPropMatcher;
            private ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher;
            private ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher;
            private OptionMatcher StarEtcPropMatcher;
            /// <summary>
            /// The parameter order of this constructor matches the order in which the properties
            /// are checked and written out.
            /// </summary>
            public PyParamsSlashNoDefaultMatcher(IMatcher SlashNoDefaultPropMatcher, ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
            {
                this.SlashNoDefaultPropMatcher = SlashNoDefaultPropMatcher;
                this.ParamsNoDefaultPropMatcher = ParamsNoDefaultPropMatcher;
                this.ParamsWithDefaultPropMatcher = ParamsWithDefaultPropMatcher;
                this.StarEtcPropMatcher = StarEtcPropMatcher;
            }
            /// <summary>
            /// Four sequential checks; the first failing property's result is returned as is, and a
            /// node of another type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyParamsSlashNoDefault)
                {
                    PyParamsSlashNoDefault node = ((PyParamsSlashNoDefault)(compound));
                    IMatchResult matchResult = new MatchResult(true);
                    // The required part is matched through MatchCompound directly, so its own
                    // matcher decides how an empty or null property is treated.
                    IMatchResult propMatchResult = SlashNoDefaultPropMatcher.MatchCompound(node.SlashNoDefault);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    // Runs only after SlashNoDefault succeeded; both lists use index 0 as the
                    // start.
                    propMatchResult = ParamsNoDefaultPropMatcher.Match(0, node.ParamsNoDefault);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    propMatchResult = ParamsWithDefaultPropMatcher.Match(0, node.ParamsWithDefault);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    // Optional StarEtc is decided last, after all required and list properties
                    // have passed.
                    if (node.StarEtc.HasValue && StarEtcPropMatcher.Specified)
                    {
                        propMatchResult = StarEtcPropMatcher.Matcher.MatchCompound(node.StarEtc.Value);
                    }
                    else if (!node.StarEtc.HasValue && !StarEtcPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    return matchResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Four-level nesting: each SlashNoDefault candidate drives the list matchers, which in
            /// turn drive StarEtc; the total yield count is the product of the candidate counts
            /// along each path.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyParamsSlashNoDefault)
                {
                    PyParamsSlashNoDefault node = ((PyParamsSlashNoDefault)(compound));
                    // The outermost loop is the required part, so a node with no SlashNoDefault
                    // candidates yields nothing at all.
                    foreach (IMatchResult SlashNoDefaultMatchResult in SlashNoDefaultPropMatcher.MultiMatchCompound(node.SlashNoDefault, currentResult, ctxt))
                    {
                        currentResult = SlashNoDefaultMatchResult;
                        foreach (IMatchResult ParamsNoDefaultMatchResult in ParamsNoDefaultPropMatcher.MultiMatch(0, node.ParamsNoDefault, currentResult, ctxt))
                        {
                            // The value passed into the ParamsWithDefault match on the next line
                            // comes from this assignment, so ParamsWithDefault always extends the
                            // current ParamsNoDefault candidate.
                            currentResult = ParamsNoDefaultMatchResult;
                            foreach (IMatchResult ParamsWithDefaultMatchResult in ParamsWithDefaultPropMatcher.MultiMatch(0, node.ParamsWithDefault, currentResult, ctxt))
                            {
                                currentResult = ParamsWithDefaultMatchResult;
                                IEnumerable<IMatchResult> StarEtcpropMatchResult;
                                if (node.StarEtc.HasValue && StarEtcPropMatcher.Specified)
                                {
                                    StarEtcpropMatchResult = StarEtcPropMatcher.Matcher.MultiMatchCompound(node.StarEtc.Value, currentResult, ctxt);
                                }
                                else if (!node.StarEtc.HasValue && !StarEtcPropMatcher.Specified)
                                {
                                    StarEtcpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                                }
                                else
                                {
                                    // Stops every enclosing loop at once; the option mismatch is a
                                    // property of the node, so enumerating further candidates
                                    // could not change it.
                                    yield break;
                                }
                                foreach (IMatchResult StarEtcMatchResult in StarEtcpropMatchResult)
                                {
                                    currentResult = StarEtcMatchResult;
                                    yield return currentResult;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits four &amp;-joined groups; with sub-patterns S, N, W and E the text is
            /// "(PyParamsSlashNoDefault _: ((@`_.SlashNoDefault` :S)&amp;(@`_.ParamsNoDefault`
            /// :N)&amp;(@`_.ParamsWithDefault` :W)&amp;(@`_.StarEtc` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParamsSlashNoDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SlashNoDefault` :"); {
                    SlashNoDefaultPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParamsNoDefault` :"); {
                    ParamsNoDefaultPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParamsWithDefault` :"); {
                    ParamsWithDefaultPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StarEtc` :"); {
                    StarEtcPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion PyParamsSlashNoDefaultMatcher
        #region PyParamsSlashWithDefaultMatcher
        /// <summary>
        /// Matches PyParamsSlashWithDefault nodes by a required SlashWithDefault part, a list of
        /// parameters with defaults and an optional StarEtc.
        /// </summary>
        public class PyParamsSlashWithDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required sub-matcher for SlashWithDefault, always invoked first.
            /// </summary>
            private IMatcher SlashWithDefaultPropMatcher;
            private ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher;
            private OptionMatcher StarEtcPropMatcher;
            public PyParamsSlashWithDefaultMatcher(IMatcher SlashWithDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
            {
                this.SlashWithDefaultPropMatcher = SlashWithDefaultPropMatcher;
                this.ParamsWithDefaultPropMatcher = ParamsWithDefaultPropMatcher;
                this.StarEtcPropMatcher = StarEtcPropMatcher;
            }
            /// <summary>
            /// Same fold as the other matchers: an empty success, then each property's result
            /// combined in order, returning early on the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyParamsSlashWithDefault)
                {
                    PyParamsSlashWithDefault node = ((PyParamsSlashWithDefault)(compound));
                    IMatchResult matchResult = new MatchResult(true);
                    // A failure here skips the list and StarEtc checks entirely.
                    IMatchResult propMatchResult = SlashWithDefaultPropMatcher.MatchCompound(node.SlashWithDefault);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    // Only the with-default list exists on this node type, so there is a single
                    // sequence step.
                    propMatchResult = ParamsWithDefaultPropMatcher.Match(0, node.ParamsWithDefault);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    // Both sides of the option must agree: a pattern that specifies StarEtc fails
                    // on a node without one, and the reverse also fails.
                    if (node.StarEtc.HasValue && StarEtcPropMatcher.Specified)
                    {
                        propMatchResult = StarEtcPropMatcher.Matcher.MatchCompound(node.StarEtc.Value);
                    }
                    else if (!node.StarEtc.HasValue && !StarEtcPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    return matchResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Three-level enumeration: SlashWithDefault candidates, then list candidates, then
            /// StarEtc results; each yielded value extends exactly one path through the three.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyParamsSlashWithDefault)
                {
                    PyParamsSlashWithDefault node = ((PyParamsSlashWithDefault)(compound));
                    foreach (IMatchResult SlashWithDefaultMatchResult in SlashWithDefaultPropMatcher.MultiMatchCompound(node.SlashWithDefault, currentResult, ctxt))
                    {
                        // Each outer candidate resets the running result so that inner matches
                        // start from that candidate alone.
                        currentResult = SlashWithDefaultMatchResult;
                        foreach (IMatchResult ParamsWithDefaultMatchResult in ParamsWithDefaultPropMatcher.MultiMatch(0, node.ParamsWithDefault, currentResult, ctxt))
                        {
                            currentResult = ParamsWithDefaultMatchResult;
                            IEnumerable<IMatchResult> StarEtcpropMatchResult;
                            if (node.StarEtc.HasValue && StarEtcPropMatcher.Specified)
                            {
                                StarEtcpropMatchResult = StarEtcPropMatcher.Matcher.MultiMatchCompound(node.StarEtc.Value, currentResult, ctxt);
                            }
                            else if (!node.StarEtc.HasValue && !StarEtcPropMatcher.Specified)
                            {
                                StarEtcpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                            {
                                // A presence mismatch ends the iterator with no results, even when
                                // earlier properties had matched.
                                yield break;
                            }
                            foreach (IMatchResult StarEtcMatchResult in StarEtcpropMatchResult)
                            {
                                currentResult = StarEtcMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Three groups in check order; the header names PyParamsSlashWithDefault, so patterns
            /// for the slash-with-default and slash-no-default forms are distinguishable.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParamsSlashWithDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SlashWithDefault` :"); {
                    SlashWithDefaultPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParamsWithDefault` :"); {
                    ParamsWithDefaultPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StarEtc` :"); {
                    StarEtcPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion PyParamsSlashWithDefaultMatcher
        #region PyParamsStarEtcMatcher
        /// <summary>
        /// Matches PyParamsStarEtc nodes, whose only property is a StarEtc part that is required
        /// here and not optional.
        /// </summary>
        public class PyParamsStarEtcMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Plain matcher instead of an OptionMatcher, so there is no Specified flag and no
            /// presence rule for this property.
            /// </summary>
            private IMatcher StarEtcPropMatcher;
            public PyParamsStarEtcMatcher(IMatcher StarEtcPropMatcher)
            {
                this.StarEtcPropMatcher = StarEtcPropMatcher;
            }
            /// <summary>
            /// Succeeds only when the node has the right type and its StarEtc sub-matcher succeeds;
            /// the result is that sub-result combined into an empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyParamsStarEtc)
                {
                    PyParamsStarEtc node = ((PyParamsStarEtc)(compound));
                    IMatchResult matchResult = new MatchResult(true);
                    // Passes node.StarEtc directly, with no HasValue test, in contrast to the
                    // other classes here, where StarEtc is optional.
                    IMatchResult propMatchResult = StarEtcPropMatcher.MatchCompound(node.StarEtc);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    return matchResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Passes each StarEtc result through unchanged and in order, so this matcher yields
            /// exactly as many results as its sub-matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyParamsStarEtc)
                {
                    PyParamsStarEtc node = ((PyParamsStarEtc)(compound));
                    foreach (IMatchResult StarEtcMatchResult in StarEtcPropMatcher.MultiMatchCompound(node.StarEtc, currentResult, ctxt))
                    {
                        currentResult = StarEtcMatchResult;
                        yield return currentResult;
                    }
                }
            }
            /// <summary>
            /// Single-property form; with sub-pattern E the output is "(PyParamsStarEtc _:
            /// ((@`_.StarEtc` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParamsStarEtc _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarEtc` :"); {
                    StarEtcPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion PyParamsStarEtcMatcher
        #region PyParamsWithDefaultMatcher
        /// <summary>
        /// Matches PyParamsWithDefault nodes by a list of parameters with defaults and an optional
        /// StarEtc.
        /// </summary>
        public class PyParamsWithDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the with-default parameter list.
            /// </summary>
            private ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher;
            /// <summary>
            /// Option wrapper for StarEtc, where Specified must match whether the node carries a
            /// value.
            /// </summary>
            private OptionMatcher StarEtcPropMatcher;
            public PyParamsWithDefaultMatcher(ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, OptionMatcher StarEtcPropMatcher)
            {
                this.ParamsWithDefaultPropMatcher = ParamsWithDefaultPropMatcher;
                this.StarEtcPropMatcher = StarEtcPropMatcher;
            }
            /// <summary>
            /// The list is checked first and must succeed before the option rule is tried; either
            /// failure is returned as soon as it occurs.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyParamsWithDefault)
                {
                    PyParamsWithDefault node = ((PyParamsWithDefault)(compound));
                    IMatchResult matchResult = new MatchResult(true);
                    // Index 0 starts the list match at the beginning of node.ParamsWithDefault.
                    IMatchResult propMatchResult = ParamsWithDefaultPropMatcher.Match(0, node.ParamsWithDefault);
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    // With an empty node list and an unspecified StarEtc, the result depends only
                    // on what the sequence matcher returns for the empty list.
                    if (node.StarEtc.HasValue && StarEtcPropMatcher.Specified)
                    {
                        propMatchResult = StarEtcPropMatcher.Matcher.MatchCompound(node.StarEtc.Value);
                    }
                    else if (!node.StarEtc.HasValue && !StarEtcPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    if (!propMatchResult.Success)
                    {
                        return propMatchResult;
                    }
                    matchResult = matchResult.Combine(propMatchResult);
                    return matchResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Two-level enumeration: every list candidate is extended by every StarEtc result, or
            /// by itself when StarEtc is absent on both sides.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyParamsWithDefault)
                {
                    PyParamsWithDefault node = ((PyParamsWithDefault)(compound));
                    foreach (IMatchResult ParamsWithDefaultMatchResult in ParamsWithDefaultPropMatcher.MultiMatch(0, node.ParamsWithDefault, currentResult, ctxt))
                    {
                        currentResult = ParamsWithDefaultMatchResult;
                        IEnumerable<IMatchResult> StarEtcpropMatchResult;
                        if (node.StarEtc.HasValue && StarEtcPropMatcher.Specified)
                        {
                            StarEtcpropMatchResult = StarEtcPropMatcher.Matcher.MultiMatchCompound(node.StarEtc.Value, currentResult, ctxt);
                        }
                        else if (!node.StarEtc.HasValue && !StarEtcPropMatcher.Specified)
                        {
                            // Keeps the list candidate unchanged as the single path when neither
                            // the node nor the pattern has StarEtc.
                            StarEtcpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                        {
                            // Ends enumeration for all list candidates, since the mismatch is the
                            // same for each of them.
                            yield break;
                        }
                        foreach (IMatchResult StarEtcMatchResult in StarEtcpropMatchResult)
                        {
                            currentResult = StarEtcMatchResult;
                            yield return currentResult;
                        }
                    }
                }
            }
            /// <summary>
            /// Two groups in check order; with sub-patterns W and E the output is
            /// "(PyParamsWithDefault _: ((@`_.ParamsWithDefault` :W)&amp;(@`_.StarEtc` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParamsWithDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParamsWithDefault` :"); {
                    ParamsWithDefaultPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StarEtc` :"); {
                    StarEtcPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion PyParamsWithDefaultMatcher
        #region PyParamWithDefaultMatcher
        public partial class PyParamWithDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Param property of a PyParamWithDefault node.
            /// </summary>
            private IMatcher ParamPropMatcher;
            /// <summary>
            /// Sub-matcher for the Default property, held as a plain matcher with no presence flag.
            /// </summary>
            private IMatcher DefaultPropMatcher;
            /// <summary>
            /// Option wrapper for TypeComment, following the same Specified-versus-present rule as
            /// the other optional properties in this file.
            /// </summary>
            private OptionMatcher TypeCommentPropMatcher;
        }
        #endregion PyParamWithDefaultMatcher
        #endregion Matchers
    }
    #endregion MATCHER PROCESSOR
}
