/*
 * Matchers that test whether an AST compound is one particular Oracle grant or privilege node type
 * and, for a few of these types, whether one property of the node also satisfies a nested matcher.
 * Each matcher offers three operations: Match gives a single yes/no result, MultiMatchCompound
 * lazily yields every way the match can continue from an incoming result, and
 * GenerateMatchinePattern appends a textual pattern for the matcher to a shared StringBuilder. The
 * type-only matchers look at nothing beyond the runtime type of the compound. The property-bearing
 * matchers receive their nested matcher through the constructor and delegate the property value to
 * it. An optional property is matched through an OptionMatcher, whose Specified flag must agree
 * with whether the node actually holds a value.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class OraKeepSequenceGrantMatcher
        : BaseTypeMatcher
        {

            /// <summary>
            /// Writes the pattern as the type name followed by the binder "_" and no property
            /// constraints, so the builder gains exactly "(OraKeepSequenceGrant _)". Every
            /// type-only matcher below writes the same shape with its own type name.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraKeepSequenceGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Accepts any OraKeepSysguidGrant compound on runtime type alone; the node has no
        /// properties to compare, so the constructor takes no nested matchers.
        /// </summary>
        public class OraKeepSysguidGrantMatcher
        : BaseTypeMatcher
        {

            public OraKeepSysguidGrantMatcher()
            {

            }

            /// <summary>
            /// Uses an `is` test, so instances of subclasses also succeed, while a null compound or
            /// any other node type falls through to MatchResult.Fail. On success the result is a
            /// fresh MatchResult(true) with nothing combined into it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraKeepSysguidGrant))
                {
                    var t = (OraKeepSysguidGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Runs as a lazy iterator, so nothing is checked until the caller enumerates. A
            /// compound of the right type yields the incoming currBs unchanged exactly once, which
            /// carries earlier bindings forward. Any other compound yields an empty sequence, and
            /// that empty sequence is how a failed match is reported to the caller.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraKeepSysguidGrant))
                {
                    var t = (OraKeepSysguidGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Appends "(OraKeepSysguidGrant _)", the same bracket, type name and binder layout
            /// used by every matcher in this file that has no properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraKeepSysguidGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraLockAnyTableGrant nodes, built the same way as the other
        /// matchers here that take no constructor arguments.
        /// </summary>
        public class OraLockAnyTableGrantMatcher
        : BaseTypeMatcher
        {

            public OraLockAnyTableGrantMatcher()
            {

            }

            /// <summary>
            /// Gives success for an OraLockAnyTableGrant or a subclass of it, and Fail otherwise,
            /// including for null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraLockAnyTableGrant))
                {
                    var t = (OraLockAnyTableGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields currBs once when the type fits and nothing otherwise, so a caller that chains
            /// matchers keeps its accumulated result intact.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraLockAnyTableGrant))
                {
                    var t = (OraLockAnyTableGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraLockAnyTableGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLockAnyTableGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraManageSchedulerGrant nodes.
        /// </summary>
        public class OraManageSchedulerGrantMatcher
        : BaseTypeMatcher
        {

            public OraManageSchedulerGrantMatcher()
            {

            }

            /// <summary>
            /// The `is` test decides the whole outcome, because the node contributes no further
            /// fields to compare.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraManageSchedulerGrant))
                {
                    var t = (OraManageSchedulerGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Zero or one result: one copy of currBs when the type fits, an empty sequence when it
            /// does not.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraManageSchedulerGrant))
                {
                    var t = (OraManageSchedulerGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraManageSchedulerGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraManageSchedulerGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraManageTablespaceGrant nodes.
        /// </summary>
        public class OraManageTablespaceGrantMatcher
        : BaseTypeMatcher
        {

            public OraManageTablespaceGrantMatcher()
            {

            }

            /// <summary>
            /// Success for the type or a subclass; MatchResult.Fail for every other compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraManageTablespaceGrant))
                {
                    var t = (OraManageTablespaceGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Passes the incoming result through unchanged on a type match, so bindings made
            /// before this node reach the caller as they were.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraManageTablespaceGrant))
                {
                    var t = (OraManageTablespaceGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraManageTablespaceGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraManageTablespaceGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraMergeViewGrant nodes and also constrains their optional Any property through
        /// an OptionMatcher.
        /// </summary>
        public class OraMergeViewGrantMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the optional-property rule for Any. Specified says whether the pattern expects
            /// Any to be present, and Matcher is the inner matcher applied to the value when it is.
            /// </summary>
            private readonly OptionMatcher AnyPropMatcher;
            public OraMergeViewGrantMatcher(
             OptionMatcher AnyPropMatcher
            )
            {

                this.AnyPropMatcher = AnyPropMatcher;
            }

            /// <summary>
            /// Starts from a success for the type check and then folds in the result for the Any
            /// property. The compound is rejected with Fail before any property is examined when it
            /// is not an OraMergeViewGrant.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraMergeViewGrant))
                {
                    IMatchResult currBs;
                    var t = (OraMergeViewGrant)compound;
                    result = new MatchResult(true);

                    // There are three cases. Value present and Specified set: the value is handed
                    // to the inner matcher. Value absent and Specified clear: the property matches
                    // trivially. Otherwise, for example a node with Any set while the pattern
                    // leaves it unspecified, presence disagrees with the pattern and the result is
                    // Fail.
                    if ((t.Any.HasValue) && AnyPropMatcher.Specified) {
                        currBs = AnyPropMatcher.Matcher.MatchAtom(t.Any.Value);
                    }
                    else if ((!t.Any.HasValue) && !(AnyPropMatcher.Specified))
                    {
                        currBs = new MatchResult(true);
                    }
                    else
                    {
                        currBs = MatchResult.Fail;
                    }
                    // A failing property result is returned as it stands instead of being
                    // combined, so the caller sees the inner matcher's own failure result.
                    if (!(currBs.Success))
                    {
                        return currBs;
                    }
                    
                    // Merges the property's successful result into the type-level success, so
                    // whatever the inner matcher produced is carried in the returned result.
                    result = result.Combine(currBs);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Threads currBs through the Any property and yields one result for each way the inner
            /// matcher can succeed. It yields nothing when the type or the property's presence does
            /// not fit.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraMergeViewGrant))
                {
                    var t = (OraMergeViewGrant)compound;
                    IEnumerable<IMatchResult> iter;

                    // Seeds the inner multi-match with the current result, so any bindings the
                    // inner matcher adds build on the ones already collected.
                    if ((t.Any.HasValue) && AnyPropMatcher.Specified) {
                        iter = AnyPropMatcher.Matcher.MultiMatchAtom(t.Any.Value, result, ctxt);
                    }
                    else if ((t.Any.HasValue) || AnyPropMatcher.Specified) {
                        yield break;
                    }
                    else
                    {
                        // With no value and nothing specified there is nothing to match, so the
                        // current result is wrapped as the single continuation.
                        iter = MatchResult.SingleElementSequence(result);
                    }
                    // Re-yields the alternatives lazily and in the inner matcher's order. If the
                    // inner sequence is empty, this matcher yields nothing either.
                    foreach(var any in iter) 
                    { 

                        result = any;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Nests the inner pattern under a property selector. With an inner pattern P the
            /// output is "(OraMergeViewGrant _: ((@`_.Any` :P)))". The three closing brackets
            /// balance the outer, property-list and property openers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraMergeViewGrant _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Any` :");
                AnyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraOnCommitRefreshGrant nodes.
        /// </summary>
        public class OraOnCommitRefreshGrantMatcher
        : BaseTypeMatcher
        {

            public OraOnCommitRefreshGrantMatcher()
            {

            }

            /// <summary>
            /// Decides on runtime type alone; null or a foreign node yields MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraOnCommitRefreshGrant))
                {
                    var t = (OraOnCommitRefreshGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// One pass-through of currBs for a matching node, and an empty sequence otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraOnCommitRefreshGrant))
                {
                    var t = (OraOnCommitRefreshGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraOnCommitRefreshGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOnCommitRefreshGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraPrivilegeAction nodes whose PrivilegeAction property satisfies a nested
        /// matcher. Unlike the optional properties elsewhere in this file, this one is required, so
        /// a plain IMatcher is used with no presence check.
        /// </summary>
        public class OraPrivilegeActionMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// Inner matcher applied to every PrivilegeAction value; it is supplied once at
            /// construction and never replaced.
            /// </summary>
            private readonly IMatcher PrivilegeActionPropMatcher;
            public OraPrivilegeActionMatcher(
             IMatcher PrivilegeActionPropMatcher
            )
            {

                this.PrivilegeActionPropMatcher = PrivilegeActionPropMatcher;
            }

            /// <summary>
            /// The type check alone is not enough here. The property value always goes to the
            /// nested matcher, and the node matches only if that also succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraPrivilegeAction))
                {
                    IMatchResult currBs;
                    var t = (OraPrivilegeAction)compound;
                    result = new MatchResult(true);

                    // No presence test precedes this call, so the inner matcher receives whatever
                    // value the property holds.
                    currBs = PrivilegeActionPropMatcher.MatchAtom(t.PrivilegeAction);
                    if (!(currBs.Success))
                    {
                        // Returns the inner failure as it stands, skipping the Combine step.
                        return currBs;
                    }
                    
                    result = result.Combine(currBs);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// The output mirrors the nested matcher's own multi-match: one yielded result per
            /// alternative the inner matcher produces for the property value, and none for a node
            /// of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraPrivilegeAction))
                {
                    var t = (OraPrivilegeAction)compound;
                    // Passes the running result into the inner matcher so its continuations extend
                    // the bindings gathered so far.
                    foreach(var PrivilegeAction in PrivilegeActionPropMatcher.MultiMatchAtom(t.PrivilegeAction, result, ctxt)) 
                    { 

                        result = PrivilegeAction;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes "(OraPrivilegeAction _: ((@`_.PrivilegeAction` :P)))", where P is whatever
            /// the nested matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPrivilegeAction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PrivilegeAction` :");
                PrivilegeActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraPurgeDbaRecyclebinGrant nodes.
        /// </summary>
        public class OraPurgeDbaRecyclebinGrantMatcher
        : BaseTypeMatcher
        {

            public OraPurgeDbaRecyclebinGrantMatcher()
            {

            }

            /// <summary>
            /// Success only for this node type or a subclass of it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraPurgeDbaRecyclebinGrant))
                {
                    var t = (OraPurgeDbaRecyclebinGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields currBs once on a type match and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraPurgeDbaRecyclebinGrant))
                {
                    var t = (OraPurgeDbaRecyclebinGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraPurgeDbaRecyclebinGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPurgeDbaRecyclebinGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraQueryRewriteGrant nodes and their optional Global property, with the same
        /// presence rules as the Any property of the merge-view matcher.
        /// </summary>
        public class OraQueryRewriteGrantMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// Optional-property rule for Global. When Specified is set, a Global value must be
            /// present and must satisfy Matcher; when it is clear, the value must be absent.
            /// </summary>
            private readonly OptionMatcher GlobalPropMatcher;
            public OraQueryRewriteGrantMatcher(
             OptionMatcher GlobalPropMatcher
            )
            {

                this.GlobalPropMatcher = GlobalPropMatcher;
            }

            /// <summary>
            /// Fails if the node type differs, or if the presence of Global disagrees with
            /// Specified, or if the inner matcher rejects the value. Otherwise the property result
            /// is combined into the type-level success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraQueryRewriteGrant))
                {
                    IMatchResult currBs;
                    var t = (OraQueryRewriteGrant)compound;
                    result = new MatchResult(true);

                    // Example: a node with Global absent against a pattern that specifies Global
                    // takes the final branch and yields Fail, without calling the inner matcher at
                    // all.
                    if ((t.Global.HasValue) && GlobalPropMatcher.Specified) {
                        currBs = GlobalPropMatcher.Matcher.MatchAtom(t.Global.Value);
                    }
                    else if ((!t.Global.HasValue) && !(GlobalPropMatcher.Specified))
                    {
                        currBs = new MatchResult(true);
                    }
                    else
                    {
                        currBs = MatchResult.Fail;
                    }
                    // The failure reaches the caller without Combine being applied to it.
                    if (!(currBs.Success))
                    {
                        return currBs;
                    }
                    
                    result = result.Combine(currBs);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Lazy multi-match for Global that yields one continuation for each inner alternative,
            /// a single pass-through when the property is absent on both sides, and nothing on any
            /// mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraQueryRewriteGrant))
                {
                    var t = (OraQueryRewriteGrant)compound;
                    IEnumerable<IMatchResult> iter;

                    if ((t.Global.HasValue) && GlobalPropMatcher.Specified) {
                        iter = GlobalPropMatcher.Matcher.MultiMatchAtom(t.Global.Value, result, ctxt);
                    }
                    else if ((t.Global.HasValue) || GlobalPropMatcher.Specified) {
                        yield break;
                    }
                    else
                    {
                        // Neither side has a value, so the incoming result continues unchanged as
                        // the only outcome.
                        iter = MatchResult.SingleElementSequence(result);
                    }
                    // Yields each inner continuation in turn; the loop variable takes the
                    // property's name but holds a match result, not the property value.
                    foreach(var Global in iter) 
                    { 

                        result = Global;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes "(OraQueryRewriteGrant _: ((@`_.Global` :P)))", with P supplied by the
            /// OptionMatcher's own pattern generator.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraQueryRewriteGrant _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Global` :");
                GlobalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraReadAnyTableGrant nodes.
        /// </summary>
        public class OraReadAnyTableGrantMatcher
        : BaseTypeMatcher
        {

            public OraReadAnyTableGrantMatcher()
            {

            }

            /// <summary>
            /// An `is` test decides between a new success result and MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraReadAnyTableGrant))
                {
                    var t = (OraReadAnyTableGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// One pass-through of currBs when the type fits, otherwise an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraReadAnyTableGrant))
                {
                    var t = (OraReadAnyTableGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraReadAnyTableGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraReadAnyTableGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraRedefineAnyTableGrant nodes.
        /// </summary>
        public class OraRedefineAnyTableGrantMatcher
        : BaseTypeMatcher
        {

            public OraRedefineAnyTableGrantMatcher()
            {

            }

            /// <summary>
            /// Null or any other compound type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraRedefineAnyTableGrant))
                {
                    var t = (OraRedefineAnyTableGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields the incoming result unchanged, at most once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraRedefineAnyTableGrant))
                {
                    var t = (OraRedefineAnyTableGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraRedefineAnyTableGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRedefineAnyTableGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraRestrictedSessionGrant nodes.
        /// </summary>
        public class OraRestrictedSessionGrantMatcher
        : BaseTypeMatcher
        {

            public OraRestrictedSessionGrantMatcher()
            {

            }

            /// <summary>
            /// Succeeds for the type or a subclass with no further checks.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraRestrictedSessionGrant))
                {
                    var t = (OraRestrictedSessionGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// An empty sequence here means this node cannot extend the current match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraRestrictedSessionGrant))
                {
                    var t = (OraRestrictedSessionGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraRestrictedSessionGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraRestrictedSessionGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraSelectAnyDictionaryGrant nodes.
        /// </summary>
        public class OraSelectAnyDictionaryGrantMatcher
        : BaseTypeMatcher
        {

            public OraSelectAnyDictionaryGrantMatcher()
            {

            }

            /// <summary>
            /// The outcome depends only on whether the compound is an OraSelectAnyDictionaryGrant.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraSelectAnyDictionaryGrant))
                {
                    var t = (OraSelectAnyDictionaryGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Passes currBs through once on a type match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraSelectAnyDictionaryGrant))
                {
                    var t = (OraSelectAnyDictionaryGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraSelectAnyDictionaryGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraSelectAnyDictionaryGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraSelectAnyTableGrant nodes.
        /// </summary>
        public class OraSelectAnyTableGrantMatcher
        : BaseTypeMatcher
        {

            public OraSelectAnyTableGrantMatcher()
            {

            }

            /// <summary>
            /// Fresh success for the right type; the shared Fail result for anything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraSelectAnyTableGrant))
                {
                    var t = (OraSelectAnyTableGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields at most one result, and that result is currBs itself.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraSelectAnyTableGrant))
                {
                    var t = (OraSelectAnyTableGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraSelectAnyTableGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraSelectAnyTableGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for OraSelectAnyTransactionGrant nodes.
        /// </summary>
        public class OraSelectAnyTransactionGrantMatcher
        : BaseTypeMatcher
        {

            public OraSelectAnyTransactionGrantMatcher()
            {

            }

            /// <summary>
            /// Success or Fail comes from the runtime type test alone.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraSelectAnyTransactionGrant))
                {
                    var t = (OraSelectAnyTransactionGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// A non-matching compound leaves the iterator without yielding anything.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraSelectAnyTransactionGrant))
                {
                    var t = (OraSelectAnyTransactionGrant)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Pattern text is "(OraSelectAnyTransactionGrant _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraSelectAnyTransactionGrant _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches OraSelectCubeGrant nodes and constrains their optional Dimension property
        /// through an OptionMatcher.
        /// </summary>
        public class OraSelectCubeGrantMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// Presence rule and inner matcher for Dimension. Specified must match whether
            /// Dimension has a value, and Matcher judges the value when both are present.
            /// </summary>
            private readonly OptionMatcher DimensionPropMatcher;
            public OraSelectCubeGrantMatcher(
             OptionMatcher DimensionPropMatcher
            )
            {

                this.DimensionPropMatcher = DimensionPropMatcher;
            }

            /// <summary>
            /// Gives success only when the type fits and the Dimension check also succeeds, and it
            /// returns the inner failure otherwise.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraSelectCubeGrant))
                {
                    IMatchResult currBs;
                    var t = (OraSelectCubeGrant)compound;
                    result = new MatchResult(true);

                    // Both sides present delegates to the inner matcher, both absent succeeds
                    // trivially, and any disagreement between them is Fail.
                    if ((t.Dimension.HasValue) && DimensionPropMatcher.Specified) {
                        currBs = DimensionPropMatcher.Matcher.MatchAtom(t.Dimension.Value);
                    }
                    else if ((!t.Dimension.HasValue) && !(DimensionPropMatcher.Specified))
                    {
                        currBs = new MatchResult(true);
                    }
                    else
                    {
                        currBs = MatchResult.Fail;
                    }
                    // Stops before Combine so that a failing Dimension result is exactly what the
                    // caller receives.
                    if (!(currBs.Success))
                    {
                        return currBs;
                    }
                    
                    result = result.Combine(currBs);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each continuation the inner matcher offers for Dimension, a single
            /// pass-through when both sides are absent, and nothing on a presence mismatch or a
            /// wrong node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if ((compound is OraSelectCubeGrant))
                {
                    var t = (OraSelectCubeGrant)compound;
                    IEnumerable<IMatchResult> iter;

                    if ((t.Dimension.HasValue) && DimensionPropMatcher.Specified) {
                        iter = DimensionPropMatcher.Matcher.MultiMatchAtom(t.Dimension.Value, result, ctxt);
                    }
                    else if ((t.Dimension.HasValue) || DimensionPropMatcher.Specified) {
                        yield break;
                    }
                    else
                    {
                        // No property to match on either side, so currBs is wrapped as the only
                        // outcome.
                        iter = MatchResult.SingleElementSequence(result);
                    }
                    foreach(var Dimension in iter) 
                    { 

                        result = Dimension;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Writes "(OraSelectCubeGrant _: ((@`_.Dimension` :P)))", where P comes from the
            /// Dimension OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraSelectCubeGrant _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Dimension` :");
                DimensionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraSelectMiningModelGrantMatcher
        : BaseTypeMatcher
        {

            /// <summary>
            /// Takes no nested matchers, because the check made here depends only on the node's
            /// type.
            /// </summary>
            public OraSelectMiningModelGrantMatcher()
            {

            }

            /// <summary>
            /// Returns a fresh success for an OraSelectMiningModelGrant or a subclass, and
            /// MatchResult.Fail for null or any other compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is OraSelectMiningModelGrant))
                {
                    var t = (OraSelectMiningModelGrant)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }
        }
    }
}
