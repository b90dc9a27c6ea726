/*
 * Type-specific matchers check whether an AST node is one particular Python parameter or star-etc
 * node type, and whether each of its members satisfies a sub-matcher given at construction. Each
 * matcher offers three routes. Match returns one combined result and stops at the first failing
 * member. MultiMatchCompound lists every way the members can match by nesting the sub-matchers'
 * enumerations in member order, passing the running result from one member into the next.
 * GenerateMatchinePattern writes a text pattern assembled from the sub-matchers' own patterns.
 * Optional members pair a HasValue/Value member with an OptionMatcher, and they match only when
 * presence on the node and on the matcher agree.
 */
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.Text;

namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PyParamWithDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Keeps one sub-matcher per member of PyParamWithDefault; TypeComment is optional on
            /// the node, so its matcher is an OptionMatcher whose Specified flag says whether a
            /// type comment is expected at all.
            /// </summary>
            public PyParamWithDefaultMatcher(IMatcher ParamPropMatcher, IMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
            {
                this.ParamPropMatcher = ParamPropMatcher;
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.TypeCommentPropMatcher = TypeCommentPropMatcher;
            }

            /// <summary>
            /// Gives one answer: a node of the wrong type fails at once; otherwise Param, Default
            /// and TypeComment are tried in that order, and each success is folded into resultTmp
            /// with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult resultTmp;

                // Any other node type, including a node of a different parameter kind, goes
                // straight to MatchResult.Fail without consulting any sub-matcher.
                if (compound is PyParamWithDefault)
                {
                    var _ = (PyParamWithDefault)compound;

                    // Starts from an empty success so that the first Combine has something to
                    // merge into.
                    resultTmp = new MatchResult(true);

                    // match member Param
                    {
                        IMatchResult matchResult;
                        matchResult = ParamPropMatcher.MatchCompound(_.Param);
                        // Returns the member's own failing result rather than MatchResult.Fail, so
                        // whatever that result carries reaches the caller unchanged, and the later
                        // members are never tried.
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        // Merges the Param result into the running result; Default and TypeComment
                        // are merged after it in the same way.
                        resultTmp = resultTmp.Combine(matchResult);
                    }

                    // match member Default
                    {
                        IMatchResult matchResult;
                        matchResult = DefaultPropMatcher.MatchCompound(_.Default);
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }

                    // match member TypeComment
                    {
                        IMatchResult matchResult;
                        // There are four cases. Value present and matcher specified: the inner
                        // matcher decides. Neither present: automatic success. Value present but
                        // no matcher specified, or matcher specified but no value: the member
                        // fails.
                        if (_.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
                        {
                            matchResult = TypeCommentPropMatcher.Matcher.MatchCompound(_.TypeComment.Value);
                        }
                        else if (!_.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
                        {
                            // An absent type comment that nobody asked for counts as a match and
                            // adds nothing of its own to the combined result.
                            matchResult = new MatchResult(true);
                        }
                        else
                            matchResult = MatchResult.Fail;
                        
                        // The failure from a presence mismatch also ends Match here, before
                        // resultTmp is touched.
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }
                }
                else
                {
                    // Only reached when the type test fails; a node of the right type always
                    // returns from inside the branch.
                    resultTmp = MatchResult.Fail;
                }

                return resultTmp;
            }
            /// <summary>
            /// Enumerates every combination of member matches lazily. Each Param alternative starts
            /// a Default enumeration from that alternative's result, and each Default alternative
            /// starts the TypeComment step, so an alternative is yielded only after all three
            /// members have matched. Yields nothing for a node of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;

                if (compound is PyParamWithDefault)
                {
                    var _ = (PyParamWithDefault)compound;

                    // currBs is the result built up by enclosing matchers; it is handed to the
                    // first member and each later member receives the result of the one before it.
                    foreach (var ParamMatchResult in ParamPropMatcher.MultiMatchCompound(_.Param, currentResult, ctxt))
                    {
                        currentResult = ParamMatchResult;
                        // The Default enumeration is created with the current Param alternative.
                        // When the outer loop moves to the next Param alternative, currentResult
                        // is reset before the next Default enumeration starts, so alternatives
                        // from different branches never mix.
                        foreach (var DefaultMatchResult in DefaultPropMatcher.MultiMatchCompound(_.Default, currentResult, ctxt))
                        {
                            currentResult = DefaultMatchResult;
                            IEnumerable<IMatchResult> TypeCommentpropMatchResult;
                            // The same presence rules as in Match apply. On a mismatch, yield
                            // break ends the whole enumeration rather than only this branch, which
                            // is equivalent here because presence on the node and on the
                            // OptionMatcher does not change between iterations.
                            if (_.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
                                TypeCommentpropMatchResult = TypeCommentPropMatcher.Matcher.MultiMatchCompound(_.TypeComment.Value, currentResult, ctxt);
                            else if (!_.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
                            {
                                // When both sides are absent the current result passes through
                                // unchanged as exactly one alternative, so the loop below yields
                                // it once.
                                TypeCommentpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                                yield break;
                            
                            // Every TypeComment alternative is yielded separately. For example, 2
                            // Param alternatives times 1 Default times 3 TypeComment alternatives
                            // give 6 results in total.
                            foreach (var TypeCommentMatchResult in TypeCommentpropMatchResult)
                            {
                                currentResult = TypeCommentMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
                else
                    yield break;
            }

            /// <summary>
            /// Writes a pattern of the form "(PyParamWithDefault _: ((@`_.Param`
            /// :P)&amp;(@`_.Default` :D)&amp;(@`_.TypeComment` :T)))", where P, D and T are written
            /// by the sub-matchers into the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParamWithDefault _");
                builder.Append(": (");
                // Each member section labels its member path and then lets the sub-matcher append
                // its own pattern inside the brackets; the & between sections joins the members in
                // the same order that Match checks them.
                builder.Append("(");builder.Append("@`_.Param` :"); ParamPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");builder.Append("@`_.Default` :"); DefaultPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                // The OptionMatcher writes its own pattern here, so how an unspecified TypeComment
                // appears is decided by that matcher.
                builder.Append("(");builder.Append("@`_.TypeComment` :"); TypeCommentPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same matching scheme as the parameter matcher above, but for PyParamWithDefaultComma
        /// nodes: the node must be that exact type check, and Param, Default and an optional
        /// TypeComment are matched in order.
        /// </summary>
        public class PyParamWithDefaultCommaMatcher : BaseTypeMatcher
        {
            IMatcher ParamPropMatcher;
            IMatcher DefaultPropMatcher;
            /// <summary>
            /// Specified states whether a type comment is required; a specified matcher against a
            /// node without a type comment fails, and so does the reverse.
            /// </summary>
            OptionMatcher TypeCommentPropMatcher;

            public PyParamWithDefaultCommaMatcher(IMatcher ParamPropMatcher, IMatcher DefaultPropMatcher, OptionMatcher TypeCommentPropMatcher)
            {
                this.ParamPropMatcher = ParamPropMatcher;
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.TypeCommentPropMatcher = TypeCommentPropMatcher;
            }

            /// <summary>
            /// Checks the members in the order Param, Default, TypeComment and returns the first
            /// failing member result as is; when all three succeed, the combination of all three is
            /// returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult resultTmp;

                if (compound is PyParamWithDefaultComma)
                {
                    var _ = (PyParamWithDefaultComma)compound;

                    resultTmp = new MatchResult(true);

                    // match member Param
                    {
                        IMatchResult matchResult;
                        matchResult = ParamPropMatcher.MatchCompound(_.Param);
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }

                    // match member Default
                    {
                        IMatchResult matchResult;
                        matchResult = DefaultPropMatcher.MatchCompound(_.Default);
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }

                    // match member TypeComment
                    {
                        IMatchResult matchResult;
                        // A present type comment needs a specified matcher and vice versa; when
                        // only one side has a value, the result is MatchResult.Fail.
                        if (_.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
                        {
                            matchResult = TypeCommentPropMatcher.Matcher.MatchCompound(_.TypeComment.Value);
                        }
                        else if (!_.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
                        {
                            matchResult = new MatchResult(true);
                        }
                        else
                            matchResult = MatchResult.Fail;
                        
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }
                }
                else
                {
                    resultTmp = MatchResult.Fail;
                }

                return resultTmp;
            }
            /// <summary>
            /// Each yielded result is one way all three members can match together, built on
            /// currBs. The enumeration is lazy, so the sub-matchers run only as the caller consumes
            /// results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;

                if (compound is PyParamWithDefaultComma)
                {
                    var _ = (PyParamWithDefaultComma)compound;

                    foreach (var ParamMatchResult in ParamPropMatcher.MultiMatchCompound(_.Param, currentResult, ctxt))
                    {
                        currentResult = ParamMatchResult;
                        foreach (var DefaultMatchResult in DefaultPropMatcher.MultiMatchCompound(_.Default, currentResult, ctxt))
                        {
                            currentResult = DefaultMatchResult;
                            IEnumerable<IMatchResult> TypeCommentpropMatchResult;
                            // When TypeComment presence does not agree, the enumeration stops with
                            // no results, whatever Param and Default produced.
                            if (_.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
                                TypeCommentpropMatchResult = TypeCommentPropMatcher.Matcher.MultiMatchCompound(_.TypeComment.Value, currentResult, ctxt);
                            else if (!_.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
                            {
                                // Nothing to match on either side, so the Default alternative
                                // itself becomes the single outcome of this step.
                                TypeCommentpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            }
                            else
                                yield break;
                            
                            foreach (var TypeCommentMatchResult in TypeCommentpropMatchResult)
                            {
                                currentResult = TypeCommentMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
                else
                    yield break;
            }

            /// <summary>
            /// Produces "(PyParamWithDefaultComma _: (...))", with three &amp;-joined member
            /// sections whose inner patterns come from the sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParamWithDefaultComma _");
                builder.Append(": (");
                builder.Append("(");builder.Append("@`_.Param` :"); ParamPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");builder.Append("@`_.Default` :"); DefaultPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");builder.Append("@`_.TypeComment` :"); TypeCommentPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PySlashComma node purely by its type: there are no members to check, so no
        /// sub-matchers are needed.
        /// </summary>
        public class PySlashCommaMatcher : BaseTypeMatcher
        {
            public PySlashCommaMatcher()
            {
            }

            /// <summary>
            /// Success depends only on the type test; the cast value is not consulted afterwards.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult resultTmp;

                if (compound is PySlashComma)
                {
                    var _ = (PySlashComma)compound;

                    resultTmp = new MatchResult(true);
                }
                else
                {
                    resultTmp = MatchResult.Fail;
                }

                return resultTmp;
            }
            /// <summary>
            /// For a matching node, the incoming result is yielded unchanged exactly once; for any
            /// other node nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;

                if (compound is PySlashComma)
                {
                    var _ = (PySlashComma)compound;

                    // Passing currBs through means the type check adds nothing to what enclosing
                    // matchers have collected.
                    yield return currentResult;
                }
                else
                    yield break;
            }

            /// <summary>
            /// The pattern is just "(PySlashComma _)" because there is no member section to add.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySlashComma _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Like PySlashCommaMatcher, but tests only for the PySlashLARPar type, which has no
        /// members to match.
        /// </summary>
        public class PySlashLARParMatcher : BaseTypeMatcher
        {
            public PySlashLARParMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult resultTmp;

                if (compound is PySlashLARPar)
                {
                    var _ = (PySlashLARPar)compound;

                    resultTmp = new MatchResult(true);
                }
                else
                {
                    resultTmp = MatchResult.Fail;
                }

                return resultTmp;
            }
            /// <summary>
            /// One pass-through result for a PySlashLARPar node, and an empty sequence for anything
            /// else.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;

                if (compound is PySlashLARPar)
                {
                    var _ = (PySlashLARPar)compound;

                    yield return currentResult;
                }
                else
                    yield break;
            }

            /// <summary>
            /// Writes "(PySlashLARPar _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySlashLARPar _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PySlashNoDefault by checking its ParamsNoDefault list with a sequence matcher,
        /// and then checking its SlashCommaOrSlash member with an ordinary matcher.
        /// </summary>
        public class PySlashNoDefaultMatcher : BaseTypeMatcher
        {
            ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher;
            IMatcher SlashCommaOrSlashPropMatcher;

            public PySlashNoDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
            {
                this.ParamsNoDefaultPropMatcher = ParamsNoDefaultPropMatcher;
                this.SlashCommaOrSlashPropMatcher = SlashCommaOrSlashPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult resultTmp;

                if (compound is PySlashNoDefault)
                {
                    var _ = (PySlashNoDefault)compound;

                    resultTmp = new MatchResult(true);

                    // match member ParamsNoDefault
                    {
                        IMatchResult matchResult;
                        // The sequence matcher starts at index 0, so the pattern is applied from
                        // the start of the list.
                        matchResult = ParamsNoDefaultPropMatcher.Match(0, _.ParamsNoDefault);
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }

                    // match member SlashCommaOrSlash
                    {
                        IMatchResult matchResult;
                        // Reached only when the list matched; its result is then combined with
                        // this member's result.
                        matchResult = SlashCommaOrSlashPropMatcher.MatchCompound(_.SlashCommaOrSlash);
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }
                }
                else
                {
                    resultTmp = MatchResult.Fail;
                }

                return resultTmp;
            }
            /// <summary>
            /// The list may match in several ways, so each list alternative is followed by its own
            /// enumeration of SlashCommaOrSlash. The final results are yielded in list-alternative
            /// order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;

                if (compound is PySlashNoDefault)
                {
                    var _ = (PySlashNoDefault)compound;

                    // MultiMatch starts at index 0 with the incoming result, the same starting
                    // point that Match uses.
                    foreach (var ParamsNoDefaultMatchResult in ParamsNoDefaultPropMatcher.MultiMatch(0, _.ParamsNoDefault, currentResult, ctxt))
                    {
                        currentResult = ParamsNoDefaultMatchResult;
                        foreach (var SlashCommaOrSlashMatchResult in SlashCommaOrSlashPropMatcher.MultiMatchCompound(_.SlashCommaOrSlash, currentResult, ctxt))
                        {
                            currentResult = SlashCommaOrSlashMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                    yield break;
            }

            /// <summary>
            /// Writes "(PySlashNoDefault _: ((@`_.ParamsNoDefault` :S)&amp;(@`_.SlashCommaOrSlash`
            /// :M)))", where the list pattern S comes from the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySlashNoDefault _");
                builder.Append(": (");
                builder.Append("(");builder.Append("@`_.ParamsNoDefault` :"); ParamsNoDefaultPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");builder.Append("@`_.SlashCommaOrSlash` :"); SlashCommaOrSlashPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Extends the slash matching to two lists: the ParamsNoDefault list, then the
        /// ParamsWithDefault list, then SlashCommaOrSlash, all of which must match in that order.
        /// </summary>
        public class PySlashWithDefaultMatcher : BaseTypeMatcher
        {
            ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher;
            ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher;
            IMatcher SlashCommaOrSlashPropMatcher;

            public PySlashWithDefaultMatcher(ISeqMatcher<PyParamNoDefault> ParamsNoDefaultPropMatcher, ISeqMatcher<PyParamWithDefault> ParamsWithDefaultPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
            {
                this.ParamsNoDefaultPropMatcher = ParamsNoDefaultPropMatcher;
                this.ParamsWithDefaultPropMatcher = ParamsWithDefaultPropMatcher;
                this.SlashCommaOrSlashPropMatcher = SlashCommaOrSlashPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult resultTmp;

                if (compound is PySlashWithDefault)
                {
                    var _ = (PySlashWithDefault)compound;

                    resultTmp = new MatchResult(true);

                    // match member ParamsNoDefault
                    {
                        IMatchResult matchResult;
                        // Each list is matched from index 0 on its own, so the two sequence
                        // matchers never share a position.
                        matchResult = ParamsNoDefaultPropMatcher.Match(0, _.ParamsNoDefault);
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }

                    // match member ParamsWithDefault
                    {
                        IMatchResult matchResult;
                        // Runs only after the first list has succeeded; if this list fails, its
                        // result is returned and SlashCommaOrSlash is never checked.
                        matchResult = ParamsWithDefaultPropMatcher.Match(0, _.ParamsWithDefault);
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }

                    // match member SlashCommaOrSlash
                    {
                        IMatchResult matchResult;
                        matchResult = SlashCommaOrSlashPropMatcher.MatchCompound(_.SlashCommaOrSlash);
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }
                }
                else
                {
                    resultTmp = MatchResult.Fail;
                }

                return resultTmp;
            }
            /// <summary>
            /// Three nested enumerations: every no-default list alternative is combined with every
            /// with-default list alternative, and each pair is combined with every
            /// SlashCommaOrSlash alternative, yielding the full product in that nesting order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;

                if (compound is PySlashWithDefault)
                {
                    var _ = (PySlashWithDefault)compound;

                    // The outer loop is driven by the first list; the inner enumerations restart
                    // for each of its alternatives.
                    foreach (var ParamsNoDefaultMatchResult in ParamsNoDefaultPropMatcher.MultiMatch(0, _.ParamsNoDefault, currentResult, ctxt))
                    {
                        currentResult = ParamsNoDefaultMatchResult;
                        foreach (var ParamsWithDefaultMatchResult in ParamsWithDefaultPropMatcher.MultiMatch(0, _.ParamsWithDefault, currentResult, ctxt))
                        {
                            currentResult = ParamsWithDefaultMatchResult;
                            // Each yielded result carries the contributions of both lists and of
                            // the slash member, built on currBs.
                            foreach (var SlashCommaOrSlashMatchResult in SlashCommaOrSlashPropMatcher.MultiMatchCompound(_.SlashCommaOrSlash, currentResult, ctxt))
                            {
                                currentResult = SlashCommaOrSlashMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
                else
                    yield break;
            }

            /// <summary>
            /// Three &amp;-joined sections, with the two list patterns first and the
            /// SlashCommaOrSlash pattern last, matching the order of the checks.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySlashWithDefault _");
                builder.Append(": (");
                builder.Append("(");builder.Append("@`_.ParamsNoDefault` :"); ParamsNoDefaultPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");builder.Append("@`_.ParamsWithDefault` :"); ParamsWithDefaultPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");builder.Append("@`_.SlashCommaOrSlash` :"); SlashCommaOrSlashPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PyStarEtcKwds nodes by delegating their single Kwds member to one sub-matcher.
        /// </summary>
        public class PyStarEtcKwdsMatcher : BaseTypeMatcher
        {
            IMatcher KwdsPropMatcher;

            public PyStarEtcKwdsMatcher(IMatcher KwdsPropMatcher)
            {
                this.KwdsPropMatcher = KwdsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult resultTmp;

                if (compound is PyStarEtcKwds)
                {
                    var _ = (PyStarEtcKwds)compound;

                    resultTmp = new MatchResult(true);

                    // match member Kwds
                    {
                        IMatchResult matchResult;
                        // With only one member, this result alone decides success; on success it
                        // is combined with the initial empty success.
                        matchResult = KwdsPropMatcher.MatchCompound(_.Kwds);
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }
                }
                else
                {
                    resultTmp = MatchResult.Fail;
                }

                return resultTmp;
            }
            /// <summary>
            /// Yields one result for each way Kwds matches, so the count is exactly the
            /// sub-matcher's count; another node type yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;

                if (compound is PyStarEtcKwds)
                {
                    var _ = (PyStarEtcKwds)compound;

                    foreach (var KwdsMatchResult in KwdsPropMatcher.MultiMatchCompound(_.Kwds, currentResult, ctxt))
                    {
                        currentResult = KwdsMatchResult;
                        yield return currentResult;
                    }
                }
                else
                    yield break;
            }

            /// <summary>
            /// Writes "(PyStarEtcKwds _: ((@`_.Kwds` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyStarEtcKwds _");
                builder.Append(": (");
                builder.Append("(");builder.Append("@`_.Kwds` :"); KwdsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PyStarEtcMaybeDefault by checking its ParamMaybeDefault list with a sequence
        /// matcher and then its optional Kwds member with an OptionMatcher.
        /// </summary>
        public class PyStarEtcMaybeDefaultMatcher : BaseTypeMatcher
        {
            ISeqMatcher<PyParamMaybeDefault> ParamMaybeDefaultPropMatcher;
            OptionMatcher KwdsPropMatcher;

            public PyStarEtcMaybeDefaultMatcher(ISeqMatcher<PyParamMaybeDefault> ParamMaybeDefaultPropMatcher, OptionMatcher KwdsPropMatcher)
            {
                this.ParamMaybeDefaultPropMatcher = ParamMaybeDefaultPropMatcher;
                this.KwdsPropMatcher = KwdsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult resultTmp;

                if (compound is PyStarEtcMaybeDefault)
                {
                    var _ = (PyStarEtcMaybeDefault)compound;

                    resultTmp = new MatchResult(true);

                    // match member ParamMaybeDefault
                    {
                        IMatchResult matchResult;
                        // The list is matched from index 0; a failure here returns before Kwds is
                        // looked at.
                        matchResult = ParamMaybeDefaultPropMatcher.Match(0, _.ParamMaybeDefault);
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }

                    // match member Kwds
                    {
                        IMatchResult matchResult;
                        // The presence rule again: both present means delegate, both absent means
                        // succeed, and a mismatch fails the whole node.
                        if (_.Kwds.HasValue && KwdsPropMatcher.Specified)
                        {
                            matchResult = KwdsPropMatcher.Matcher.MatchCompound(_.Kwds.Value);
                        }
                        else if (!_.Kwds.HasValue && !KwdsPropMatcher.Specified)
                        {
                            matchResult = new MatchResult(true);
                        }
                        else
                            matchResult = MatchResult.Fail;
                        
                        if (!matchResult.Success)
                        {
                            return matchResult;
                        }

                        resultTmp = resultTmp.Combine(matchResult);
                    }
                }
                else
                {
                    resultTmp = MatchResult.Fail;
                }

                return resultTmp;
            }
            /// <summary>
            /// For each list alternative, the Kwds step either enumerates the inner matcher, passes
            /// the list result through once, or ends everything when presence disagrees.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;

                if (compound is PyStarEtcMaybeDefault)
                {
                    var _ = (PyStarEtcMaybeDefault)compound;

                    foreach (var ParamMaybeDefaultMatchResult in ParamMaybeDefaultPropMatcher.MultiMatch(0, _.ParamMaybeDefault, currentResult, ctxt))
                    {
                        currentResult = ParamMaybeDefaultMatchResult;
                        IEnumerable<IMatchResult> KwdspropMatchResult;
                        // The presence check depends only on the node and on the matcher, so
                        // ending with yield break gives the same outcome as skipping every
                        // remaining list alternative.
                        if (_.Kwds.HasValue && KwdsPropMatcher.Specified)
                            KwdspropMatchResult = KwdsPropMatcher.Matcher.MultiMatchCompound(_.Kwds.Value, currentResult, ctxt);
                        else if (!_.Kwds.HasValue && !KwdsPropMatcher.Specified)
                        {
                            // With no Kwds on either side, each list alternative becomes exactly
                            // one final result.
                            KwdspropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                            yield break;
                        
                        foreach (var KwdsMatchResult in KwdspropMatchResult)
                        {
                            currentResult = KwdsMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                    yield break;
            }

            /// <summary>
            /// Writes the list section and then the Kwds section, joined with &amp;, inside
            /// "(PyStarEtcMaybeDefault _: (...))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyStarEtcMaybeDefault _");
                builder.Append(": (");
                builder.Append("(");builder.Append("@`_.ParamMaybeDefault` :"); ParamMaybeDefaultPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");builder.Append("@`_.Kwds` :"); KwdsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PyStarEtcNoDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the members of PyStarEtcNoDefault: a single ParamNoDefault member,
            /// a ParamsMaybeDefault list and an optional Kwds.
            /// </summary>
            IMatcher ParamNoDefaultPropMatcher;
            ISeqMatcher<PyParamMaybeDefault> ParamsMaybeDefaultPropMatcher;
            OptionMatcher KwdsPropMatcher;

            /// <summary>
            /// Stores the three sub-matchers as given; Kwds uses an OptionMatcher, so whether
            /// keyword arguments are expected is part of how this matcher is built.
            /// </summary>
            public PyStarEtcNoDefaultMatcher(IMatcher ParamNoDefaultPropMatcher, ISeqMatcher<PyParamMaybeDefault> ParamsMaybeDefaultPropMatcher, OptionMatcher KwdsPropMatcher)
            {
                this.ParamNoDefaultPropMatcher = ParamNoDefaultPropMatcher;
                this.ParamsMaybeDefaultPropMatcher = ParamsMaybeDefaultPropMatcher;
                this.KwdsPropMatcher = KwdsPropMatcher;
            }
        }
    }
}
