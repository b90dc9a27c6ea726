/*
 * Matches parsed ALTER TABLE sub-clause nodes (enable/disable rule or trigger, force row level,
 * inherit, not of, of type, owner to, replica identity) against patterns built from nested
 * sub-matchers, and writes those patterns back out as text. Each matcher first checks the node's
 * runtime type, then checks the node's properties in a fixed order, each with the sub-matcher
 * passed to its constructor. Match gives one result: the first failing sub-result, or all
 * successes combined. MultiMatchCompound lazily yields every way the whole node can match, passing
 * each partial result into the next property's matcher. GenerateMatchinePattern writes the same
 * property order as a textual pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
namespace Miberia.Pg.Sql.Ast.AMG;
public abstract partial class MatcherProcessor : BaseMatcherProcessor {

    public partial class PgAlterTableEnableDisableRuleMatcher : BaseTypeMatcher {

        /// <summary>
        /// The three sub-matchers are stored unchanged and used in the same order by Match,
        /// MultiMatchCompound and GenerateMatchinePattern: EnableDisable, then ReplicaAlways, then
        /// RuleName.
        /// </summary>
        public PgAlterTableEnableDisableRuleMatcher(IMatcher EnableDisablePropMatcher, OptionMatcher ReplicaAlwaysPropMatcher, IMatcher RuleNamePropMatcher) {
            this.EnableDisablePropMatcher = EnableDisablePropMatcher;
            this.ReplicaAlwaysPropMatcher = ReplicaAlwaysPropMatcher;
            this.RuleNamePropMatcher = RuleNamePropMatcher;
        }
        /// <summary>
        /// A node of any other type fails at once. For a rule node, each property must match in
        /// order, and the first failed sub-result is returned as is, so the caller sees that result
        /// rather than a generic failure.
        /// </summary>
        public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
            IMatchResult result;
            if (compound is PgAlterTableEnableDisableRule) {
                IMatchResult currMatch;
                PgAlterTableEnableDisableRule c = (PgAlterTableEnableDisableRule)compound;
                // Starts as a bare success so that each property's result can be folded in with
                // Combine; a node whose properties all match returns the fold of all three.
                result = new MatchResult(true);
                // EnableDisable is an atom on the node, so it goes through MatchAtom; RuleName
                // below is a compound and goes through MatchCompound.
                currMatch = this.EnableDisablePropMatcher.MatchAtom(c.EnableDisable);
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
                // An optional property matches only when the node and the pattern agree on whether
                // it is there. Present with a pattern, the inner matcher decides; absent with no
                // pattern, it is a plain success; present on one side only, it fails. For example,
                // a node with no ReplicaAlways against a pattern that specifies one fails here.
                if (c.ReplicaAlways.HasValue && this.ReplicaAlwaysPropMatcher.Specified) {
                    currMatch = this.ReplicaAlwaysPropMatcher.Matcher.MatchAtom(c.ReplicaAlways.Value);
                }
                else if ((!c.ReplicaAlways.HasValue) && (!this.ReplicaAlwaysPropMatcher.Specified)) {
                    // Both absent counts as a match that adds nothing, so the Combine below
                    // changes nothing but the success flag.
                    currMatch = new MatchResult(true);
                }
                else {
                    currMatch = MatchResult.Fail;
                }
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
                // Reached only after both earlier properties succeeded, so a RuleName mismatch is
                // reported only for nodes that already agree on EnableDisable and ReplicaAlways.
                currMatch = this.RuleNamePropMatcher.MatchCompound(c.RuleName);
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
            }
            else {
                // Wrong node type: no property matcher is called.
                result = MatchResult.Fail;
            }
            return result;
        }
        /// <summary>
        /// Backtracking form. Each property's matcher may yield several results. The loops nest in
        /// property order, and each inner matcher starts from the result yielded by the one outside
        /// it, so every full path through EnableDisable, ReplicaAlways and RuleName yields one
        /// combined result. A wrong node type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult currResult = currBs;
            if (compound is PgAlterTableEnableDisableRule) {
                PgAlterTableEnableDisableRule c = (PgAlterTableEnableDisableRule)compound;
                foreach (IMatchResult EnableDisableMatch in this.EnableDisablePropMatcher.MultiMatchAtom(c.EnableDisable, currResult, ctxt)) {
                    // currResult is reset from the outer loop on every iteration, so each new
                    // EnableDisable alternative starts from its own state, not from the last one
                    // tried.
                    currResult = EnableDisableMatch;
                    IEnumerable<IMatchResult> ReplicaAlwaysMatches;
                    // Same presence rule as in Match. The both-absent case passes the current
                    // result through as a one-element sequence, so the nested loops below run
                    // unchanged.
                    if (c.ReplicaAlways.HasValue && this.ReplicaAlwaysPropMatcher.Specified) {
                        ReplicaAlwaysMatches = this.ReplicaAlwaysPropMatcher.Matcher.MultiMatchAtom(c.ReplicaAlways.Value, currResult, ctxt);
                    }
                    else if ((!c.ReplicaAlways.HasValue) && (!this.ReplicaAlwaysPropMatcher.Specified)) {
                        ReplicaAlwaysMatches = MatchResult.SingleElementSequence(currResult);
                    }
                    else {
                        // A presence mismatch does not depend on which EnableDisable alternative
                        // is current, so leaving the loop ends the enumeration with no results.
                        break;
                    }
                    foreach (IMatchResult ReplicaAlwaysMatch in ReplicaAlwaysMatches) {
                        currResult = ReplicaAlwaysMatch;
                        // Only the innermost level yields, so a result leaves this method only
                        // after every property has matched on that path.
                        foreach (IMatchResult RuleNameMatch in this.RuleNamePropMatcher.MultiMatchCompound(c.RuleName, currResult, ctxt)) {
                            currResult = RuleNameMatch;
                            yield return currResult;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the pattern as "(PgAlterTableEnableDisableRule _: ((@`_.EnableDisable`
        /// :A)&amp;(@`_.ReplicaAlways` :B)&amp;(@`_.RuleName` :C)))", where A, B and C are the text
        /// each sub-matcher appends. The property order matches the order used when matching.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
            _ = builder.Append("(");
            _ = builder.Append("PgAlterTableEnableDisableRule _");
            _ = builder.Append(": (");
            _ = builder.Append("(");
            _ = builder.Append("@`_.EnableDisable` :");
            this.EnableDisablePropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append("&");
            _ = builder.Append("(");
            _ = builder.Append("@`_.ReplicaAlways` :");
            this.ReplicaAlwaysPropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append("&");
            _ = builder.Append("(");
            _ = builder.Append("@`_.RuleName` :");
            this.RuleNamePropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append(")");
            _ = builder.Append(")");
        }
    }

    /// <summary>
    /// Matches trigger enable/disable nodes. It has the same shape as the rule matcher, but its
    /// last property, Value, is optional and is matched as a compound.
    /// </summary>
    public class PgAlterTableEnableDisableTriggerMatcher : BaseTypeMatcher {

        /// <summary>
        /// Required: it is always called on the node's EnableDisable atom.
        /// </summary>
        private IMatcher EnableDisablePropMatcher;
        /// <summary>
        /// Optional: used only through its Specified flag and inner Matcher, following the presence
        /// rule described in Match.
        /// </summary>
        private OptionMatcher ReplicaAlwaysPropMatcher;
        /// <summary>
        /// Optional as well; when specified, its inner matcher is applied to the node's Value
        /// compound.
        /// </summary>
        private OptionMatcher ValuePropMatcher;
        public PgAlterTableEnableDisableTriggerMatcher(IMatcher EnableDisablePropMatcher, OptionMatcher ReplicaAlwaysPropMatcher, OptionMatcher ValuePropMatcher) {
            this.EnableDisablePropMatcher = EnableDisablePropMatcher;
            this.ReplicaAlwaysPropMatcher = ReplicaAlwaysPropMatcher;
            this.ValuePropMatcher = ValuePropMatcher;
        }
        /// <summary>
        /// Checks three properties in order: EnableDisable, ReplicaAlways, then Value. Any failure
        /// returns that failure's result at once; otherwise all three are combined onto an initial
        /// success.
        /// </summary>
        public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
            IMatchResult result;
            if (compound is PgAlterTableEnableDisableTrigger) {
                IMatchResult currMatch;
                PgAlterTableEnableDisableTrigger c = (PgAlterTableEnableDisableTrigger)compound;
                result = new MatchResult(true);
                currMatch = this.EnableDisablePropMatcher.MatchAtom(c.EnableDisable);
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
                if (c.ReplicaAlways.HasValue && this.ReplicaAlwaysPropMatcher.Specified) {
                    currMatch = this.ReplicaAlwaysPropMatcher.Matcher.MatchAtom(c.ReplicaAlways.Value);
                }
                else if ((!c.ReplicaAlways.HasValue) && (!this.ReplicaAlwaysPropMatcher.Specified)) {
                    currMatch = new MatchResult(true);
                }
                else {
                    currMatch = MatchResult.Fail;
                }
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
                // Value follows the same presence rule as ReplicaAlways: both present goes to the
                // inner MatchCompound, both absent is a success, and anything else fails.
                if (c.Value.HasValue && this.ValuePropMatcher.Specified) {
                    currMatch = this.ValuePropMatcher.Matcher.MatchCompound(c.Value.Value);
                }
                else if ((!c.Value.HasValue) && (!this.ValuePropMatcher.Specified)) {
                    currMatch = new MatchResult(true);
                }
                else {
                    currMatch = MatchResult.Fail;
                }
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
            }
            else {
                result = MatchResult.Fail;
            }
            return result;
        }
        /// <summary>
        /// Three nested levels, one per property. Each level is fed the result yielded by the level
        /// above it, and only full paths are yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult currResult = currBs;
            if (compound is PgAlterTableEnableDisableTrigger) {
                PgAlterTableEnableDisableTrigger c = (PgAlterTableEnableDisableTrigger)compound;
                foreach (IMatchResult EnableDisableMatch in this.EnableDisablePropMatcher.MultiMatchAtom(c.EnableDisable, currResult, ctxt)) {
                    currResult = EnableDisableMatch;
                    IEnumerable<IMatchResult> ReplicaAlwaysMatches;
                    if (c.ReplicaAlways.HasValue && this.ReplicaAlwaysPropMatcher.Specified) {
                        ReplicaAlwaysMatches = this.ReplicaAlwaysPropMatcher.Matcher.MultiMatchAtom(c.ReplicaAlways.Value, currResult, ctxt);
                    }
                    else if ((!c.ReplicaAlways.HasValue) && (!this.ReplicaAlwaysPropMatcher.Specified)) {
                        ReplicaAlwaysMatches = MatchResult.SingleElementSequence(currResult);
                    }
                    else {
                        // A ReplicaAlways presence mismatch ends the whole enumeration with
                        // nothing yielded.
                        break;
                    }
                    foreach (IMatchResult ReplicaAlwaysMatch in ReplicaAlwaysMatches) {
                        currResult = ReplicaAlwaysMatch;
                        IEnumerable<IMatchResult> ValueMatches;
                        // This presence check is made again for each ReplicaAlways alternative,
                        // but its outcome depends only on the node and the pattern, so it is the
                        // same every time.
                        if (c.Value.HasValue && this.ValuePropMatcher.Specified) {
                            ValueMatches = this.ValuePropMatcher.Matcher.MultiMatchCompound(c.Value.Value, currResult, ctxt);
                        }
                        else if ((!c.Value.HasValue) && (!this.ValuePropMatcher.Specified)) {
                            ValueMatches = MatchResult.SingleElementSequence(currResult);
                        }
                        else {
                            // A Value presence mismatch stops the iterator outright, even if
                            // earlier alternatives are still pending; nothing is ever yielded in
                            // that case because the check fails on every path.
                            yield break;
                        }
                        foreach (IMatchResult ValueMatch in ValueMatches) {
                            currResult = ValueMatch;
                            yield return currResult;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern layout as the rule matcher, with the third part written as "@`_.Value` :"
        /// followed by the optional matcher's text.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
            _ = builder.Append("(");
            _ = builder.Append("PgAlterTableEnableDisableTrigger _");
            _ = builder.Append(": (");
            _ = builder.Append("(");
            _ = builder.Append("@`_.EnableDisable` :");
            this.EnableDisablePropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append("&");
            _ = builder.Append("(");
            _ = builder.Append("@`_.ReplicaAlways` :");
            this.ReplicaAlwaysPropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append("&");
            _ = builder.Append("(");
            _ = builder.Append("@`_.Value` :");
            this.ValuePropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append(")");
            _ = builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node whose single Value property can hold one of two kinds, using a ChoiceMatcher
    /// that is fixed to one kind.
    /// </summary>
    public class PgAlterTableEnableDisableTriggerValueMatcher : BaseTypeMatcher {

        /// <summary>
        /// Its Kind says which branch the pattern accepts; its Matcher is applied to that branch's
        /// payload.
        /// </summary>
        private ChoiceMatcher ValuePropMatcher;
        public PgAlterTableEnableDisableTriggerValueMatcher(ChoiceMatcher ValuePropMatcher) {
            this.ValuePropMatcher = ValuePropMatcher;
        }
        /// <summary>
        /// The node's kind must equal the pattern's kind before any payload is looked at. For
        /// example, a node of kind 2 against a ChoiceMatcher of kind 1 fails without calling the
        /// inner matcher.
        /// </summary>
        public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
            IMatchResult result;
            if (compound is PgAlterTableEnableDisableTriggerValue) {
                IMatchResult currMatch;
                PgAlterTableEnableDisableTriggerValue c = (PgAlterTableEnableDisableTriggerValue)compound;
                result = new MatchResult(true);
                if (c.Value.Kind == ValuePropMatcher.Kind) {
                    // Kind 1 carries a compound in Value1 and goes through MatchCompound; kind 2
                    // carries an atom in Value2 and goes through MatchAtom.
                    if (c.Value.Kind == 1) {
                        currMatch = ValuePropMatcher.Matcher.MatchCompound(c.Value.Value1);
                    }
                    else if (c.Value.Kind == 2) {
                        currMatch = ValuePropMatcher.Matcher.MatchAtom(c.Value.Value2);
                    }
                    else {
                        // A kind other than 1 or 2 fails here even if both sides agree on it.
                        currMatch = MatchResult.Fail;
                    }
                }
                else {
                    currMatch = MatchResult.Fail;
                }
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
            }
            else {
                result = MatchResult.Fail;
            }
            return result;
        }
        /// <summary>
        /// Yields the inner matcher's results for the chosen branch, each starting from currBs. A
        /// kind mismatch or a wrong node type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult currResult = currBs;
            if (compound is PgAlterTableEnableDisableTriggerValue) {
                PgAlterTableEnableDisableTriggerValue c = (PgAlterTableEnableDisableTriggerValue)compound;
                if (c.Value.Kind == ValuePropMatcher.Kind) {
                    IEnumerable<IMatchResult> ValueMatches;
                    if (c.Value.Kind == 1) {
                        ValueMatches = ValuePropMatcher.Matcher.MultiMatchCompound(c.Value.Value1, currResult, ctxt);
                    }
                    else if (c.Value.Kind == 2) {
                        ValueMatches = ValuePropMatcher.Matcher.MultiMatchAtom(c.Value.Value2, currResult, ctxt);
                    }
                    else {
                        // Both sides agree on a kind that is neither 1 nor 2, so no branch applies
                        // and nothing is yielded.
                        yield break;
                    }
                    foreach (IMatchResult ValueMatch in ValueMatches) {
                        currResult = ValueMatch;
                        yield return currResult;
                    }
                }
            }
        }
        /// <summary>
        /// Produces "(PgAlterTableEnableDisableTriggerValue _: ((@`_.Value` :X)))", where X is
        /// whatever the ChoiceMatcher writes for its chosen branch.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
            _ = builder.Append("(");
            _ = builder.Append("PgAlterTableEnableDisableTriggerValue _");
            _ = builder.Append(": (");
            _ = builder.Append("(");
            _ = builder.Append("@`_.Value` :");
            this.ValuePropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append(")");
            _ = builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a force row level node: an optional No atom followed by a required RowLevel
    /// compound.
    /// </summary>
    public class PgAlterTableForceRowLevelMatcher : BaseTypeMatcher {

        private OptionMatcher NoPropMatcher;
        private IMatcher RowLevelPropMatcher;
        public PgAlterTableForceRowLevelMatcher(OptionMatcher NoPropMatcher, IMatcher RowLevelPropMatcher) {
            this.NoPropMatcher = NoPropMatcher;
            this.RowLevelPropMatcher = RowLevelPropMatcher;
        }
        /// <summary>
        /// No is checked first with the presence rule: both present goes to the inner matcher, both
        /// absent is a success, and a mismatch fails. RowLevel is checked only if No succeeds.
        /// </summary>
        public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
            IMatchResult result;
            if (compound is PgAlterTableForceRowLevel) {
                IMatchResult currMatch;
                PgAlterTableForceRowLevel c = (PgAlterTableForceRowLevel)compound;
                result = new MatchResult(true);
                // For example, a pattern with No specified fails against a node whose No is empty,
                // before RowLevel is examined.
                if (c.No.HasValue && this.NoPropMatcher.Specified) {
                    currMatch = this.NoPropMatcher.Matcher.MatchAtom(c.No.Value);
                }
                else if ((!c.No.HasValue) && (!this.NoPropMatcher.Specified)) {
                    currMatch = new MatchResult(true);
                }
                else {
                    currMatch = MatchResult.Fail;
                }
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
                currMatch = this.RowLevelPropMatcher.MatchCompound(c.RowLevel);
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
            }
            else {
                result = MatchResult.Fail;
            }
            return result;
        }
        /// <summary>
        /// A No presence mismatch ends with nothing yielded. Otherwise each No result seeds a full
        /// enumeration of RowLevel matches.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult currResult = currBs;
            if (compound is PgAlterTableForceRowLevel) {
                PgAlterTableForceRowLevel c = (PgAlterTableForceRowLevel)compound;
                IEnumerable<IMatchResult> NoMatches;
                if (c.No.HasValue && this.NoPropMatcher.Specified) {
                    NoMatches = this.NoPropMatcher.Matcher.MultiMatchAtom(c.No.Value, currResult, ctxt);
                }
                else if ((!c.No.HasValue) && (!this.NoPropMatcher.Specified)) {
                    // Both absent: the incoming result passes through as the only No result, so
                    // the RowLevel loop runs exactly once from currBs.
                    NoMatches = MatchResult.SingleElementSequence(currResult);
                }
                else {
                    yield break;
                }
                foreach (IMatchResult NoMatch in NoMatches) {
                    currResult = NoMatch;
                    foreach (IMatchResult RowLevelMatch in this.RowLevelPropMatcher.MultiMatchCompound(c.RowLevel, currResult, ctxt)) {
                        currResult = RowLevelMatch;
                        yield return currResult;
                    }
                }
            }
        }
        /// <summary>
        /// Writes "(PgAlterTableForceRowLevel _: ((@`_.No` :A)&amp;(@`_.RowLevel` :B)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
            _ = builder.Append("(");
            _ = builder.Append("PgAlterTableForceRowLevel _");
            _ = builder.Append(": (");
            _ = builder.Append("(");
            _ = builder.Append("@`_.No` :");
            this.NoPropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append("&");
            _ = builder.Append("(");
            _ = builder.Append("@`_.RowLevel` :");
            this.RowLevelPropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append(")");
            _ = builder.Append(")");
        }
    }
    /// <summary>
    /// Same shape as the row level matcher: an optional No atom, then a required ParentTable
    /// compound.
    /// </summary>
    public class PgAlterTableInheritTableMatcher : BaseTypeMatcher {

        private OptionMatcher NoPropMatcher;
        private IMatcher ParentTablePropMatcher;
        public PgAlterTableInheritTableMatcher(OptionMatcher NoPropMatcher, IMatcher ParentTablePropMatcher) {
            this.NoPropMatcher = NoPropMatcher;
            this.ParentTablePropMatcher = ParentTablePropMatcher;
        }
        /// <summary>
        /// The presence rule for No is applied first; ParentTable is matched only after No
        /// succeeds, and the first failing result is returned as it is.
        /// </summary>
        public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
            IMatchResult result;
            if (compound is PgAlterTableInheritTable) {
                IMatchResult currMatch;
                PgAlterTableInheritTable c = (PgAlterTableInheritTable)compound;
                result = new MatchResult(true);
                if (c.No.HasValue && this.NoPropMatcher.Specified) {
                    currMatch = this.NoPropMatcher.Matcher.MatchAtom(c.No.Value);
                }
                else if ((!c.No.HasValue) && (!this.NoPropMatcher.Specified)) {
                    currMatch = new MatchResult(true);
                }
                else {
                    currMatch = MatchResult.Fail;
                }
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
                currMatch = this.ParentTablePropMatcher.MatchCompound(c.ParentTable);
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
            }
            else {
                result = MatchResult.Fail;
            }
            return result;
        }
        /// <summary>
        /// Nested enumeration, No then ParentTable. Each ParentTable alternative yielded counts as
        /// one complete match of the node.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult currResult = currBs;
            if (compound is PgAlterTableInheritTable) {
                PgAlterTableInheritTable c = (PgAlterTableInheritTable)compound;
                IEnumerable<IMatchResult> NoMatches;
                if (c.No.HasValue && this.NoPropMatcher.Specified) {
                    NoMatches = this.NoPropMatcher.Matcher.MultiMatchAtom(c.No.Value, currResult, ctxt);
                }
                else if ((!c.No.HasValue) && (!this.NoPropMatcher.Specified)) {
                    NoMatches = MatchResult.SingleElementSequence(currResult);
                }
                else {
                    yield break;
                }
                foreach (IMatchResult NoMatch in NoMatches) {
                    currResult = NoMatch;
                    foreach (IMatchResult ParentTableMatch in this.ParentTablePropMatcher.MultiMatchCompound(c.ParentTable, currResult, ctxt)) {
                        currResult = ParentTableMatch;
                        yield return currResult;
                    }
                }
            }
        }
        /// <summary>
        /// Writes "(PgAlterTableInheritTable _: ((@`_.No` :A)&amp;(@`_.ParentTable` :B)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
            _ = builder.Append("(");
            _ = builder.Append("PgAlterTableInheritTable _");
            _ = builder.Append(": (");
            _ = builder.Append("(");
            _ = builder.Append("@`_.No` :");
            this.NoPropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append("&");
            _ = builder.Append("(");
            _ = builder.Append("@`_.ParentTable` :");
            this.ParentTablePropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append(")");
            _ = builder.Append(")");
        }
    }

    /// <summary>
    /// Matches by node type alone, because this matcher takes no property sub-matchers.
    /// </summary>
    public class PgAlterTableNotOfMatcher : BaseTypeMatcher {

        public PgAlterTableNotOfMatcher() {
        }
        /// <summary>
        /// Any PgAlterTableNotOf node matches with a bare success; every other node fails.
        /// </summary>
        public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
            IMatchResult result;
            if (compound is PgAlterTableNotOf) {
                PgAlterTableNotOf c = (PgAlterTableNotOf)compound;
                result = new MatchResult(true);
            }
            else {
                result = MatchResult.Fail;
            }
            return result;
        }
        /// <summary>
        /// Yields currBs unchanged exactly once for a matching type, so the surrounding enumeration
        /// keeps its state; any other type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult currResult = currBs;
            if (compound is PgAlterTableNotOf) {
                PgAlterTableNotOf c = (PgAlterTableNotOf)compound;
                yield return currResult;
            }
            else {
                yield break;
            }
        }
        /// <summary>
        /// With no properties, the pattern is only "(PgAlterTableNotOf _)", without the ": (...)"
        /// part.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
            _ = builder.Append("(");
            _ = builder.Append("PgAlterTableNotOf _");
            _ = builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node with one required compound property, TypeName.
    /// </summary>
    public class PgAlterTableOfTypeNameMatcher : BaseTypeMatcher {

        private IMatcher TypeNamePropMatcher;
        public PgAlterTableOfTypeNameMatcher(IMatcher TypeNamePropMatcher) {
            this.TypeNamePropMatcher = TypeNamePropMatcher;
        }
        /// <summary>
        /// On success the result is the bare initial success combined with the TypeName result; on
        /// failure the TypeName failure itself is returned.
        /// </summary>
        public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
            IMatchResult result;
            if (compound is PgAlterTableOfTypeName) {
                IMatchResult currMatch;
                PgAlterTableOfTypeName c = (PgAlterTableOfTypeName)compound;
                result = new MatchResult(true);
                currMatch = this.TypeNamePropMatcher.MatchCompound(c.TypeName);
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
            }
            else {
                result = MatchResult.Fail;
            }
            return result;
        }
        /// <summary>
        /// Passes each TypeName alternative straight through, so this matcher yields as many
        /// results as the TypeName matcher does.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult currResult = currBs;
            if (compound is PgAlterTableOfTypeName) {
                PgAlterTableOfTypeName c = (PgAlterTableOfTypeName)compound;
                foreach (IMatchResult TypeNameMatch in this.TypeNamePropMatcher.MultiMatchCompound(c.TypeName, currResult, ctxt)) {
                    currResult = TypeNameMatch;
                    yield return currResult;
                }
            }
        }
        /// <summary>
        /// Writes "(PgAlterTableOfTypeName _: ((@`_.TypeName` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
            _ = builder.Append("(");
            _ = builder.Append("PgAlterTableOfTypeName _");
            _ = builder.Append(": (");
            _ = builder.Append("(");
            _ = builder.Append("@`_.TypeName` :");
            this.TypeNamePropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append(")");
            _ = builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a node with one required compound property, OwnerTo, in the same way as the type
    /// name matcher.
    /// </summary>
    public class PgAlterTableOwnerToMatcher : BaseTypeMatcher {

        private IMatcher OwnerToPropMatcher;
        public PgAlterTableOwnerToMatcher(IMatcher OwnerToPropMatcher) {
            this.OwnerToPropMatcher = OwnerToPropMatcher;
        }
        /// <summary>
        /// Type check first; then OwnerTo decides, and its failure is returned as is.
        /// </summary>
        public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
            IMatchResult result;
            if (compound is PgAlterTableOwnerTo) {
                IMatchResult currMatch;
                PgAlterTableOwnerTo c = (PgAlterTableOwnerTo)compound;
                result = new MatchResult(true);
                currMatch = this.OwnerToPropMatcher.MatchCompound(c.OwnerTo);
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
            }
            else {
                result = MatchResult.Fail;
            }
            return result;
        }
        /// <summary>
        /// Yields each OwnerTo alternative starting from currBs; a wrong node type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult currResult = currBs;
            if (compound is PgAlterTableOwnerTo) {
                PgAlterTableOwnerTo c = (PgAlterTableOwnerTo)compound;
                foreach (IMatchResult OwnerToMatch in this.OwnerToPropMatcher.MultiMatchCompound(c.OwnerTo, currResult, ctxt)) {
                    currResult = OwnerToMatch;
                    yield return currResult;
                }
            }
        }
        /// <summary>
        /// Writes "(PgAlterTableOwnerTo _: ((@`_.OwnerTo` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
            _ = builder.Append("(");
            _ = builder.Append("PgAlterTableOwnerTo _");
            _ = builder.Append(": (");
            _ = builder.Append("(");
            _ = builder.Append("@`_.OwnerTo` :");
            this.OwnerToPropMatcher.GenerateMatchinePattern(builder);
            _ = builder.Append(")");
            _ = builder.Append(")");
            _ = builder.Append(")");
        }
    }

    public partial class PgAlterTableReplicaIdentityMatcher : BaseTypeMatcher {

        /// <summary>
        /// Fixed to one kind of the node's Value choice; only nodes whose Value has that kind can
        /// match.
        /// </summary>
        private ChoiceMatcher ValuePropMatcher;
        public PgAlterTableReplicaIdentityMatcher(ChoiceMatcher ValuePropMatcher) {
            this.ValuePropMatcher = ValuePropMatcher;
        }
        /// <summary>
        /// Same rule as the trigger value matcher: the kinds must be equal first, then kind 1
        /// matches the Value1 compound and kind 2 matches the Value2 atom. Other kinds fail, as
        /// does a wrong node type.
        /// </summary>
        public override IMatchResult Match(global::Zenletia.Common.AST.ICompound compound) {
            IMatchResult result;
            if (compound is PgAlterTableReplicaIdentity) {
                IMatchResult currMatch;
                PgAlterTableReplicaIdentity c = (PgAlterTableReplicaIdentity)compound;
                result = new MatchResult(true);
                // For example, a node of kind 1 against a ChoiceMatcher of kind 1 calls
                // MatchCompound on Value1; against kind 2 it fails without calling anything.
                if (c.Value.Kind == ValuePropMatcher.Kind) {
                    if (c.Value.Kind == 1) {
                        currMatch = ValuePropMatcher.Matcher.MatchCompound(c.Value.Value1);
                    }
                    else if (c.Value.Kind == 2) {
                        currMatch = ValuePropMatcher.Matcher.MatchAtom(c.Value.Value2);
                    }
                    else {
                        currMatch = MatchResult.Fail;
                    }
                }
                else {
                    currMatch = MatchResult.Fail;
                }
                if (!currMatch.Success) {
                    return currMatch;
                }
                result = result.Combine(currMatch);
            }
            else {
                result = MatchResult.Fail;
            }
            return result;
        }
    }
}
