/*
 * Matches Python lambda-parameter syntax nodes against patterns built from per-property
 * sub-matchers, with one matcher class per node type. Each matcher has up to three operations.
 * Match checks a node once and folds the sub-results into one result. MultiMatchCompound lazily
 * enumerates every binding state the sub-matchers can produce, by nesting their enumerations
 * property by property. GenerateMatchinePattern writes a textual form of the pattern into a
 * StringBuilder. Within each class all three operations visit the properties in the same order,
 * and an optional node property matches only when its presence agrees with whether the paired
 * OptionMatcher is Specified.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PyLambdaParamMaybeDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns MatchResult.Fail when the compound is not a PyLambdaParamMaybeDefault.
            /// Otherwise it checks Name, Default and Comma in that order and stops at the first
            /// failure. That failing sub-result is returned as it is, not replaced by
            /// MatchResult.Fail, so the caller sees what the failing sub-matcher reported.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retval;
                if (compound is PyLambdaParamMaybeDefault)
                {
                    IMatchResult tmp;
                    PyLambdaParamMaybeDefault typed = (PyLambdaParamMaybeDefault)compound;
                    // Seeds the accumulator with a plain success so each passing sub-result can be
                    // folded in with Combine; when all three properties pass, retval holds their
                    // merged results.
                    retval = new MatchResult(true);
                    tmp = this.NamePropMatcher.MatchCompound(typed.Name);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                    // Presence rule for an optional property. The inner matcher runs only when the
                    // node has a default and the option is Specified. Both absent is a success
                    // with nothing added, and exactly one present fails. For example, node `x=1`
                    // against an unspecified Default option fails, and node `x` against a
                    // Specified one also fails.
                    if ((typed.Default.HasValue && this.DefaultPropMatcher.Specified))
                    {
                        tmp = this.DefaultPropMatcher.Matcher.MatchCompound(typed.Default.Value);
                    }
                    else
                    {
                        if ((typed.Default.HasValue == false && this.DefaultPropMatcher.Specified == false))
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                    }
                    // A Default failure, whether from the inner matcher or the presence rule, ends
                    // the match before Comma is looked at.
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                    // Comma is taken with MatchAtom rather than MatchCompound, but the same
                    // presence rule as for Default decides between delegating, succeeding and
                    // failing.
                    if ((typed.Comma.HasValue && this.CommaPropMatcher.Specified))
                    {
                        tmp = this.CommaPropMatcher.Matcher.MatchAtom(typed.Comma.Value);
                    }
                    else
                    {
                        if ((typed.Comma.HasValue == false && this.CommaPropMatcher.Specified == false))
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    // Comma is combined last, so retval reaches the return only after all three
                    // properties have succeeded.
                    retval = retval.Combine(tmp);
                }
                else
                {
                    retval = MatchResult.Fail;
                }
                return retval;
            }
            /// <summary>
            /// Yields zero or more states, each built on currBs with the bindings for Name, Default
            /// and Comma of one combination. Each level starts from the state the level above
            /// produced. For example, if Name yields 2 states and Default yields 3 for each, with
            /// one Comma state each time, 6 states are yielded in Name-major order. A compound of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b0 = currBs;
                if (compound is PyLambdaParamMaybeDefault)
                {
                    PyLambdaParamMaybeDefault typed = (PyLambdaParamMaybeDefault)compound;
                    // The Name enumeration is created once from currBs; later reassignments of b0
                    // affect only the arguments passed to the inner enumerations that are created
                    // afterwards.
                    foreach (IMatchResult mr0 in this.NamePropMatcher.MultiMatchCompound(typed.Name, b0, ctxt))
                    {
                        b0 = mr0;
                        IEnumerable<IMatchResult> seq1;
                        if ((typed.Default.HasValue && this.DefaultPropMatcher.Specified))
                        {
                            seq1 = this.DefaultPropMatcher.Matcher.MultiMatchCompound(typed.Default.Value, b0, ctxt);
                        }
                        else
                        {
                            if ((typed.Default.HasValue == false && this.DefaultPropMatcher.Specified == false))
                            {
                                // SingleElementSequence passes the current state through
                                // unchanged, so the following loop runs exactly once when neither
                                // the node nor the pattern has a default.
                                seq1 = MatchResult.SingleElementSequence(b0);
                            }
                            else
                            {
                                // The presence mismatch depends only on the node and the pattern,
                                // not on mr0, so every later Name state would fail the same way.
                                // Leaving the outer loop ends the enumeration with no results.
                                break;
                            }
                        }
                        foreach (IMatchResult mr1 in seq1)
                        {
                            b0 = mr1;
                            IEnumerable<IMatchResult> seq2;
                            // Same three-way presence rule as for Default, applied with
                            // MultiMatchAtom because Comma is an atom.
                            if ((typed.Comma.HasValue && this.CommaPropMatcher.Specified))
                            {
                                seq2 = this.CommaPropMatcher.Matcher.MultiMatchAtom(typed.Comma.Value, b0, ctxt);
                            }
                            else
                            {
                                if ((typed.Comma.HasValue == false && this.CommaPropMatcher.Specified == false))
                                {
                                    seq2 = MatchResult.SingleElementSequence(b0);
                                }
                                else
                                {
                                    // Like the break above, this mismatch cannot change with mr0
                                    // or mr1, so the whole sequence ends here.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult mr2 in seq2)
                            {
                                b0 = mr2;
                                // b0 now carries the bindings of all three properties for this
                                // combination; the caller receives each one as soon as it is
                                // produced.
                                yield return b0;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern as a typed head followed by one parenthesised group per property,
            /// joined with `&amp;`. With sub-patterns N, D and C it produces
            /// `(PyLambdaParamMaybeDefault _: ((@`_.Name` :N)&amp;(@`_.Default` :D)&amp;(@`_.Comma`
            /// :C)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParamMaybeDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                // Each sub-matcher appends its own text in place, so nested patterns come out
                // inline in the order the properties are matched.
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                this.DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                this.CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the `: (` and the leading `(`; dropping either leaves
                // the text unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyLambdaParamNoDefault nodes, which have a required Name and an optional Comma
        /// and no Default. It follows the same Match, MultiMatchCompound and pattern scheme as the
        /// maybe-default matcher above.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class PyLambdaParamNoDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher; its result is always consulted.
            /// </summary>
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Wrapper whose Specified flag decides whether the node must have a comma; its Matcher
            /// is used only when both sides have one.
            /// </summary>
            private OptionMatcher CommaPropMatcher;
            /// <summary>
            /// Stores both matchers as given. Both are dereferenced without a check on every match,
            /// so they must be non-null.
            /// </summary>
            public PyLambdaParamNoDefaultMatcher(IMatcher NamePropMatcher, OptionMatcher CommaPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for another node type. Otherwise it returns the first
            /// failing sub-result as is, or the success combined from Name and Comma.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retval;
                if (compound is PyLambdaParamNoDefault)
                {
                    IMatchResult tmp;
                    PyLambdaParamNoDefault typed = (PyLambdaParamNoDefault)compound;
                    retval = new MatchResult(true);
                    tmp = this.NamePropMatcher.MatchCompound(typed.Name);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                    // A node with a comma, such as a parameter followed by another, needs a
                    // Specified comma option; a node without one needs an unspecified option. A
                    // mismatch either way fails.
                    if ((typed.Comma.HasValue && this.CommaPropMatcher.Specified))
                    {
                        tmp = this.CommaPropMatcher.Matcher.MatchAtom(typed.Comma.Value);
                    }
                    else
                    {
                        if ((typed.Comma.HasValue == false && this.CommaPropMatcher.Specified == false))
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                }
                else
                {
                    retval = MatchResult.Fail;
                }
                return retval;
            }
            /// <summary>
            /// Nests the Comma enumeration inside the Name enumeration, so each yielded state
            /// carries both bindings. If Name yields 2 states and Comma 1 for each, 2 states come
            /// out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b0 = currBs;
                if (compound is PyLambdaParamNoDefault)
                {
                    PyLambdaParamNoDefault typed = (PyLambdaParamNoDefault)compound;
                    foreach (IMatchResult mr0 in this.NamePropMatcher.MultiMatchCompound(typed.Name, b0, ctxt))
                    {
                        b0 = mr0;
                        IEnumerable<IMatchResult> seq1;
                        if ((typed.Comma.HasValue && this.CommaPropMatcher.Specified))
                        {
                            seq1 = this.CommaPropMatcher.Matcher.MultiMatchAtom(typed.Comma.Value, b0, ctxt);
                        }
                        else
                        {
                            if ((typed.Comma.HasValue == false && this.CommaPropMatcher.Specified == false))
                            {
                                // No comma on either side, so the Name state passes through
                                // unchanged and is yielded once.
                                seq1 = MatchResult.SingleElementSequence(b0);
                            }
                            else
                            {
                                // The comma mismatch does not depend on mr0, so leaving the loop
                                // ends the enumeration with nothing yielded.
                                break;
                            }
                        }
                        foreach (IMatchResult mr1 in seq1)
                        {
                            b0 = mr1;
                            yield return b0;
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns N and C it produces `(PyLambdaParamNoDefault _: ((@`_.Name`
            /// :N)&amp;(@`_.Comma` :C)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParamNoDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                this.CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyLambdaParamsNoDefault nodes: a list of no-default parameters, then a list of
        /// with-default parameters, then an optional LambdaStarEtc part. List properties go through
        /// sequence matchers and the optional part through an OptionMatcher.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class PyLambdaParamsNoDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matchers compare a whole list property at once, not single elements.
            /// </summary>
            private ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultPropMatcher;
            private ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher;
            /// <summary>
            /// Optional trailing part; the node's LambdaStarEtc must be present exactly when this
            /// option is Specified.
            /// </summary>
            private OptionMatcher LambdaStarEtcPropMatcher;
            public PyLambdaParamsNoDefaultMatcher(ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultPropMatcher, ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher, OptionMatcher LambdaStarEtcPropMatcher)
            {
                this.LambdaParamNoDefaultPropMatcher = LambdaParamNoDefaultPropMatcher;
                this.LambdaParamWithDefaultPropMatcher = LambdaParamWithDefaultPropMatcher;
                this.LambdaStarEtcPropMatcher = LambdaStarEtcPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retval;
                if (compound is PyLambdaParamsNoDefault)
                {
                    IMatchResult tmp;
                    PyLambdaParamsNoDefault typed = (PyLambdaParamsNoDefault)compound;
                    retval = new MatchResult(true);
                    // The sequence matcher receives 0 together with the node's full list. A
                    // failing list result is returned as is, so the with-default list and the
                    // LambdaStarEtc part are not examined.
                    tmp = this.LambdaParamNoDefaultPropMatcher.Match(0, typed.LambdaParamNoDefault);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                    // Runs only after the no-default list matched, keeping the order the node's
                    // properties appear in.
                    tmp = this.LambdaParamWithDefaultPropMatcher.Match(0, typed.LambdaParamWithDefault);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                    // LambdaStarEtc is a compound, so the inner matcher uses MatchCompound; the
                    // presence rule is the same as in the other matchers.
                    if ((typed.LambdaStarEtc.HasValue && this.LambdaStarEtcPropMatcher.Specified))
                    {
                        tmp = this.LambdaStarEtcPropMatcher.Matcher.MatchCompound(typed.LambdaStarEtc.Value);
                    }
                    else
                    {
                        if ((typed.LambdaStarEtc.HasValue == false && this.LambdaStarEtcPropMatcher.Specified == false))
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    // The success result holds the merged results of both lists and the optional
                    // part.
                    retval = retval.Combine(tmp);
                }
                else
                {
                    retval = MatchResult.Fail;
                }
                return retval;
            }
            /// <summary>
            /// Three nested levels: each no-default list state feeds the with-default list
            /// enumeration, whose states feed the LambdaStarEtc step. Every innermost state is
            /// yielded, so the count is the product of the alternatives at each level, and a
            /// different node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b0 = currBs;
                if (compound is PyLambdaParamsNoDefault)
                {
                    PyLambdaParamsNoDefault typed = (PyLambdaParamsNoDefault)compound;
                    // MultiMatch on a sequence matcher may offer several states for one list; each
                    // one is tried against everything that follows.
                    foreach (IMatchResult mr0 in this.LambdaParamNoDefaultPropMatcher.MultiMatch(0, typed.LambdaParamNoDefault, b0, ctxt))
                    {
                        b0 = mr0;
                        foreach (IMatchResult mr1 in this.LambdaParamWithDefaultPropMatcher.MultiMatch(0, typed.LambdaParamWithDefault, b0, ctxt))
                        {
                            b0 = mr1;
                            IEnumerable<IMatchResult> seq2;
                            if ((typed.LambdaStarEtc.HasValue && this.LambdaStarEtcPropMatcher.Specified))
                            {
                                seq2 = this.LambdaStarEtcPropMatcher.Matcher.MultiMatchCompound(typed.LambdaStarEtc.Value, b0, ctxt);
                            }
                            else
                            {
                                if ((typed.LambdaStarEtc.HasValue == false && this.LambdaStarEtcPropMatcher.Specified == false))
                                {
                                    // With no LambdaStarEtc on either side, the list state flows
                                    // through unchanged and is yielded once.
                                    seq2 = MatchResult.SingleElementSequence(b0);
                                }
                                else
                                {
                                    // A presence mismatch holds for every list state, so the
                                    // enumeration stops here with nothing yielded.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult mr2 in seq2)
                            {
                                b0 = mr2;
                                yield return b0;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns A, B and S it produces `(PyLambdaParamsNoDefault _:
            /// ((@`_.LambdaParamNoDefault` :A)&amp;(@`_.LambdaParamWithDefault`
            /// :B)&amp;(@`_.LambdaStarEtc` :S)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParamsNoDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LambdaParamNoDefault` :");
                this.LambdaParamNoDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LambdaParamWithDefault` :");
                this.LambdaParamWithDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LambdaStarEtc` :");
                this.LambdaStarEtcPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyLambdaParamsSlashNoDefault nodes. A required LambdaSlashNoDefault compound
        /// comes first, then the two parameter lists and the optional LambdaStarEtc part, each
        /// handled as in PyLambdaParamsNoDefaultMatcher.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class PyLambdaParamsSlashNoDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Plain matcher for a required compound, so no presence rule applies to it.
            /// </summary>
            private IMatcher LambdaSlashNoDefaultPropMatcher;
            private ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultPropMatcher;
            private ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher;
            private OptionMatcher LambdaStarEtcPropMatcher;
            /// <summary>
            /// Stores all four matchers as given; each is dereferenced on every match and must be
            /// non-null.
            /// </summary>
            public PyLambdaParamsSlashNoDefaultMatcher(IMatcher LambdaSlashNoDefaultPropMatcher, ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultPropMatcher, ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher, OptionMatcher LambdaStarEtcPropMatcher)
            {
                this.LambdaSlashNoDefaultPropMatcher = LambdaSlashNoDefaultPropMatcher;
                this.LambdaParamNoDefaultPropMatcher = LambdaParamNoDefaultPropMatcher;
                this.LambdaParamWithDefaultPropMatcher = LambdaParamWithDefaultPropMatcher;
                this.LambdaStarEtcPropMatcher = LambdaStarEtcPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retval;
                if (compound is PyLambdaParamsSlashNoDefault)
                {
                    IMatchResult tmp;
                    PyLambdaParamsSlashNoDefault typed = (PyLambdaParamsSlashNoDefault)compound;
                    retval = new MatchResult(true);
                    // The leading part is checked first; if it fails, neither list nor the
                    // LambdaStarEtc part is examined.
                    tmp = this.LambdaSlashNoDefaultPropMatcher.MatchCompound(typed.LambdaSlashNoDefault);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                    // Both lists are passed whole to their sequence matchers with 0, as in the
                    // no-default params matcher.
                    tmp = this.LambdaParamNoDefaultPropMatcher.Match(0, typed.LambdaParamNoDefault);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                    tmp = this.LambdaParamWithDefaultPropMatcher.Match(0, typed.LambdaParamWithDefault);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                    // The same presence rule as elsewhere: delegate only when both sides are
                    // present, succeed when both are absent, and fail otherwise.
                    if ((typed.LambdaStarEtc.HasValue && this.LambdaStarEtcPropMatcher.Specified))
                    {
                        tmp = this.LambdaStarEtcPropMatcher.Matcher.MatchCompound(typed.LambdaStarEtc.Value);
                    }
                    else
                    {
                        if ((typed.LambdaStarEtc.HasValue == false && this.LambdaStarEtcPropMatcher.Specified == false))
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                }
                else
                {
                    retval = MatchResult.Fail;
                }
                return retval;
            }
            /// <summary>
            /// Four nested levels in property order. Each yielded state accumulates the leading
            /// part, both lists and the optional part for one combination, and a presence mismatch
            /// on LambdaStarEtc ends the sequence with nothing yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b0 = currBs;
                if (compound is PyLambdaParamsSlashNoDefault)
                {
                    PyLambdaParamsSlashNoDefault typed = (PyLambdaParamsSlashNoDefault)compound;
                    // The enumeration over the leading part is created from currBs; every state it
                    // yields is tried against all later levels.
                    foreach (IMatchResult mr0 in this.LambdaSlashNoDefaultPropMatcher.MultiMatchCompound(typed.LambdaSlashNoDefault, b0, ctxt))
                    {
                        b0 = mr0;
                        foreach (IMatchResult mr1 in this.LambdaParamNoDefaultPropMatcher.MultiMatch(0, typed.LambdaParamNoDefault, b0, ctxt))
                        {
                            b0 = mr1;
                            foreach (IMatchResult mr2 in this.LambdaParamWithDefaultPropMatcher.MultiMatch(0, typed.LambdaParamWithDefault, b0, ctxt))
                            {
                                b0 = mr2;
                                IEnumerable<IMatchResult> seq3;
                                if ((typed.LambdaStarEtc.HasValue && this.LambdaStarEtcPropMatcher.Specified))
                                {
                                    seq3 = this.LambdaStarEtcPropMatcher.Matcher.MultiMatchCompound(typed.LambdaStarEtc.Value, b0, ctxt);
                                }
                                else
                                {
                                    if ((typed.LambdaStarEtc.HasValue == false && this.LambdaStarEtcPropMatcher.Specified == false))
                                    {
                                        // With no LambdaStarEtc on either side, the current state
                                        // is yielded once unchanged.
                                        seq3 = MatchResult.SingleElementSequence(b0);
                                    }
                                    else
                                    {
                                        // A mismatch here holds for every outer state, so the
                                        // whole enumeration ends.
                                        yield break;
                                    }
                                }
                                foreach (IMatchResult mr3 in seq3)
                                {
                                    b0 = mr3;
                                    yield return b0;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes four groups joined with `&amp;`: `(PyLambdaParamsSlashNoDefault _:
            /// ((@`_.LambdaSlashNoDefault` :P)&amp;(@`_.LambdaParamNoDefault`
            /// :A)&amp;(@`_.LambdaParamWithDefault` :B)&amp;(@`_.LambdaStarEtc` :S)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParamsSlashNoDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LambdaSlashNoDefault` :");
                this.LambdaSlashNoDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LambdaParamNoDefault` :");
                this.LambdaParamNoDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LambdaParamWithDefault` :");
                this.LambdaParamWithDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LambdaStarEtc` :");
                this.LambdaStarEtcPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyLambdaParamsSlashWithDefault nodes: a required LambdaSlashWithDefault
        /// compound, a list of with-default parameters and an optional LambdaStarEtc part. There is
        /// no no-default list here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class PyLambdaParamsSlashWithDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required compound matcher with no presence rule.
            /// </summary>
            private IMatcher LambdaSlashWithDefaultPropMatcher;
            /// <summary>
            /// Sequence matcher given the node's whole with-default list.
            /// </summary>
            private ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher;
            private OptionMatcher LambdaStarEtcPropMatcher;
            public PyLambdaParamsSlashWithDefaultMatcher(IMatcher LambdaSlashWithDefaultPropMatcher, ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher, OptionMatcher LambdaStarEtcPropMatcher)
            {
                this.LambdaSlashWithDefaultPropMatcher = LambdaSlashWithDefaultPropMatcher;
                this.LambdaParamWithDefaultPropMatcher = LambdaParamWithDefaultPropMatcher;
                this.LambdaStarEtcPropMatcher = LambdaStarEtcPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retval;
                if (compound is PyLambdaParamsSlashWithDefault)
                {
                    IMatchResult tmp;
                    PyLambdaParamsSlashWithDefault typed = (PyLambdaParamsSlashWithDefault)compound;
                    retval = new MatchResult(true);
                    // The leading part is checked first, and its failure is returned without
                    // looking at the list or LambdaStarEtc.
                    tmp = this.LambdaSlashWithDefaultPropMatcher.MatchCompound(typed.LambdaSlashWithDefault);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                    // The list is passed whole with 0, as in the other parameter-list matchers.
                    tmp = this.LambdaParamWithDefaultPropMatcher.Match(0, typed.LambdaParamWithDefault);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                    // The presence rule for LambdaStarEtc, as in the other matchers: both present
                    // delegates, both absent succeeds, and one present fails.
                    if ((typed.LambdaStarEtc.HasValue && this.LambdaStarEtcPropMatcher.Specified))
                    {
                        tmp = this.LambdaStarEtcPropMatcher.Matcher.MatchCompound(typed.LambdaStarEtc.Value);
                    }
                    else
                    {
                        if ((typed.LambdaStarEtc.HasValue == false && this.LambdaStarEtcPropMatcher.Specified == false))
                        {
                            tmp = new MatchResult(true);
                        }
                        else
                        {
                            tmp = MatchResult.Fail;
                        }
                    }
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                }
                else
                {
                    retval = MatchResult.Fail;
                }
                return retval;
            }
            /// <summary>
            /// Nests the leading part, the list and LambdaStarEtc in that order. For example, 1
            /// leading state, 2 list states and 1 LambdaStarEtc state each gives 2 yielded states.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b0 = currBs;
                if (compound is PyLambdaParamsSlashWithDefault)
                {
                    PyLambdaParamsSlashWithDefault typed = (PyLambdaParamsSlashWithDefault)compound;
                    foreach (IMatchResult mr0 in this.LambdaSlashWithDefaultPropMatcher.MultiMatchCompound(typed.LambdaSlashWithDefault, b0, ctxt))
                    {
                        b0 = mr0;
                        foreach (IMatchResult mr1 in this.LambdaParamWithDefaultPropMatcher.MultiMatch(0, typed.LambdaParamWithDefault, b0, ctxt))
                        {
                            b0 = mr1;
                            IEnumerable<IMatchResult> seq2;
                            if ((typed.LambdaStarEtc.HasValue && this.LambdaStarEtcPropMatcher.Specified))
                            {
                                seq2 = this.LambdaStarEtcPropMatcher.Matcher.MultiMatchCompound(typed.LambdaStarEtc.Value, b0, ctxt);
                            }
                            else
                            {
                                if ((typed.LambdaStarEtc.HasValue == false && this.LambdaStarEtcPropMatcher.Specified == false))
                                {
                                    // Neither side has LambdaStarEtc, so the current state is
                                    // yielded once unchanged.
                                    seq2 = MatchResult.SingleElementSequence(b0);
                                }
                                else
                                {
                                    // The mismatch holds for every outer state, so nothing more
                                    // can be yielded.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult mr2 in seq2)
                            {
                                b0 = mr2;
                                yield return b0;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns P, B and S it produces `(PyLambdaParamsSlashWithDefault _:
            /// ((@`_.LambdaSlashWithDefault` :P)&amp;(@`_.LambdaParamWithDefault`
            /// :B)&amp;(@`_.LambdaStarEtc` :S)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParamsSlashWithDefault _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LambdaSlashWithDefault` :");
                this.LambdaSlashWithDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LambdaParamWithDefault` :");
                this.LambdaParamWithDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LambdaStarEtc` :");
                this.LambdaStarEtcPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyLambdaParamsStarEtc nodes, whose only property is a LambdaStarEtc compound.
        /// That property is required, so it goes through a plain matcher with no presence rule.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class PyLambdaParamsStarEtcMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The LambdaStarEtc here is a plain matcher, not an OptionMatcher, so it is always
            /// called on the node's property.
            /// </summary>
            private IMatcher LambdaStarEtcPropMatcher;
            public PyLambdaParamsStarEtcMatcher(IMatcher LambdaStarEtcPropMatcher)
            {
                this.LambdaStarEtcPropMatcher = LambdaStarEtcPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retval;
                if (compound is PyLambdaParamsStarEtc)
                {
                    IMatchResult tmp;
                    PyLambdaParamsStarEtc typed = (PyLambdaParamsStarEtc)compound;
                    retval = new MatchResult(true);
                    // The result depends on this one sub-match: its failure is returned as is, and
                    // its success is combined into the seed.
                    tmp = this.LambdaStarEtcPropMatcher.MatchCompound(typed.LambdaStarEtc);
                    if ((tmp.Success == false))
                    {
                        return tmp;
                    }
                    retval = retval.Combine(tmp);
                }
                else
                {
                    retval = MatchResult.Fail;
                }
                return retval;
            }
            /// <summary>
            /// Passes each state from the sub-matcher through one by one, so it yields exactly as
            /// many states as the LambdaStarEtc matcher does for this node, and none for another
            /// node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult b0 = currBs;
                if (compound is PyLambdaParamsStarEtc)
                {
                    PyLambdaParamsStarEtc typed = (PyLambdaParamsStarEtc)compound;
                    foreach (IMatchResult mr0 in this.LambdaStarEtcPropMatcher.MultiMatchCompound(typed.LambdaStarEtc, b0, ctxt))
                    {
                        b0 = mr0;
                        yield return b0;
                    }
                }
            }
            /// <summary>
            /// With sub-pattern S it produces `(PyLambdaParamsStarEtc _: ((@`_.LambdaStarEtc`
            /// :S)))`, a single group with no `&amp;`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLambdaParamsStarEtc _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LambdaStarEtc` :");
                this.LambdaStarEtcPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public partial class PyLambdaParamsWithDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher for the with-default list and an optional LambdaStarEtc part, in
            /// the same roles as in the other parameter-list matchers.
            /// </summary>
            private ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher;
            private OptionMatcher LambdaStarEtcPropMatcher;
            /// <summary>
            /// Stores both matchers as given, with no null check.
            /// </summary>
            public PyLambdaParamsWithDefaultMatcher(ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultPropMatcher, OptionMatcher LambdaStarEtcPropMatcher)
            {
                this.LambdaParamWithDefaultPropMatcher = LambdaParamWithDefaultPropMatcher;
                this.LambdaStarEtcPropMatcher = LambdaStarEtcPropMatcher;
            }
        }
    }
}
