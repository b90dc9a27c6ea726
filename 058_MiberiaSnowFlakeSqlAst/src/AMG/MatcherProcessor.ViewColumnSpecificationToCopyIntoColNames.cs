/*
 * Defines structural matchers for several Snowflake SQL syntax-tree node kinds: view column
 * specifications, view constraint properties, COPY GRANTS, WITH TAG options, CREATE TASK, COPY
 * INTO and its column list. Each matcher receives one sub-matcher per node property through its
 * constructor and walks the properties in a fixed order along three paths. Match tests a node once
 * and folds the per-property results together with Combine. MultiMatchCompound lazily yields every
 * combined result by passing the running bindings down through nested loops.
 * GenerateMatchinePattern writes a textual pattern with one tagged clause per property, joined by
 * &. Optional properties are wrapped in OptionMatcher, whose Specified flag must agree with
 * whether the node's value is present.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfViewColumnSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes a typed clause for a view column specification, with one "@`_.Prop` :" group
            /// per property in the order ColumnName, ProjectionPolicy, MaskingPolicy, TagClause,
            /// PrivacyDomain, CommentClause, InlineConstraints, joined by &amp;. Each property
            /// matcher appends its own text into the same builder between the opening and closing
            /// parenthesis of its group. The closing parentheses therefore have to be appended
            /// after every nested call, or the brackets would not balance.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The outer group holds the type name with the binder "_". The inner group after
                // the colon holds the &-joined property clauses, which is why two closing
                // parentheses end the text.
                builder.Append("(");
                builder.Append("SfViewColumnSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ProjectionPolicy` :");
                this.ProjectionPolicyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MaskingPolicy` :");
                this.MaskingPolicyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TagClause` :");
                this.TagClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PrivacyDomain` :");
                this.PrivacyDomainPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CommentClause` :");
                this.CommentClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InlineConstraints` :");
                this.InlineConstraintsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first parenthesis closes the group opened by ": (", the second closes the
                // outer typed clause.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfViewConstraintProperties nodes by their five optional flags, visited in the
        /// order Rely, Norely, Disable, Not, Enforced in Match, MultiMatchCompound and the pattern
        /// text alike. A flag passes only when its presence on the node agrees with Specified on
        /// the corresponding OptionMatcher.
        /// </summary>
        public class SfViewConstraintPropertiesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional-property matchers. Specified true requires the node's value to be present
            /// and then delegates to the wrapped Matcher; Specified false requires the value to be
            /// absent.
            /// </summary>
            private OptionMatcher RelyPropMatcher;
            private OptionMatcher NorelyPropMatcher;
            private OptionMatcher DisablePropMatcher;
            private OptionMatcher NotPropMatcher;
            private OptionMatcher EnforcedPropMatcher;
            /// <summary>
            /// The five option matchers are stored as given, in the same order in which the
            /// matching methods later visit them.
            /// </summary>
            public SfViewConstraintPropertiesMatcher(OptionMatcher RelyPropMatcher, OptionMatcher NorelyPropMatcher, OptionMatcher DisablePropMatcher, OptionMatcher NotPropMatcher, OptionMatcher EnforcedPropMatcher)
            {
                this.RelyPropMatcher = RelyPropMatcher;
                this.NorelyPropMatcher = NorelyPropMatcher;
                this.DisablePropMatcher = DisablePropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.EnforcedPropMatcher = EnforcedPropMatcher;
            }

            /// <summary>
            /// Returns Fail for any node that is not SfViewConstraintProperties. Otherwise it
            /// starts from a success result and folds in each flag's result in turn. The first
            /// failing result is returned on its own, so later flags are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (!(compound is SfViewConstraintProperties))
                {
                    result = MatchResult.Fail;
                }
                else
                {
                    // The type test above makes this cast safe to perform.
                    var obj = (SfViewConstraintProperties)compound;
                    result = new MatchResult(true);
                    IMatchResult mResult;
                    // There are three cases per flag. If the value is present and the matcher is
                    // specified, the atom matcher runs on the unwrapped value. If the value is
                    // absent and the matcher is unspecified, the flag counts as success with no
                    // bindings. Any other pairing fails outright; for example, a node with Rely
                    // set fails against a matcher whose Specified is false.
                    if (obj.Rely.HasValue && this.RelyPropMatcher.Specified == true)
                    {
                        // Flag values go through MatchAtom on the unwrapped Value, whereas the
                        // CREATE TASK options below go through MatchCompound.
                        mResult = this.RelyPropMatcher.Matcher.MatchAtom(obj.Rely.Value);
                    }
                    else if (!obj.Rely.HasValue && this.RelyPropMatcher.Specified == false)
                    {
                        mResult = new MatchResult(true);
                    }
                    else
                    {
                        mResult = MatchResult.Fail;
                    }
                    // On failure the result is returned unchanged, without the results that
                    // earlier flags produced.
                    if (!mResult.Success)
                        return mResult;
                    // Combine merges the flag's result into the running result, so a success at
                    // the end carries the contributions of every flag.
                    result = result.Combine(mResult);
                    if (obj.Norely.HasValue && this.NorelyPropMatcher.Specified == true)
                    {
                        mResult = this.NorelyPropMatcher.Matcher.MatchAtom(obj.Norely.Value);
                    }
                    else if (!obj.Norely.HasValue && this.NorelyPropMatcher.Specified == false)
                    {
                        mResult = new MatchResult(true);
                    }
                    else
                    {
                        mResult = MatchResult.Fail;
                    }
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                    if (obj.Disable.HasValue && this.DisablePropMatcher.Specified == true)
                    {
                        mResult = this.DisablePropMatcher.Matcher.MatchAtom(obj.Disable.Value);
                    }
                    else if (!obj.Disable.HasValue && this.DisablePropMatcher.Specified == false)
                    {
                        mResult = new MatchResult(true);
                    }
                    else
                    {
                        mResult = MatchResult.Fail;
                    }
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                    if (obj.Not.HasValue && this.NotPropMatcher.Specified == true)
                    {
                        mResult = this.NotPropMatcher.Matcher.MatchAtom(obj.Not.Value);
                    }
                    else if (!obj.Not.HasValue && this.NotPropMatcher.Specified == false)
                    {
                        mResult = new MatchResult(true);
                    }
                    else
                    {
                        mResult = MatchResult.Fail;
                    }
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                    // Enforced is the last flag; once it passes, result holds the combination of
                    // all five.
                    if (obj.Enforced.HasValue && this.EnforcedPropMatcher.Specified == true)
                    {
                        mResult = this.EnforcedPropMatcher.Matcher.MatchAtom(obj.Enforced.Value);
                    }
                    else if (!obj.Enforced.HasValue && this.EnforcedPropMatcher.Specified == false)
                    {
                        mResult = new MatchResult(true);
                    }
                    else
                    {
                        mResult = MatchResult.Fail;
                    }
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                }
                // Nodes of another type reach here with Fail, and matching nodes arrive with the
                // full combination.
                return result;
            }
            /// <summary>
            /// Lazily enumerates every way the five flags can match, starting from the bindings in
            /// currBs. Each result of one flag is fed as the starting state into the next flag's
            /// matcher. For example, two Rely results and one result for each of the other flags
            /// yield two final results, each carrying bindings from all five levels. A node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SfViewConstraintProperties)
                {
                    var obj = (SfViewConstraintProperties)compound;
                    IEnumerable<IMatchResult> mResults;
                    if (obj.Rely.HasValue && this.RelyPropMatcher.Specified == true)
                    {
                        mResults = this.RelyPropMatcher.Matcher.MultiMatchAtom(obj.Rely.Value, result, ctxt);
                    }
                    else if (!obj.Rely.HasValue && this.RelyPropMatcher.Specified == false)
                    {
                        // When the value is absent and the matcher is unspecified, the incoming
                        // bindings pass through unchanged as a one-element sequence, so every
                        // level can be nested in the same way.
                        mResults = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // A presence mismatch on the first flag ends the enumeration before any
                        // result is produced.
                        yield break;
                    }
                    foreach (var r1 in mResults)
                    {
                        // result is reassigned at each level, so the next matcher continues from
                        // this branch's bindings rather than from currBs.
                        result = r1;
                        IEnumerable<IMatchResult> mResults2;
                        if (obj.Norely.HasValue && this.NorelyPropMatcher.Specified == true)
                        {
                            mResults2 = this.NorelyPropMatcher.Matcher.MultiMatchAtom(obj.Norely.Value, result, ctxt);
                        }
                        else if (!obj.Norely.HasValue && this.NorelyPropMatcher.Specified == false)
                        {
                            mResults2 = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // The Norely decision does not depend on r1. Leaving the outer loop
                            // here therefore ends the enumeration, since no statement follows that
                            // loop.
                            break;
                        }
                        foreach (var r2 in mResults2)
                        {
                            result = r2;
                            IEnumerable<IMatchResult> mResults3;
                            if (obj.Disable.HasValue && this.DisablePropMatcher.Specified == true)
                            {
                                mResults3 = this.DisablePropMatcher.Matcher.MultiMatchAtom(obj.Disable.Value, result, ctxt);
                            }
                            else if (!obj.Disable.HasValue && this.DisablePropMatcher.Specified == false)
                            {
                                mResults3 = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // yield break stops the whole sequence, including branches not yet
                                // tried for later r1 and r2 values. The mismatch does not depend
                                // on those values, so none of those branches could have succeeded
                                // either.
                                yield break;
                            }
                            foreach (var r3 in mResults3)
                            {
                                result = r3;
                                IEnumerable<IMatchResult> mResults4;
                                if (obj.Not.HasValue && this.NotPropMatcher.Specified == true)
                                {
                                    mResults4 = this.NotPropMatcher.Matcher.MultiMatchAtom(obj.Not.Value, result, ctxt);
                                }
                                else if (!obj.Not.HasValue && this.NotPropMatcher.Specified == false)
                                {
                                    mResults4 = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (var r4 in mResults4)
                                {
                                    result = r4;
                                    IEnumerable<IMatchResult> mResults5;
                                    if (obj.Enforced.HasValue && this.EnforcedPropMatcher.Specified == true)
                                    {
                                        mResults5 = this.EnforcedPropMatcher.Matcher.MultiMatchAtom(obj.Enforced.Value, result, ctxt);
                                    }
                                    else if (!obj.Enforced.HasValue && this.EnforcedPropMatcher.Specified == false)
                                    {
                                        mResults5 = MatchResult.SingleElementSequence(result);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var r5 in mResults5)
                                    {
                                        result = r5;
                                        // Only branches that passed all five flags reach this
                                        // point and are yielded.
                                        yield return result;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For flag patterns A through E this produces "(SfViewConstraintProperties _:
            /// ((@`_.Rely` :A)&amp;(@`_.Norely` :B)&amp;(@`_.Disable` :C)&amp;(@`_.Not`
            /// :D)&amp;(@`_.Enforced` :E)))". Each OptionMatcher writes its own text in place of
            /// its letter.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfViewConstraintProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Rely` :");
                this.RelyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Norely` :");
                this.NorelyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Disable` :");
                this.DisablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Enforced` :");
                this.EnforcedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfViewCopyGrants by its single CopyGrants property. That property is required
        /// and goes through a plain IMatcher, with no presence check.
        /// </summary>
        public class SfViewCopyGrantsMatcher : BaseTypeMatcher
        {
            private IMatcher CopyGrantsPropMatcher;
            public SfViewCopyGrantsMatcher(IMatcher CopyGrantsPropMatcher)
            {
                this.CopyGrantsPropMatcher = CopyGrantsPropMatcher;
            }

            /// <summary>
            /// Fails on any other node type. Otherwise the child matcher's result decides the
            /// match, and on success it is combined into the starting success result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (!(compound is SfViewCopyGrants))
                {
                    result = MatchResult.Fail;
                }
                else
                {
                    var obj = (SfViewCopyGrants)compound;
                    result = new MatchResult(true);
                    var mResult = this.CopyGrantsPropMatcher.MatchCompound(obj.CopyGrants);
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                }
                return result;
            }
            /// <summary>
            /// Yields one result for each way the CopyGrants matcher can match the child, each one
            /// extending currBs. A node of another type, or a child with no matches, yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SfViewCopyGrants)
                {
                    var obj = (SfViewCopyGrants)compound;
                    foreach (var r1 in this.CopyGrantsPropMatcher.MultiMatchCompound(obj.CopyGrants, result, ctxt))
                    {
                        result = r1;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// For an inner pattern P this produces "(SfViewCopyGrants _: ((@`_.CopyGrants` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfViewCopyGrants _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CopyGrants` :");
                this.CopyGrantsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfWithTagOption by its NameExprList, using a sequence matcher over
        /// SqlNameExprValue items.
        /// </summary>
        public class SfWithTagOptionMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SqlNameExprValue> NameExprListPropMatcher;
            public SfWithTagOptionMatcher(ISeqMatcher<SqlNameExprValue> NameExprListPropMatcher)
            {
                this.NameExprListPropMatcher = NameExprListPropMatcher;
            }

            /// <summary>
            /// Any node that is not SfWithTagOption gets Fail; otherwise the outcome of the
            /// sequence match decides the result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (!(compound is SfWithTagOption))
                {
                    result = MatchResult.Fail;
                }
                else
                {
                    var obj = (SfWithTagOption)compound;
                    result = new MatchResult(true);
                    // Sequence matching starts at index 0 of NameExprList. How much of the list
                    // must be consumed is up to the sequence matcher.
                    var mResult = this.NameExprListPropMatcher.Match(0, obj.NameExprList);
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SfWithTagOption)
                {
                    var obj = (SfWithTagOption)compound;
                    // Each alignment the sequence matcher finds against the list, starting at
                    // index 0, becomes one yielded result that extends currBs.
                    foreach (var r1 in this.NameExprListPropMatcher.MultiMatch(0, obj.NameExprList, result, ctxt))
                    {
                        result = r1;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// For a sequence pattern S this produces "(SfWithTagOption _: ((@`_.NameExprList`
            /// :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfWithTagOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameExprList` :");
                this.NameExprListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfCreateTask with two optional properties, OrReplace and IfNotExists, and three
        /// required ones, Name, Options and Statement. All three methods check them in that order.
        /// </summary>
        public class SfCreateTaskMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The two optional parts use OptionMatcher. Name and Statement use plain matchers, and
            /// Options uses a sequence matcher over ISfCreateTaskOption items.
            /// </summary>
            private OptionMatcher OrReplacePropMatcher;
            private OptionMatcher IfNotExistsPropMatcher;
            private IMatcher NamePropMatcher;
            private ISeqMatcher<ISfCreateTaskOption> OptionsPropMatcher;
            private IMatcher StatementPropMatcher;
            public SfCreateTaskMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISfCreateTaskOption> OptionsPropMatcher, IMatcher StatementPropMatcher)
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
                this.StatementPropMatcher = StatementPropMatcher;
            }

            /// <summary>
            /// Fails on any other node type. Otherwise it checks each property in order and returns
            /// the first failing result as is, or the combination of all five on success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (!(compound is SfCreateTask))
                {
                    result = MatchResult.Fail;
                }
                else
                {
                    var obj = (SfCreateTask)compound;
                    result = new MatchResult(true);
                    IMatchResult mResult;
                    // This applies the same three-case presence rule as the view constraint flags,
                    // except that the present value is matched with MatchCompound.
                    if (obj.OrReplace.HasValue && this.OrReplacePropMatcher.Specified == true)
                    {
                        mResult = this.OrReplacePropMatcher.Matcher.MatchCompound(obj.OrReplace.Value);
                    }
                    else if (!obj.OrReplace.HasValue && this.OrReplacePropMatcher.Specified == false)
                    {
                        mResult = new MatchResult(true);
                    }
                    else
                    {
                        mResult = MatchResult.Fail;
                    }
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                    if (obj.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified == true)
                    {
                        mResult = this.IfNotExistsPropMatcher.Matcher.MatchCompound(obj.IfNotExists.Value);
                    }
                    else if (!obj.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified == false)
                    {
                        mResult = new MatchResult(true);
                    }
                    else
                    {
                        mResult = MatchResult.Fail;
                    }
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                    // From here on the properties are required, so each goes straight to its
                    // matcher without a presence check.
                    mResult = this.NamePropMatcher.MatchCompound(obj.Name);
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                    // Options are matched as a sequence starting at index 0 of the node's Options
                    // list.
                    mResult = this.OptionsPropMatcher.Match(0, obj.Options);
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                    mResult = this.StatementPropMatcher.MatchCompound(obj.Statement);
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                }
                return result;
            }
            /// <summary>
            /// Lazily yields every combination, nesting in the order OrReplace, IfNotExists, Name,
            /// Options, Statement, with each level starting from the previous level's result. The
            /// count is the product of the alternatives along each branch. For example, one
            /// OrReplace result, one IfNotExists result, two Name results, three Options alignments
            /// per name and one Statement result each give 1×1×2×3×1 = 6 yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SfCreateTask)
                {
                    var obj = (SfCreateTask)compound;
                    IEnumerable<IMatchResult> mResults;
                    if (obj.OrReplace.HasValue && this.OrReplacePropMatcher.Specified == true)
                    {
                        mResults = this.OrReplacePropMatcher.Matcher.MultiMatchCompound(obj.OrReplace.Value, result, ctxt);
                    }
                    else if (!obj.OrReplace.HasValue && this.OrReplacePropMatcher.Specified == false)
                    {
                        mResults = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // A presence mismatch on OrReplace ends the enumeration with no results.
                        yield break;
                    }
                    foreach (var r1 in mResults)
                    {
                        result = r1;
                        IEnumerable<IMatchResult> mResults2;
                        if (obj.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified == true)
                        {
                            mResults2 = this.IfNotExistsPropMatcher.Matcher.MultiMatchCompound(obj.IfNotExists.Value, result, ctxt);
                        }
                        else if (!obj.IfNotExists.HasValue && this.IfNotExistsPropMatcher.Specified == false)
                        {
                            mResults2 = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // This leaves the loop over OrReplace results, and nothing follows
                            // that loop, so the enumeration ends. The IfNotExists decision does
                            // not depend on r1, so no other r1 could have passed.
                            break;
                        }
                        foreach (var r2 in mResults2)
                        {
                            result = r2;
                            foreach (var r3 in this.NamePropMatcher.MultiMatchCompound(obj.Name, result, ctxt))
                            {
                                result = r3;
                                foreach (var r4 in this.OptionsPropMatcher.MultiMatch(0, obj.Options, result, ctxt))
                                {
                                    result = r4;
                                    // Statement is the innermost level, so each result yielded
                                    // here carries bindings from all five properties.
                                    foreach (var r5 in this.StatementPropMatcher.MultiMatchCompound(obj.Statement, result, ctxt))
                                    {
                                        result = r5;
                                        yield return result;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For patterns A through E this produces "(SfCreateTask _: ((@`_.OrReplace`
            /// :A)&amp;(@`_.IfNotExists` :B)&amp;(@`_.Name` :C)&amp;(@`_.Options`
            /// :D)&amp;(@`_.Statement` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCreateTask _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrReplace` :");
                this.OrReplacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Statement` :");
                this.StatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfCopyInto with a required TargetName, an optional ColNames, a required Source
        /// and a sequence of Options, checked in that order.
        /// </summary>
        public class SfCopyIntoMatcher : BaseTypeMatcher
        {
            private IMatcher TargetNamePropMatcher;
            /// <summary>
            /// ColNames is the only optional property here. Its Specified flag has to agree with
            /// whether the node carries a column list.
            /// </summary>
            private OptionMatcher ColNamesPropMatcher;
            private IMatcher SourcePropMatcher;
            private ISeqMatcher<ISfCopyIntoOption> OptionsPropMatcher;
            public SfCopyIntoMatcher(IMatcher TargetNamePropMatcher, OptionMatcher ColNamesPropMatcher, IMatcher SourcePropMatcher, ISeqMatcher<ISfCopyIntoOption> OptionsPropMatcher)
            {
                this.TargetNamePropMatcher = TargetNamePropMatcher;
                this.ColNamesPropMatcher = ColNamesPropMatcher;
                this.SourcePropMatcher = SourcePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Fails on any other node type. Otherwise it folds the four property results together
            /// and stops at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (!(compound is SfCopyInto))
                {
                    result = MatchResult.Fail;
                }
                else
                {
                    var obj = (SfCopyInto)compound;
                    result = new MatchResult(true);
                    // TargetName is checked first, so a failure there returns before the optional
                    // column list is looked at.
                    IMatchResult mResult = this.TargetNamePropMatcher.MatchCompound(obj.TargetName);
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                    // For example, a node with a column list fails here against a matcher whose
                    // Specified is false, even if its target and source would match. Both sides
                    // being absent passes with no bindings.
                    if (obj.ColNames.HasValue && this.ColNamesPropMatcher.Specified == true)
                    {
                        mResult = this.ColNamesPropMatcher.Matcher.MatchCompound(obj.ColNames.Value);
                    }
                    else if (!obj.ColNames.HasValue && this.ColNamesPropMatcher.Specified == false)
                    {
                        mResult = new MatchResult(true);
                    }
                    else
                    {
                        mResult = MatchResult.Fail;
                    }
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                    // Source and Options are always matched, Options as a sequence starting at
                    // index 0.
                    mResult = this.SourcePropMatcher.MatchCompound(obj.Source);
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                    mResult = this.OptionsPropMatcher.Match(0, obj.Options);
                    if (!mResult.Success)
                        return mResult;
                    result = result.Combine(mResult);
                }
                return result;
            }
            /// <summary>
            /// Nests TargetName, ColNames, Source and Options in that order, feeding each level's
            /// result into the next, and yields only branches that pass all four levels.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is SfCopyInto)
                {
                    var obj = (SfCopyInto)compound;
                    foreach (var r1 in this.TargetNamePropMatcher.MultiMatchCompound(obj.TargetName, result, ctxt))
                    {
                        result = r1;
                        IEnumerable<IMatchResult> mResults;
                        if (obj.ColNames.HasValue && this.ColNamesPropMatcher.Specified == true)
                        {
                            mResults = this.ColNamesPropMatcher.Matcher.MultiMatchCompound(obj.ColNames.Value, result, ctxt);
                        }
                        else if (!obj.ColNames.HasValue && this.ColNamesPropMatcher.Specified == false)
                        {
                            mResults = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // The ColNames decision does not depend on r1. Leaving the TargetName
                            // loop therefore ends the enumeration with no further results, since
                            // nothing follows that loop.
                            break;
                        }
                        foreach (var r2 in mResults)
                        {
                            result = r2;
                            foreach (var r3 in this.SourcePropMatcher.MultiMatchCompound(obj.Source, result, ctxt))
                            {
                                result = r3;
                                foreach (var r4 in this.OptionsPropMatcher.MultiMatch(0, obj.Options, result, ctxt))
                                {
                                    result = r4;
                                    // Each yielded result carries the bindings accumulated along
                                    // one branch of the four nested loops.
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For patterns A through D this produces "(SfCopyInto _: ((@`_.TargetName`
            /// :A)&amp;(@`_.ColNames` :B)&amp;(@`_.Source` :C)&amp;(@`_.Options` :D)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCopyInto _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TargetName` :");
                this.TargetNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColNames` :");
                this.ColNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Source` :");
                this.SourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SfCopyIntoColNamesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the column expressions of a COPY INTO column list. The
            /// constructor sets it once.
            /// </summary>
            private ISeqMatcher<SqlExpr> ColumnsPropMatcher;
            public SfCopyIntoColNamesMatcher(ISeqMatcher<SqlExpr> ColumnsPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }
        }
    }
}
