/*
 * Matchers test SQL ALTER option AST nodes against a pattern, one matcher per node type, each
 * holding sub-matchers for that node's properties. Match gives a single result: it checks the
 * properties in a fixed order, returns the first failing sub-result, and otherwise combines the
 * successes. MultiMatchCompound lazily enumerates every way the properties can match, with one
 * nested loop per property, and threads the current result through them so each later property
 * starts from the bindings the earlier ones produced. Optional properties go through an
 * OptionMatcher: if the node's value and the pattern's Specified flag are both present, the inner
 * matcher runs; if both are absent, the current result passes through; if only one is present, the
 * match fails. GenerateMatchinePattern writes a textual form of the pattern from the type name and
 * the delegated property sub-patterns.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdAlterOptionsDropCheckMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily enumerates every result under which a TdAlterOptionsDropCheck node fits the
            /// pattern, running the Name search inside each Constraint result; any other node type
            /// yields an empty sequence because the type test falls through without a yield.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // curr carries the bindings gathered so far; each loop reassigns it before handing
                // it to the next property's matcher.
                var curr = currBs;
                if (compound is TdAlterOptionsDropCheck)
                {
                    var castedCompound = ((TdAlterOptionsDropCheck)compound);
                    IEnumerable<IMatchResult> prop0;
                    // Constraint is optional on both the node and the pattern; when both have it,
                    // the inner matcher enumerates atom matches starting from curr.
                    if (castedCompound.Constraint.HasValue && ConstraintPropMatcher.Specified)
                    {
                        prop0 = ConstraintPropMatcher.Matcher.MultiMatchAtom(castedCompound.Constraint.Value, curr, ctxt);
                    }
                    else if (castedCompound.Constraint.HasValue != ConstraintPropMatcher.Specified)
                    {
                        // Presence differs between node and pattern (a value with no pattern, or a
                        // pattern with no value), so no result can exist and the iterator ends
                        // having yielded nothing.
                        yield break;
                    }
                    else
                    {
                        // Neither side has Constraint, so the check passes trivially and the
                        // unchanged curr is the single candidate handed to the Name step.
                        prop0 = MatchResult.SingleElementSequence(curr);
                    }
                    // One outer pass per Constraint result; with two Constraint results and one
                    // Name result for each, two results are yielded in total.
                    foreach (var m in prop0)
                    {
                        // Resetting curr from the outer result makes the Name search start from
                        // this Constraint result's bindings, not from whatever an earlier inner
                        // pass left behind.
                        curr = m;
                        IEnumerable<IMatchResult> prop1;
                        // Name is optional like Constraint but is a compound, so it goes through
                        // MultiMatchCompound rather than MultiMatchAtom.
                        if (castedCompound.Name.HasValue && NamePropMatcher.Specified)
                        {
                            prop1 = NamePropMatcher.Matcher.MultiMatchCompound(castedCompound.Name.Value, curr, ctxt);
                        }
                        else if (castedCompound.Name.HasValue == NamePropMatcher.Specified)
                        {
                            // Reached only when neither the node nor the pattern has a Name,
                            // because the both-present case was taken above; curr passes through
                            // unchanged.
                            prop1 = MatchResult.SingleElementSequence(curr);
                        }
                        else
                        {
                            // A Name presence mismatch does not depend on m, so this break leaves
                            // the outer loop on its first pass and the whole enumeration yields
                            // nothing.
                            break;
                        }
                        foreach (var m1 in prop1)
                        {
                            curr = m1;
                            // Every result that survives both property checks is yielded; the
                            // caller pulls them lazily, so later alternatives are computed only on
                            // demand.
                            yield return curr;
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns C and N, this appends "(TdAlterOptionsDropCheck _:
            /// ((@`_.Constraint` :C)&amp;(@`_.Name` :N)))"; the fixed append order keeps the
            /// parentheses balanced around each delegated sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterOptionsDropCheck _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdAlterOptionsDropConstraintName nodes, whose only checked property is a
        /// required Name handled by a plain IMatcher rather than an OptionMatcher.
        /// </summary>
        public class TdAlterOptionsDropConstraintNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for Name, set once in the constructor and used by both Match and
            /// MultiMatchCompound.
            /// </summary>
            private IMatcher NamePropMatcher;
            public TdAlterOptionsDropConstraintNameMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Single-shot check: fails for any other node type, and otherwise succeeds exactly
            /// when Name matches.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAlterOptionsDropConstraintName)
                {
                    var castedCompound = ((TdAlterOptionsDropConstraintName)compound);
                    // Starts from a success with nothing combined yet, so combining only
                    // successful sub-results keeps the overall result successful.
                    var result = new MatchResult(true);
                    var subResult = NamePropMatcher.MatchCompound(castedCompound.Name);
                    if (!subResult.Success)
                    {
                        // Returns the failing sub-result itself rather than a generic failure, so
                        // the caller sees what the sub-matcher reported.
                        return subResult;
                    }
                    // Folds the Name result into the running result; the reassignment is what
                    // keeps it.
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    // Not a TdAlterOptionsDropConstraintName, so the type test alone decides the
                    // failure.
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields one result for each way Name matches starting from currBs; other node types
            /// yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is TdAlterOptionsDropConstraintName)
                {
                    var castedCompound = ((TdAlterOptionsDropConstraintName)compound);
                    foreach (var m in NamePropMatcher.MultiMatchCompound(castedCompound.Name, curr, ctxt))
                    {
                        curr = m;
                        yield return curr;
                    }
                }
            }
            /// <summary>
            /// Appends "(TdAlterOptionsDropConstraintName _: ((@`_.Name` :N)))", where N is
            /// whatever the Name sub-matcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterOptionsDropConstraintName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdAlterOptionsDropForeign nodes on two optional properties, Constraint and Name,
        /// followed by the required ForeignNode.
        /// </summary>
        public class TdAlterOptionsDropForeignMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher pairs a Specified flag with an inner Matcher and is used for
            /// properties that may be absent on the node.
            /// </summary>
            private OptionMatcher ConstraintPropMatcher;
            private OptionMatcher NamePropMatcher;
            private IMatcher ForeignNodePropMatcher;
            public TdAlterOptionsDropForeignMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher NamePropMatcher, IMatcher ForeignNodePropMatcher)
            {
                this.ConstraintPropMatcher = ConstraintPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ForeignNodePropMatcher = ForeignNodePropMatcher;
            }
            /// <summary>
            /// Checks Constraint, then Name, then ForeignNode, and stops at the first failure, so
            /// later sub-matchers never run once an earlier one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAlterOptionsDropForeign)
                {
                    var castedCompound = ((TdAlterOptionsDropForeign)compound);
                    var result = new MatchResult(true);
                    IMatchResult subResult;
                    // Presence rule for Constraint: present on the node and specified in the
                    // pattern runs MatchAtom; absent on both succeeds; present on exactly one side
                    // fails.
                    if (castedCompound.Constraint.HasValue && ConstraintPropMatcher.Specified)
                    {
                        subResult = ConstraintPropMatcher.Matcher.MatchAtom(castedCompound.Constraint.Value);
                    }
                    else if (castedCompound.Constraint.HasValue == ConstraintPropMatcher.Specified)
                    {
                        // Both absent, so a fresh success lets the check continue to Name.
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        // For example, the node has a Constraint but the pattern leaves it
                        // unspecified; this mismatch fails the whole match.
                        subResult = MatchResult.Fail;
                    }
                    // Same early return as for every property, so the caller receives the failing
                    // sub-result unchanged.
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Name follows the same three-way presence rule as Constraint but is matched
                    // as a compound.
                    if (castedCompound.Name.HasValue && NamePropMatcher.Specified)
                    {
                        subResult = NamePropMatcher.Matcher.MatchCompound(castedCompound.Name.Value);
                    }
                    else if (castedCompound.Name.HasValue == NamePropMatcher.Specified)
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // ForeignNode is required, so it goes straight to its matcher with no presence
                    // test.
                    subResult = ForeignNodePropMatcher.MatchCompound(castedCompound.ForeignNode);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Three nested levels: Constraint results, Name results for each, then ForeignNode
            /// results for each. Each innermost result is yielded, so the count along a path is the
            /// product of the branch counts.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is TdAlterOptionsDropForeign)
                {
                    var castedCompound = ((TdAlterOptionsDropForeign)compound);
                    IEnumerable<IMatchResult> prop0;
                    if (castedCompound.Constraint.HasValue && ConstraintPropMatcher.Specified)
                    {
                        prop0 = ConstraintPropMatcher.Matcher.MultiMatchAtom(castedCompound.Constraint.Value, curr, ctxt);
                    }
                    else if (castedCompound.Constraint.HasValue != ConstraintPropMatcher.Specified)
                    {
                        // A Constraint presence mismatch ends the iterator before any nested loop
                        // starts.
                        yield break;
                    }
                    else
                    {
                        prop0 = MatchResult.SingleElementSequence(curr);
                    }
                    foreach (var m in prop0)
                    {
                        // Each Constraint result restarts the Name search from its own bindings.
                        curr = m;
                        IEnumerable<IMatchResult> prop1;
                        if (castedCompound.Name.HasValue && NamePropMatcher.Specified)
                        {
                            prop1 = NamePropMatcher.Matcher.MultiMatchCompound(castedCompound.Name.Value, curr, ctxt);
                        }
                        else if (castedCompound.Name.HasValue == NamePropMatcher.Specified)
                        {
                            prop1 = MatchResult.SingleElementSequence(curr);
                        }
                        else
                        {
                            // A Name presence mismatch is the same on every pass, so this break
                            // exits on the first pass and nothing is yielded.
                            break;
                        }
                        foreach (var m1 in prop1)
                        {
                            curr = m1;
                            // The ForeignNode search starts from the bindings of the current Name
                            // result; with one Constraint, one Name and three ForeignNode results,
                            // three are yielded.
                            foreach (var m2 in ForeignNodePropMatcher.MultiMatchCompound(castedCompound.ForeignNode, curr, ctxt))
                            {
                                curr = m2;
                                yield return curr;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns C, N and F, this appends "(TdAlterOptionsDropForeign _:
            /// ((@`_.Constraint` :C)&amp;(@`_.Name` :N)&amp;(@`_.ForeignNode` :F)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterOptionsDropForeign _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForeignNode` :");
                ForeignNodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdAlterOptionsDropIdentity nodes on a required Name followed by an optional
        /// Identity.
        /// </summary>
        public class TdAlterOptionsDropIdentityMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Identity is matched as an atom, through MatchAtom or MultiMatchAtom on the inner
            /// matcher.
            /// </summary>
            private OptionMatcher IdentityPropMatcher;
            public TdAlterOptionsDropIdentityMatcher(IMatcher NamePropMatcher, OptionMatcher IdentityPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.IdentityPropMatcher = IdentityPropMatcher;
            }
            /// <summary>
            /// Name is checked first, and a Name failure returns before Identity is examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAlterOptionsDropIdentity)
                {
                    var castedCompound = ((TdAlterOptionsDropIdentity)compound);
                    var result = new MatchResult(true);
                    var subResult = NamePropMatcher.MatchCompound(castedCompound.Name);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Same three-way presence rule: both present runs the atom matcher, both
                    // absent succeeds, and a mismatch fails.
                    if (castedCompound.Identity.HasValue && IdentityPropMatcher.Specified)
                    {
                        subResult = IdentityPropMatcher.Matcher.MatchAtom(castedCompound.Identity.Value);
                    }
                    else if (castedCompound.Identity.HasValue == IdentityPropMatcher.Specified)
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// The outer loop runs over the Name results, and the optional Identity is checked
            /// inside it for each of them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is TdAlterOptionsDropIdentity)
                {
                    var castedCompound = ((TdAlterOptionsDropIdentity)compound);
                    foreach (var m in NamePropMatcher.MultiMatchCompound(castedCompound.Name, curr, ctxt))
                    {
                        // Each Name result becomes the starting point for the Identity check.
                        curr = m;
                        IEnumerable<IMatchResult> prop0;
                        if (castedCompound.Identity.HasValue && IdentityPropMatcher.Specified)
                        {
                            prop0 = IdentityPropMatcher.Matcher.MultiMatchAtom(castedCompound.Identity.Value, curr, ctxt);
                        }
                        else if (castedCompound.Identity.HasValue == IdentityPropMatcher.Specified)
                        {
                            prop0 = MatchResult.SingleElementSequence(curr);
                        }
                        else
                        {
                            // An Identity presence mismatch stops the loop on the first Name
                            // result, so nothing is yielded even when Name matched.
                            break;
                        }
                        foreach (var m1 in prop0)
                        {
                            curr = m1;
                            yield return curr;
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns N and I, this appends "(TdAlterOptionsDropIdentity _: ((@`_.Name`
            /// :N)&amp;(@`_.Identity` :I)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterOptionsDropIdentity _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Identity` :");
                IdentityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdAlterOptionsDropInconsistent nodes by type alone; it has no property
        /// sub-matchers, so the constructor takes no arguments.
        /// </summary>
        public class TdAlterOptionsDropInconsistentMatcher : BaseTypeMatcher
        {
            public TdAlterOptionsDropInconsistentMatcher()
            {
            }
            /// <summary>
            /// Succeeds for any TdAlterOptionsDropInconsistent instance, whatever its contents.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAlterOptionsDropInconsistent)
                {
                    var castedCompound = ((TdAlterOptionsDropInconsistent)compound);
                    var result = new MatchResult(true);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is TdAlterOptionsDropInconsistent)
                {
                    var castedCompound = ((TdAlterOptionsDropInconsistent)compound);
                    // Yields exactly one result, the incoming currBs, so a type-only match adds no
                    // bindings.
                    yield return curr;
                }
                else
                {
                    // Any other node type gives an empty sequence.
                    yield break;
                }
            }
            /// <summary>
            /// Writes only "(TdAlterOptionsDropInconsistent _)", with no property clause because
            /// nothing else is constrained.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterOptionsDropInconsistent _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdAlterOptionsDropPeriodFor nodes on their required PeriodSpecification.
        /// </summary>
        public class TdAlterOptionsDropPeriodForMatcher : BaseTypeMatcher
        {
            private IMatcher PeriodSpecificationPropMatcher;
            public TdAlterOptionsDropPeriodForMatcher(IMatcher PeriodSpecificationPropMatcher)
            {
                this.PeriodSpecificationPropMatcher = PeriodSpecificationPropMatcher;
            }
            /// <summary>
            /// Fails on the wrong type; otherwise the result is whatever PeriodSpecification gives,
            /// combined onto an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAlterOptionsDropPeriodFor)
                {
                    var castedCompound = ((TdAlterOptionsDropPeriodFor)compound);
                    var result = new MatchResult(true);
                    var subResult = PeriodSpecificationPropMatcher.MatchCompound(castedCompound.PeriodSpecification);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields one result for each way PeriodSpecification matches from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is TdAlterOptionsDropPeriodFor)
                {
                    var castedCompound = ((TdAlterOptionsDropPeriodFor)compound);
                    foreach (var m in PeriodSpecificationPropMatcher.MultiMatchCompound(castedCompound.PeriodSpecification, curr, ctxt))
                    {
                        curr = m;
                        yield return curr;
                    }
                }
            }
            /// <summary>
            /// Appends "(TdAlterOptionsDropPeriodFor _: ((@`_.PeriodSpecification` :P)))" around
            /// the sub-pattern P.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterOptionsDropPeriodFor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PeriodSpecification` :");
                PeriodSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdAlterOptionsDropSequenceNameConstraint nodes, whose SequenceName is checked by
        /// a sequence matcher over SqlName items rather than a single-node matcher.
        /// </summary>
        public class TdAlterOptionsDropSequenceNameConstraintMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An ISeqMatcher&lt;SqlName&gt; that works on the whole SequenceName collection at
            /// once.
            /// </summary>
            private ISeqMatcher<SqlName> SequenceNamePropMatcher;
            public TdAlterOptionsDropSequenceNameConstraintMatcher(ISeqMatcher<SqlName> SequenceNamePropMatcher)
            {
                this.SequenceNamePropMatcher = SequenceNamePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAlterOptionsDropSequenceNameConstraint)
                {
                    var castedCompound = ((TdAlterOptionsDropSequenceNameConstraint)compound);
                    var result = new MatchResult(true);
                    // Called with 0 and the full SequenceName; its result is treated like any
                    // other sub-result, returned if it fails and combined if it succeeds.
                    var subResult = SequenceNamePropMatcher.Match(0, castedCompound.SequenceName);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is TdAlterOptionsDropSequenceNameConstraint)
                {
                    var castedCompound = ((TdAlterOptionsDropSequenceNameConstraint)compound);
                    // MultiMatch also receives 0 and the full collection, and each way it matches
                    // is yielded in turn.
                    foreach (var m in SequenceNamePropMatcher.MultiMatch(0, castedCompound.SequenceName, curr, ctxt))
                    {
                        curr = m;
                        yield return curr;
                    }
                }
            }
            /// <summary>
            /// Appends "(TdAlterOptionsDropSequenceNameConstraint _: ((@`_.SequenceName` :S)))"
            /// around the sequence sub-pattern S.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterOptionsDropSequenceNameConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SequenceName` :");
                SequenceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TdAlterOptionsModify nodes on an optional Constraint and Name followed by a
        /// required CheckNode, with the same structure as the DropForeign matcher but CheckNode in
        /// place of ForeignNode.
        /// </summary>
        public class TdAlterOptionsModifyMatcher : BaseTypeMatcher
        {
            private OptionMatcher ConstraintPropMatcher;
            private OptionMatcher NamePropMatcher;
            private IMatcher CheckNodePropMatcher;
            public TdAlterOptionsModifyMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher NamePropMatcher, IMatcher CheckNodePropMatcher)
            {
                this.ConstraintPropMatcher = ConstraintPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.CheckNodePropMatcher = CheckNodePropMatcher;
            }
            /// <summary>
            /// Checks Constraint, then Name, then CheckNode, returning the first failing sub-result
            /// and otherwise the combination of all three.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAlterOptionsModify)
                {
                    var castedCompound = ((TdAlterOptionsModify)compound);
                    var result = new MatchResult(true);
                    IMatchResult subResult;
                    // Both present runs MatchAtom, both absent succeeds, and a presence mismatch
                    // fails.
                    if (castedCompound.Constraint.HasValue && ConstraintPropMatcher.Specified)
                    {
                        subResult = ConstraintPropMatcher.Matcher.MatchAtom(castedCompound.Constraint.Value);
                    }
                    else if (castedCompound.Constraint.HasValue == ConstraintPropMatcher.Specified)
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // Name uses the same presence rule but is matched as a compound.
                    if (castedCompound.Name.HasValue && NamePropMatcher.Specified)
                    {
                        subResult = NamePropMatcher.Matcher.MatchCompound(castedCompound.Name.Value);
                    }
                    else if (castedCompound.Name.HasValue == NamePropMatcher.Specified)
                    {
                        subResult = new MatchResult(true);
                    }
                    else
                    {
                        subResult = MatchResult.Fail;
                    }
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // CheckNode is required, so it is matched with no presence test.
                    subResult = CheckNodePropMatcher.MatchCompound(castedCompound.CheckNode);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Nested enumeration over Constraint, Name and CheckNode results, each level starting
            /// from the bindings of the one above.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is TdAlterOptionsModify)
                {
                    var castedCompound = ((TdAlterOptionsModify)compound);
                    IEnumerable<IMatchResult> prop0;
                    if (castedCompound.Constraint.HasValue && ConstraintPropMatcher.Specified)
                    {
                        prop0 = ConstraintPropMatcher.Matcher.MultiMatchAtom(castedCompound.Constraint.Value, curr, ctxt);
                    }
                    else if (castedCompound.Constraint.HasValue != ConstraintPropMatcher.Specified)
                    {
                        // A Constraint presence mismatch ends the iterator with no results.
                        yield break;
                    }
                    else
                    {
                        prop0 = MatchResult.SingleElementSequence(curr);
                    }
                    foreach (var m in prop0)
                    {
                        curr = m;
                        IEnumerable<IMatchResult> prop1;
                        if (castedCompound.Name.HasValue && NamePropMatcher.Specified)
                        {
                            prop1 = NamePropMatcher.Matcher.MultiMatchCompound(castedCompound.Name.Value, curr, ctxt);
                        }
                        else if (castedCompound.Name.HasValue == NamePropMatcher.Specified)
                        {
                            prop1 = MatchResult.SingleElementSequence(curr);
                        }
                        else
                        {
                            // A Name presence mismatch breaks out on the first pass, so the
                            // enumeration yields nothing.
                            break;
                        }
                        foreach (var m1 in prop1)
                        {
                            curr = m1;
                            // For each Name result, every CheckNode match is yielded; with two
                            // CheckNode matches per path, each Name result contributes two.
                            foreach (var m2 in CheckNodePropMatcher.MultiMatchCompound(castedCompound.CheckNode, curr, ctxt))
                            {
                                curr = m2;
                                yield return curr;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns C, N and K, this appends "(TdAlterOptionsModify _:
            /// ((@`_.Constraint` :C)&amp;(@`_.Name` :N)&amp;(@`_.CheckNode` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterOptionsModify _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CheckNode` :");
                CheckNodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TdAlterOptionsRenameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Three required sub-matchers for the rename node, applied in the order OldName,
            /// RenameAsTo, NewName.
            /// </summary>
            private IMatcher OldNamePropMatcher;
            private IMatcher RenameAsToPropMatcher;
            private IMatcher NewNamePropMatcher;
            public TdAlterOptionsRenameMatcher(IMatcher OldNamePropMatcher, IMatcher RenameAsToPropMatcher, IMatcher NewNamePropMatcher)
            {
                this.OldNamePropMatcher = OldNamePropMatcher;
                this.RenameAsToPropMatcher = RenameAsToPropMatcher;
                this.NewNamePropMatcher = NewNamePropMatcher;
            }
            /// <summary>
            /// Returns the first failing sub-result in that order; otherwise it combines all three
            /// successes onto an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdAlterOptionsRename)
                {
                    var castedCompound = ((TdAlterOptionsRename)compound);
                    var result = new MatchResult(true);
                    // An OldName failure returns before RenameAsTo or NewName is tried.
                    var subResult = OldNamePropMatcher.MatchCompound(castedCompound.OldName);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // RenameAsTo is matched only after OldName succeeded.
                    subResult = RenameAsToPropMatcher.MatchCompound(castedCompound.RenameAsTo);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    // NewName is checked last, and the combined result is returned only if it
                    // succeeds too.
                    subResult = NewNamePropMatcher.MatchCompound(castedCompound.NewName);
                    if (!subResult.Success)
                    {
                        return subResult;
                    }
                    result = result.Combine(subResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Three nested loops with no optional properties; for example, two OldName results,
            /// one RenameAsTo result for each, and two NewName results for each give four yielded
            /// results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is TdAlterOptionsRename)
                {
                    var castedCompound = ((TdAlterOptionsRename)compound);
                    // Each OldName result seeds the RenameAsTo search, and each RenameAsTo result
                    // seeds the NewName search, because curr is reassigned at every level.
                    foreach (var m in OldNamePropMatcher.MultiMatchCompound(castedCompound.OldName, curr, ctxt))
                    {
                        curr = m;
                        foreach (var m1 in RenameAsToPropMatcher.MultiMatchCompound(castedCompound.RenameAsTo, curr, ctxt))
                        {
                            curr = m1;
                            foreach (var m2 in NewNamePropMatcher.MultiMatchCompound(castedCompound.NewName, curr, ctxt))
                            {
                                curr = m2;
                                yield return curr;
                            }
                        }
                    }
                }
            }
        }
    }
}
