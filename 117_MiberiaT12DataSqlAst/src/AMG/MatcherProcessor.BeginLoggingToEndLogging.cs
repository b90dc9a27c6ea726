/*
 * Matches statement nodes of types TdBeginLogging, TdBeginQueryCapture, TdBeginQueryLogging and
 * TdByUsers against patterns built from one sub-matcher per node property. Optional properties use
 * an OptionMatcher, whose Specified flag must agree with whether the node has the value; required
 * properties use a plain IMatcher or ISeqMatcher. Match checks the node type, then tests
 * properties in a fixed order, stops at the first failure and otherwise folds each sub-result into
 * one combined result. MultiMatchCompound yields every alternative binding set by nesting one loop
 * per property, passing the bindings from each level into the next. GenerateMatchinePattern writes
 * a textual pattern for the same properties in the same order, each one delegated to its
 * sub-matcher.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast.AMG
{
    /// <summary>
    /// A nested matcher class which is extendable by contructor functions.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Command type matchers

        public partial class TdBeginLoggingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks Denials, With, Text, LoggingFrecuency, ForConstraint, Operations, ByUsers and
            /// ObjectsLogAccess in that order. The first failing property ends the method, so later
            /// sub-matchers are not called. If every property passes, r holds all the sub-results
            /// joined with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type fails at the final else, and so does null, because the
                // is test is false for null.
                if (compound is TdBeginLogging)
                {
                    // r is the seed that every successful sub-result is combined into, so the
                    // first Combine has something to join.
                    IMatchResult r = new MatchResult(true);
                    TdBeginLogging c = (TdBeginLogging)compound;

                    // Presence rule for an optional property, with four cases: value present and
                    // pattern Specified runs the sub-matcher; both absent skips the property;
                    // present but not Specified fails; absent but Specified fails. For example, a
                    // statement with no Denials only matches a pattern whose Denials matcher is
                    // not Specified.
                    if (c.Denials.HasValue && DenialsPropMatcher.Specified)
                    {
                        // Denials, With and Text are matched as atoms with MatchAtom, while the
                        // later optional properties go through MatchCompound.
                        var result = DenialsPropMatcher.Matcher.MatchAtom(c.Denials.Value);
                        // The failed sub-result is returned as it is, not replaced by
                        // MatchResult.Fail, so the caller receives whatever the sub-matcher
                        // reported.
                        if (!result.Success) return result;
                        // Combine returns a new result, and the code relies on that by storing it
                        // back into r, so bindings from earlier properties are kept.
                        r = r.Combine(result);
                    }
                    else if (!c.Denials.HasValue && !DenialsPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        // The statement and the pattern disagree on whether Denials is present.
                        return MatchResult.Fail;
                    }
                    if (c.With.HasValue && WithPropMatcher.Specified)
                    {
                        var result = WithPropMatcher.Matcher.MatchAtom(c.With.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.With.HasValue && !WithPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (c.Text.HasValue && TextPropMatcher.Specified)
                    {
                        var result = TextPropMatcher.Matcher.MatchAtom(c.Text.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.Text.HasValue && !TextPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (c.LoggingFrecuency.HasValue && LoggingFrecuencyPropMatcher.Specified)
                    {
                        // LoggingFrecuency is a compound value, so from here on the sub-matchers
                        // are called with MatchCompound instead of MatchAtom.
                        var result = LoggingFrecuencyPropMatcher.Matcher.MatchCompound(c.LoggingFrecuency.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.LoggingFrecuency.HasValue && !LoggingFrecuencyPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (c.ForConstraint.HasValue && ForConstraintPropMatcher.Specified)
                    {
                        var result = ForConstraintPropMatcher.Matcher.MatchCompound(c.ForConstraint.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.ForConstraint.HasValue && !ForConstraintPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    {
                        // Operations is required: its matcher is called directly on c.Operations
                        // with no HasValue or Specified check, so a matcher must always be
                        // provided for it.
                        var result = OperationsPropMatcher.MatchCompound(c.Operations);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    if (c.ByUsers.HasValue && ByUsersPropMatcher.Specified)
                    {
                        var result = ByUsersPropMatcher.Matcher.MatchCompound(c.ByUsers.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.ByUsers.HasValue && !ByUsersPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (c.ObjectsLogAccess.HasValue && ObjectsLogAccessPropMatcher.Specified)
                    {
                        var result = ObjectsLogAccessPropMatcher.Matcher.MatchCompound(c.ObjectsLogAccess.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.ObjectsLogAccess.HasValue && !ObjectsLogAccessPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // This is reached only when all eight property checks have passed or been
                    // skipped because both sides lack the value.
                    return r;
                }
                else
                {
                    // A node of the wrong type fails without any sub-matcher being called.
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Lazy enumerator with one nested foreach per property, in the same order as Match.
            /// Each level calls its sub-matcher with the bindings produced by the enclosing level,
            /// so a result from one property can limit or extend what later properties accept.
            /// Results are yielded only from the innermost loop. Example: if Denials yields 2
            /// results, With yields 3 for each of them, and every other level yields one, the
            /// caller receives 6 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs1 carries the bindings down through the levels. Each loop reassigns it
                // from its own loop variable before calling the next sub-matcher, so a new
                // iteration starts from that level's result and not from a value left by an inner
                // loop.
                IMatchResult currBs1 = currBs;
                if (compound is TdBeginLogging)
                {
                    TdBeginLogging c = (TdBeginLogging)compound;
                    IEnumerable<IMatchResult> theseBS0;
                    // The presence rule is the same as in Match, but a matched property produces a
                    // sequence of alternatives instead of one result.
                    if (c.Denials.HasValue && DenialsPropMatcher.Specified)
                    {
                        theseBS0 = DenialsPropMatcher.Matcher.MultiMatchAtom(c.Denials.Value, currBs1, ctxt);
                    }
                    else if (!c.Denials.HasValue && !DenialsPropMatcher.Specified)
                    {
                        // With both sides absent, the incoming bindings pass through unchanged as
                        // a one-item sequence, so the next level runs exactly once.
                        theseBS0 = MatchResult.SingleElementSequence(currBs1);
                    }
                    else
                    {
                        // A presence mismatch at the first level yields nothing, which the caller
                        // sees as no match.
                        yield break;
                    }
                    foreach (IMatchResult bs0 in theseBS0)
                    {
                        currBs1 = bs0;
                        IEnumerable<IMatchResult> theseBS1;
                        if (c.With.HasValue && WithPropMatcher.Specified)
                        {
                            theseBS1 = WithPropMatcher.Matcher.MultiMatchAtom(c.With.Value, currBs1, ctxt);
                        }
                        else if (!c.With.HasValue && !WithPropMatcher.Specified)
                        {
                            theseBS1 = MatchResult.SingleElementSequence(currBs1);
                        }
                        else
                        {
                            // break leaves the loop over theseBS0, and the method then ends
                            // without yielding. Because the condition depends only on c and
                            // WithPropMatcher, it is already true on the first iteration, so the
                            // effect is the same as yield break.
                            break;
                        }
                        foreach (IMatchResult bs1 in theseBS1)
                        {
                            currBs1 = bs1;
                            IEnumerable<IMatchResult> theseBS2;
                            if (c.Text.HasValue && TextPropMatcher.Specified)
                            {
                                theseBS2 = TextPropMatcher.Matcher.MultiMatchAtom(c.Text.Value, currBs1, ctxt);
                            }
                            else if (!c.Text.HasValue && !TextPropMatcher.Specified)
                            {
                                theseBS2 = MatchResult.SingleElementSequence(currBs1);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult bs2 in theseBS2)
                            {
                                currBs1 = bs2;
                                IEnumerable<IMatchResult> theseBS3;
                                if (c.LoggingFrecuency.HasValue && LoggingFrecuencyPropMatcher.Specified)
                                {
                                    // From this level on, the sub-matchers use MultiMatchCompound,
                                    // matching the MatchCompound calls made in Match.
                                    theseBS3 = LoggingFrecuencyPropMatcher.Matcher.MultiMatchCompound(c.LoggingFrecuency.Value, currBs1, ctxt);
                                }
                                else if (!c.LoggingFrecuency.HasValue && !LoggingFrecuencyPropMatcher.Specified)
                                {
                                    theseBS3 = MatchResult.SingleElementSequence(currBs1);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult bs3 in theseBS3)
                                {
                                    currBs1 = bs3;
                                    IEnumerable<IMatchResult> theseBS4;
                                    if (c.ForConstraint.HasValue && ForConstraintPropMatcher.Specified)
                                    {
                                        theseBS4 = ForConstraintPropMatcher.Matcher.MultiMatchCompound(c.ForConstraint.Value, currBs1, ctxt);
                                    }
                                    else if (!c.ForConstraint.HasValue && !ForConstraintPropMatcher.Specified)
                                    {
                                        theseBS4 = MatchResult.SingleElementSequence(currBs1);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (IMatchResult bs4 in theseBS4)
                                    {
                                        currBs1 = bs4;
                                        {
                                            {
                                                // Operations is required, so there is no presence
                                                // test here; every alternative it yields drives the
                                                // ByUsers and ObjectsLogAccess levels below.
                                                IEnumerable<IMatchResult> seq = OperationsPropMatcher.MultiMatchCompound(c.Operations, currBs1, ctxt);
                                                foreach(var item in seq)
                                                {
                                                    currBs1 = item;
                                                    IEnumerable<IMatchResult> theseBS5;
                                                    if (c.ByUsers.HasValue && ByUsersPropMatcher.Specified)
                                                    {
                                                        theseBS5 = ByUsersPropMatcher.Matcher.MultiMatchCompound(c.ByUsers.Value, currBs1, ctxt);
                                                    }
                                                    else if (!c.ByUsers.HasValue && !ByUsersPropMatcher.Specified)
                                                    {
                                                        theseBS5 = MatchResult.SingleElementSequence(currBs1);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    foreach(IMatchResult bs5 in theseBS5)
                                                    {
                                                        currBs1 = bs5;
                                                        IEnumerable<IMatchResult> theseBS6;
                                                        if (c.ObjectsLogAccess.HasValue && ObjectsLogAccessPropMatcher.Specified)
                                                        {
                                                            theseBS6 = ObjectsLogAccessPropMatcher.Matcher.MultiMatchCompound(c.ObjectsLogAccess.Value, currBs1, ctxt);
                                                        }
                                                        else if (!c.ObjectsLogAccess.HasValue && !ObjectsLogAccessPropMatcher.Specified)
                                                        {
                                                            theseBS6 = MatchResult.SingleElementSequence(currBs1);
                                                        }
                                                        else
                                                        {
                                                            yield break;
                                                        }
                                                        // Each ObjectsLogAccess alternative holds the
                                                        // bindings accumulated through all eight levels.
                                                        foreach (IMatchResult bs6 in theseBS6)
                                                        {
                                                            currBs1 = bs6;
                                                            // This is the only yield in the method, so every
                                                            // result has passed every property level.
                                                            yield return currBs1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a pattern text of the form (TdBeginLogging _: ((@`_.Denials`
            /// :P1)&amp;(@`_.With` :P2)&amp;...&amp;(@`_.ObjectsLogAccess` :P8))), where each Pn is
            /// written by that property's sub-matcher. The properties appear in the same order that
            /// Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdBeginLogging _");
                builder.Append(": (");
                builder.Append("(");
                // Each property entry is the backquoted path on the node variable _, followed by a
                // colon and the sub-matcher's own pattern.
                builder.Append("@`_.Denials` :");
                DenialsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LoggingFrecuency` :");
                LoggingFrecuencyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForConstraint` :");
                ForConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Operations` :");
                OperationsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ByUsers` :");
                ByUsersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjectsLogAccess` :");
                ObjectsLogAccessPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the group of properties joined by &.
                builder.Append(")");
                // Closes the outer group opened at the start of the pattern.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdBeginQueryCapture statements. ForIndezalnoTiais, With and Into are optional
        /// properties and must agree with the pattern on presence. AsWorkload is always matched.
        /// </summary>
        public class TdBeginQueryCaptureMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each field holds the sub-matcher for the node property of the same name; the three
            /// OptionMatcher fields also carry Specified, which sets whether the property must be
            /// present.
            /// </summary>
            private OptionMatcher ForIndezalnoTiaisPropMatcher;
            private OptionMatcher WithPropMatcher;
            private OptionMatcher IntoPropMatcher;
            private IMatcher AsWorkloadPropMatcher;

            /// <summary>
            /// Stores the four sub-matchers without checking them; Match, MultiMatchCompound and
            /// GenerateMatchinePattern all use them later.
            /// </summary>
            public TdBeginQueryCaptureMatcher(OptionMatcher ForIndezalnoTiaisPropMatcher, OptionMatcher WithPropMatcher, OptionMatcher IntoPropMatcher, IMatcher AsWorkloadPropMatcher)
            {
                this.ForIndezalnoTiaisPropMatcher = ForIndezalnoTiaisPropMatcher;
                this.WithPropMatcher = WithPropMatcher;
                this.IntoPropMatcher = IntoPropMatcher;
                this.AsWorkloadPropMatcher = AsWorkloadPropMatcher;
            }
            /// <summary>
            /// The properties are checked in the order ForIndezalnoTiais, With, Into, AsWorkload.
            /// The first mismatch returns, and the bindings of the successful properties are
            /// combined into r.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type, or null, goes to the final else and fails.
                if (compound is TdBeginQueryCapture)
                {
                    // r is the seed that each successful property result is combined into.
                    IMatchResult r = new MatchResult(true);
                    TdBeginQueryCapture c = (TdBeginQueryCapture)compound;

                    // The pattern matches only if the presence of ForIndezalnoTiais in the
                    // statement equals Specified in the pattern.
                    if (c.ForIndezalnoTiais.HasValue && ForIndezalnoTiaisPropMatcher.Specified)
                    {
                        // Unlike the Denials, With and Text checks in TdBeginLoggingMatcher, every
                        // optional property here is matched with MatchCompound.
                        var result = ForIndezalnoTiaisPropMatcher.Matcher.MatchCompound(c.ForIndezalnoTiais.Value);
                        // The failing sub-result is returned unchanged, so its details reach the
                        // caller.
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.ForIndezalnoTiais.HasValue && !ForIndezalnoTiaisPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        // Reached when the statement has ForIndezalnoTiais but the pattern does
                        // not specify it, or the reverse.
                        return MatchResult.Fail;
                    }
                    if (c.With.HasValue && WithPropMatcher.Specified)
                    {
                        var result = WithPropMatcher.Matcher.MatchCompound(c.With.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.With.HasValue && !WithPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (c.Into.HasValue && IntoPropMatcher.Specified)
                    {
                        var result = IntoPropMatcher.Matcher.MatchCompound(c.Into.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.Into.HasValue && !IntoPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    {
                        // AsWorkload has no HasValue test: its matcher is always applied to
                        // c.AsWorkload.
                        var result = AsWorkloadPropMatcher.MatchCompound(c.AsWorkload);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    // Holds every sub-result combined in the order ForIndezalnoTiais, With, Into,
                    // AsWorkload.
                    return r;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates every combination of alternatives from ForIndezalnoTiais, With, Into and
            /// AsWorkload, threading the bindings through each level in that order. A presence
            /// mismatch yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs1 is reassigned at each level before the next sub-matcher is called, so
                // each alternative starts from the bindings of its enclosing level.
                IMatchResult currBs1 = currBs;
                if (compound is TdBeginQueryCapture)
                {
                    TdBeginQueryCapture c = (TdBeginQueryCapture)compound;
                    IEnumerable<IMatchResult> theseBS0;
                    if (c.ForIndezalnoTiais.HasValue && ForIndezalnoTiaisPropMatcher.Specified)
                    {
                        theseBS0 = ForIndezalnoTiaisPropMatcher.Matcher.MultiMatchCompound(c.ForIndezalnoTiais.Value, currBs1, ctxt);
                    }
                    else if (!c.ForIndezalnoTiais.HasValue && !ForIndezalnoTiaisPropMatcher.Specified)
                    {
                        // Both sides absent: the bindings pass through as a one-item sequence, so
                        // the With level runs exactly once for them.
                        theseBS0 = MatchResult.SingleElementSequence(currBs1);
                    }
                    else
                    {
                        // A presence mismatch on ForIndezalnoTiais yields nothing.
                        yield break;
                    }
                    foreach (IMatchResult bs0 in theseBS0)
                    {
                        currBs1 = bs0;
                        IEnumerable<IMatchResult> theseBS1;
                        if (c.With.HasValue && WithPropMatcher.Specified)
                        {
                            theseBS1 = WithPropMatcher.Matcher.MultiMatchCompound(c.With.Value, currBs1, ctxt);
                        }
                        else if (!c.With.HasValue && !WithPropMatcher.Specified)
                        {
                            theseBS1 = MatchResult.SingleElementSequence(currBs1);
                        }
                        else
                        {
                            // Leaves the ForIndezalnoTiais loop, after which the method ends with
                            // nothing yielded. The condition does not depend on the loop variable,
                            // so it already holds on the first iteration.
                            break;
                        }
                        foreach (IMatchResult bs1 in theseBS1)
                        {
                            currBs1 = bs1;
                            IEnumerable<IMatchResult> theseBS2;
                            if (c.Into.HasValue && IntoPropMatcher.Specified)
                            {
                                theseBS2 = IntoPropMatcher.Matcher.MultiMatchCompound(c.Into.Value, currBs1, ctxt);
                            }
                            else if (!c.Into.HasValue && !IntoPropMatcher.Specified)
                            {
                                theseBS2 = MatchResult.SingleElementSequence(currBs1);
                            }
                            else
                            {
                                // A presence mismatch on Into ends the whole enumeration.
                                yield break;
                            }
                            foreach (IMatchResult bs2 in theseBS2)
                            {
                                currBs1 = bs2;
                                {
                                    // AsWorkload is required; every alternative it yields for the
                                    // current bindings becomes one result of this method.
                                    IEnumerable<IMatchResult> seq = AsWorkloadPropMatcher.MultiMatchCompound(c.AsWorkload, currBs1, ctxt);
                                    foreach(var item in seq)
                                    {
                                        currBs1 = item;
                                        // This is the only yield, so each result has passed all
                                        // four levels.
                                        yield return currBs1;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdBeginQueryCapture _: ((@`_.ForIndezalnoTiais` :P1)&amp;(@`_.With`
            /// :P2)&amp;(@`_.Into` :P3)&amp;(@`_.AsWorkload` :P4))), with each Pn written by the
            /// matching sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdBeginQueryCapture _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ForIndezalnoTiais` :");
                ForIndezalnoTiaisPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Into` :");
                IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsWorkload` :");
                AsWorkloadPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdBeginQueryLogging nodes. WithOptions, Mode and Limit are optional, and their
        /// presence must agree with each OptionMatcher's Specified flag; On is always matched.
        /// Properties are tested in the order WithOptions, Mode, Limit, On.
        /// </summary>
        public class TdBeginQueryLoggingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the node properties of the same names; only On uses a plain
            /// IMatcher and is therefore required.
            /// </summary>
            private OptionMatcher WithOptionsPropMatcher;
            private OptionMatcher ModePropMatcher;
            private OptionMatcher LimitPropMatcher;
            private IMatcher OnPropMatcher;

            /// <summary>
            /// Stores the four sub-matchers without checking them; all three methods below rely on
            /// them.
            /// </summary>
            public TdBeginQueryLoggingMatcher(OptionMatcher WithOptionsPropMatcher, OptionMatcher ModePropMatcher, OptionMatcher LimitPropMatcher, IMatcher OnPropMatcher)
            {
                this.WithOptionsPropMatcher = WithOptionsPropMatcher;
                this.ModePropMatcher = ModePropMatcher;
                this.LimitPropMatcher = LimitPropMatcher;
                this.OnPropMatcher = OnPropMatcher;
            }
            /// <summary>
            /// Returns the first failing sub-result or MatchResult.Fail on a presence or type
            /// mismatch; otherwise returns the seed combined with each property's result in order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdBeginQueryLogging)
                {
                    IMatchResult r = new MatchResult(true);
                    TdBeginQueryLogging c = (TdBeginQueryLogging)compound;

                    // Same four-case presence rule as in the other matchers: present and Specified
                    // runs the sub-matcher, both absent skips, any disagreement fails.
                    if (c.WithOptions.HasValue && WithOptionsPropMatcher.Specified)
                    {
                        var result = WithOptionsPropMatcher.Matcher.MatchCompound(c.WithOptions.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.WithOptions.HasValue && !WithOptionsPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        // The statement and the pattern disagree on whether WithOptions is
                        // present.
                        return MatchResult.Fail;
                    }
                    if (c.Mode.HasValue && ModePropMatcher.Specified)
                    {
                        var result = ModePropMatcher.Matcher.MatchCompound(c.Mode.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.Mode.HasValue && !ModePropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (c.Limit.HasValue && LimitPropMatcher.Specified)
                    {
                        var result = LimitPropMatcher.Matcher.MatchCompound(c.Limit.Value);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    else if (!c.Limit.HasValue && !LimitPropMatcher.Specified)
                    {
                        // Do nothing...variables previously assigned.
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    {
                        // On is required, so its matcher runs on every node that reaches this
                        // point, with no presence test.
                        var result = OnPropMatcher.MatchCompound(c.On);
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    // Reached only after all three optional properties passed or were absent on
                    // both sides and On matched.
                    return r;
                }
                else
                {
                    // A node of any other type, or null, fails here.
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Nests one loop per property in the order WithOptions, Mode, Limit, On, threading the
            /// bindings through currBs1. Each On alternative is yielded, so the number of results
            /// is the product of the alternative counts at each level.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is TdBeginQueryLogging)
                {
                    TdBeginQueryLogging c = (TdBeginQueryLogging)compound;
                    IEnumerable<IMatchResult> theseBS0;
                    if (c.WithOptions.HasValue && WithOptionsPropMatcher.Specified)
                    {
                        theseBS0 = WithOptionsPropMatcher.Matcher.MultiMatchCompound(c.WithOptions.Value, currBs1, ctxt);
                    }
                    else if (!c.WithOptions.HasValue && !WithOptionsPropMatcher.Specified)
                    {
                        // With WithOptions absent on both sides, the incoming bindings are passed
                        // on unchanged as a single alternative.
                        theseBS0 = MatchResult.SingleElementSequence(currBs1);
                    }
                    else
                    {
                        // A presence mismatch on WithOptions yields nothing.
                        yield break;
                    }
                    foreach (IMatchResult bs0 in theseBS0)
                    {
                        currBs1 = bs0;
                        IEnumerable<IMatchResult> theseBS1;
                        if (c.Mode.HasValue && ModePropMatcher.Specified)
                        {
                            theseBS1 = ModePropMatcher.Matcher.MultiMatchCompound(c.Mode.Value, currBs1, ctxt);
                        }
                        else if (!c.Mode.HasValue && !ModePropMatcher.Specified)
                        {
                            theseBS1 = MatchResult.SingleElementSequence(currBs1);
                        }
                        else
                        {
                            // Leaves the WithOptions loop, and the method then ends without
                            // yielding; the condition is already true on the first iteration
                            // because it depends only on c and ModePropMatcher.
                            break;
                        }
                        foreach (IMatchResult bs1 in theseBS1)
                        {
                            currBs1 = bs1;
                            IEnumerable<IMatchResult> theseBS2;
                            if (c.Limit.HasValue && LimitPropMatcher.Specified)
                            {
                                theseBS2 = LimitPropMatcher.Matcher.MultiMatchCompound(c.Limit.Value, currBs1, ctxt);
                            }
                            else if (!c.Limit.HasValue && !LimitPropMatcher.Specified)
                            {
                                theseBS2 = MatchResult.SingleElementSequence(currBs1);
                            }
                            else
                            {
                                // A presence mismatch on Limit ends the enumeration.
                                yield break;
                            }
                            foreach (IMatchResult bs2 in theseBS2)
                            {
                                currBs1 = bs2;
                                {
                                    // On is required; each of its alternatives for the current
                                    // bindings is yielded as one full match.
                                    IEnumerable<IMatchResult> seq = OnPropMatcher.MultiMatchCompound(c.On, currBs1, ctxt);
                                    foreach(var item in seq)
                                    {
                                        currBs1 = item;
                                        yield return currBs1;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdBeginQueryLogging _: ((@`_.WithOptions` :P1)&amp;(@`_.Mode`
            /// :P2)&amp;(@`_.Limit` :P3)&amp;(@`_.On` :P4))), with each Pn written by that
            /// property's sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdBeginQueryLogging _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WithOptions` :");
                WithOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Mode` :");
                ModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Limit` :");
                LimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.On` :");
                OnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdByUsers nodes through their single UserNames property, a sequence of SqlName
        /// checked by an ISeqMatcher rather than a per-value matcher.
        /// </summary>
        public class TdByUsersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the whole UserNames collection; there is no presence
            /// test because UserNames is not wrapped in an option.
            /// </summary>
            private ISeqMatcher<SqlName> UserNamesPropMatcher;

            /// <summary>
            /// Stores the sequence matcher without checking it; Match, MultiMatchCompound and
            /// GenerateMatchinePattern all use it.
            /// </summary>
            public TdByUsersMatcher(ISeqMatcher<SqlName> UserNamesPropMatcher)
            {
                this.UserNamesPropMatcher = UserNamesPropMatcher;
            }
            /// <summary>
            /// The result is the seed combined with the sequence match, or the failing sequence
            /// result if UserNames does not match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A node of any other type, or null, fails at the final else.
                if (compound is TdByUsers)
                {
                    IMatchResult r = new MatchResult(true);
                    TdByUsers c = (TdByUsers)compound;

                    {
                        // The sequence matcher is given 0 and the whole UserNames collection, and
                        // its result decides the match.
                        var result = UserNamesPropMatcher.Match(0, c.UserNames);
                        // The failing sequence result is returned unchanged, so its details reach
                        // the caller.
                        if (!result.Success) return result;
                        r = r.Combine(result);
                    }
                    return r;
                }
                else
                {
                    // A node of the wrong type fails without the sequence matcher being called.
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields each alternative the sequence matcher produces for UserNames, starting from
            /// the caller's bindings. A node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is TdByUsers)
                {
                    TdByUsers c = (TdByUsers)compound;
                    {
                        // MultiMatch receives the same 0 and collection as Match, plus the
                        // incoming bindings and context, so each yielded result extends currBs.
                        IEnumerable<IMatchResult> seq = UserNamesPropMatcher.MultiMatch(0, c.UserNames, currBs1, ctxt);
                        foreach(var item in seq)
                        {
                            currBs1 = item;
                            yield return currBs1;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdByUsers _: ((@`_.UserNames` :P))), where P is the pattern text written by
            /// the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdByUsers _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UserNames` :");
                UserNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdEndLoggingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the TdEndLogging properties. The six OptionMatcher fields carry a
            /// Specified flag for presence, and Operations, held as a plain IMatcher, has no
            /// presence flag.
            /// </summary>
            private OptionMatcher DenialsPropMatcher;
            private OptionMatcher WithPropMatcher;
            private OptionMatcher TextPropMatcher;
            /// <summary>
            /// Operations is the only property held without an OptionMatcher, as in
            /// TdBeginLoggingMatcher, where it is matched on every node with no presence check.
            /// </summary>
            private IMatcher OperationsPropMatcher;
            private OptionMatcher ForConstraintPropMatcher;
            private OptionMatcher ByUsersPropMatcher;
            private OptionMatcher ObjectsLogAccessPropMatcher;
        }

        #endregion
    } //Fin de la clase MatcherProcessor

} //Fin del namespace Miberia.T12Data.Sql.Ast.AMG
