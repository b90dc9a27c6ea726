/*
 * Matchers for several Vt SQL syntax-tree node types, each exposing the same three operations.
 * `Match` checks the node's runtime type, then tests each property in a fixed order, combining the
 * results and returning the first failing property result unchanged. `MultiMatchCompound` is a
 * lazy iterator: it threads a binding result through nested loops over each property matcher, so
 * every combination of property alternatives is yielded, each built on the state left by the one
 * before. `GenerateMatchinePattern` writes a textual pattern of the form "(Type _: ((@`_.Prop`
 * :sub)&...))" by delegating to the property matchers in that same order. Optional properties held
 * by an `OptionMatcher` pass only when the value's presence agrees with whether the matcher is
 * `Specified`.
 */
namespace Miberia.Vt.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    // VtMatchClauseBody
    public partial class VtMatchClauseBodyMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Yields nothing unless the node is a `VtMatchClauseBody`; nothing runs until the caller
        /// enumerates. Properties are matched in order: Partition, OrderBy, DefineEvent, Pattern,
        /// MatchRule. Each is handed the binding result produced for the properties before it, and
        /// each full combination that survives all five is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // chBs carries the accumulated binding state. It is reassigned at every nesting level
            // before descending, so each inner matcher sees the result of the outer alternative
            // currently being tried, not a stale one from a previous branch.
            var chBs = currBs;

            // A node of any other type produces an empty sequence, meaning zero matches, rather
            // than a failure result.
            if (compound is VtMatchClauseBody body)
            {
                IEnumerable<IMatchResult> partitionResults;

                // Partition is optional: when the node has a value and the pattern specifies a
                // matcher, matching is delegated to that matcher on the unwrapped value.
                if (body.Partition.HasValue && this.PartitionPropMatcher.Specified)
                {
                    partitionResults = this.PartitionPropMatcher.Matcher
                        .MultiMatchCompound(body.Partition.Value, chBs, ctxt);
                }
                else if (!body.Partition.HasValue && !this.PartitionPropMatcher.Specified)
                {
                    // When both the value and the matcher are absent, a one-element sequence
                    // holding chBs unchanged lets the loop below run exactly once, so the absence
                    // counts as one match with no new bindings.
                    partitionResults = MatchResult.SingleElementSequence(chBs);
                }
                else
                {
                    // Presence mismatch (value present but no matcher specified, or the reverse)
                    // ends the iteration with no results.
                    yield break;
                }

                // These nested loops form a product of alternatives. For example, 2 Partition
                // results, each allowing 3 OrderBy results and one result for each remaining
                // property, yields 6 results in total, subject to each inner matcher accepting the
                // state it is handed.
                foreach (var partition in partitionResults)
                {
                    chBs = partition;

                    foreach (var orderBy in this.OrderByPropMatcher
                        .MultiMatchCompound(body.OrderBy, chBs, ctxt))
                    {
                        // From here on, OrderBy and the later properties are matched against the
                        // state produced by this Partition alternative.
                        chBs = orderBy;

                        foreach (var defineEvent in this.DefineEventPropMatcher
                            .MultiMatchCompound(body.DefineEvent, chBs, ctxt))
                        {
                            chBs = defineEvent;

                            foreach (var pattern in this.PatternPropMatcher
                                .MultiMatchCompound(body.Pattern, chBs, ctxt))
                            {
                                chBs = pattern;

                                foreach (var matchRule in this.MatchRulePropMatcher
                                    .MultiMatchCompound(body.MatchRule, chBs, ctxt))
                                {
                                    chBs = matchRule;

                                    // Each yielded value is the binding state after all five
                                    // properties matched along one path; enumeration then resumes
                                    // with the next innermost alternative.
                                    yield return chBs;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends a pattern "(VtMatchClauseBody _: ((@`_.Partition`
        /// :&lt;sub&gt;)&amp;(@`_.OrderBy` :&lt;sub&gt;)&amp;...&amp;(@`_.MatchRule`
        /// :&lt;sub&gt;)))". Property groups are joined by "&amp;" in the same order
        /// MultiMatchCompound tests them, and the last group has no trailing "&amp;".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtMatchClauseBody _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Partition` :");
            this.PartitionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.OrderBy` :");
            this.OrderByPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.DefineEvent` :");
            this.DefineEventPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Pattern` :");
            this.PatternPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.MatchRule` :");
            this.MatchRulePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            // Closes the property list opened by ": (" and then the outer group opened first; both
            // opens must stay balanced with these two closes.
            builder.Append(")");
            builder.Append(")");
        }
    }



    // VtMatchRule
    public class VtMatchRuleMatcher(IMatcher AllFirstPropMatcher, IMatcher EventsPropMatcher) : BaseTypeMatcher
    {
        /// <summary>
        /// Applied through `MatchAtom`/`MultiMatchAtom`, so AllFirst is treated as an atom rather
        /// than a compound subtree.
        /// </summary>
        private IMatcher AllFirstPropMatcher = AllFirstPropMatcher;

        private IMatcher EventsPropMatcher = EventsPropMatcher;

        /// <summary>
        /// Single-result check: starts from a successful empty result and merges each property
        /// result via `Combine`. On the first failing property it returns that failure as is, so
        /// later properties are never evaluated.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is VtMatchRule)
            {
                var n_compound = (VtMatchRule)compound;
                // Starting from success is what lets `Combine` accumulate property results; if no
                // property fails, this merged result is returned.
                result = new MatchResult(true);
                IMatchResult propRes;

                propRes = this.AllFirstPropMatcher.MatchAtom(n_compound.AllFirst);
                if (!propRes.Success)
                {
                    // Short-circuit: Events is not examined once AllFirst has failed.
                    return propRes;
                }

                result = result.Combine(propRes);

                propRes = this.EventsPropMatcher.MatchAtom(n_compound.Events);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }

        /// <summary>
        /// Two-level enumeration: for each way AllFirst matches the atom, every way Events matches
        /// is tried against that state and yielded. A non-`VtMatchRule` node yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var chBs = currBs;

            if (compound is VtMatchRule)
            {
                var n_compound = (VtMatchRule)compound;

                foreach (var AllFirst in this.AllFirstPropMatcher
                    .MultiMatchAtom(n_compound.AllFirst, chBs, ctxt))
                {
                    chBs = AllFirst;
                    foreach (var Events in this.EventsPropMatcher
                        .MultiMatchAtom(n_compound.Events, chBs, ctxt))
                    {
                        chBs = Events;
                        yield return chBs;
                    }
                }
            }
        }

        /// <summary>
        /// Writes "(VtMatchRule _: ((@`_.AllFirst` :&lt;sub&gt;)&amp;(@`_.Events` :&lt;sub&gt;)))",
        /// with the property order matching the matching order.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtMatchRule _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.AllFirst` :");
            this.AllFirstPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Events` :");
            this.EventsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }



    // VtPatternClause
    public class VtPatternClauseMatcher(IMatcher NamePropMatcher, IMatcher RegexPropMatcher) : BaseTypeMatcher
    {
        /// <summary>
        /// Both properties of this node are compounds, so this matcher and the Regex one use the
        /// compound match methods.
        /// </summary>
        private IMatcher NamePropMatcher = NamePropMatcher;

        private IMatcher RegexPropMatcher = RegexPropMatcher;

        /// <summary>
        /// Checks Name, then Regex, returning the first failing result or the combination of both
        /// successes. Any other node type returns `MatchResult.Fail`.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is VtPatternClause)
            {
                var n_compound = (VtPatternClause)compound;
                result = new MatchResult(true);
                IMatchResult propRes;

                propRes = this.NamePropMatcher.MatchCompound(n_compound.Name);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);

                propRes = this.RegexPropMatcher.MatchCompound(n_compound.Regex);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }

        /// <summary>
        /// Yields every Regex alternative for every Name alternative, with Regex matched against
        /// the state that Name produced.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var chBs = currBs;

            if (compound is VtPatternClause)
            {
                var n_compound = (VtPatternClause)compound;

                foreach (var Name in this.NamePropMatcher
                    .MultiMatchCompound(n_compound.Name, chBs, ctxt))
                {
                    chBs = Name;
                    foreach (var Regex in this.RegexPropMatcher
                        .MultiMatchCompound(n_compound.Regex, chBs, ctxt))
                    {
                        chBs = Regex;
                        yield return chBs;
                    }
                }
            }
        }

        /// <summary>
        /// Same two-property pattern layout as the rule matcher, with Name first and Regex second.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtPatternClause _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Regex` :");
            this.RegexPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }



    // VtTimeSeriesClause
    public class VtTimeSeriesClauseMatcher(IMatcher ColumnNamePropMatcher, IMatcher TimeSpectPropMatcher, IMatcher OverClausePropMatcher, OptionMatcher OrderByPropMatcher) : BaseTypeMatcher
    {
        /// <summary>
        /// ColumnName, TimeSpect and OverClause are required; only OrderBy is optional, which is
        /// why it alone is an `OptionMatcher`.
        /// </summary>
        private IMatcher ColumnNamePropMatcher = ColumnNamePropMatcher;

        private IMatcher TimeSpectPropMatcher = TimeSpectPropMatcher;

        private IMatcher OverClausePropMatcher = OverClausePropMatcher;

        private OptionMatcher OrderByPropMatcher = OrderByPropMatcher;

        /// <summary>
        /// Checks ColumnName (compound), TimeSpect (atom), OverClause (compound), then the optional
        /// OrderBy, stopping at the first failure.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is VtTimeSeriesClause)
            {
                var n_compound = (VtTimeSeriesClause)compound;
                result = new MatchResult(true);
                IMatchResult propRes;

                propRes = this.ColumnNamePropMatcher.MatchCompound(n_compound.ColumnName);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);

                propRes = this.TimeSpectPropMatcher.MatchAtom(n_compound.TimeSpect);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);

                propRes = this.OverClausePropMatcher.MatchCompound(n_compound.OverClause);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);

                // Same presence rule as elsewhere, but producing a single result: delegate when
                // both the value and the matcher are present.
                if (n_compound.OrderBy.HasValue && this.OrderByPropMatcher.Specified)
                {
                    propRes = this.OrderByPropMatcher.Matcher
                        .MatchCompound(n_compound.OrderBy.Value);
                }
                else if (!n_compound.OrderBy.HasValue && !this.OrderByPropMatcher.Specified)
                {
                    // Both absent counts as success with nothing to merge.
                    propRes = new MatchResult(true);
                }
                else
                {
                    // Presence mismatch fails even though the three required properties already
                    // matched.
                    propRes = MatchResult.Fail;
                }

                // Catches both a failure from the inner OrderBy matcher and the mismatch case
                // above.
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }

        /// <summary>
        /// Four nested levels; the optional OrderBy is resolved inside the innermost loop, once per
        /// OverClause alternative, against that alternative's state.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var chBs = currBs;

            if (compound is VtTimeSeriesClause)
            {
                var n_compound = (VtTimeSeriesClause)compound;

                foreach (var ColumnName in this.ColumnNamePropMatcher
                    .MultiMatchCompound(n_compound.ColumnName, chBs, ctxt))
                {
                    chBs = ColumnName;
                    foreach (var TimeSpect in this.TimeSpectPropMatcher
                        .MultiMatchAtom(n_compound.TimeSpect, chBs, ctxt))
                    {
                        chBs = TimeSpect;
                        foreach (var OverClause in this.OverClausePropMatcher
                            .MultiMatchCompound(n_compound.OverClause, chBs, ctxt))
                        {
                            chBs = OverClause;

                            // OrderBy holds the alternatives for this branch: the inner matcher's
                            // results, or a single pass-through of chBs when both sides are
                            // absent.
                            IEnumerable<IMatchResult> OrderBy;
                            if (n_compound.OrderBy.HasValue && this.OrderByPropMatcher.Specified)
                            {
                                OrderBy = this.OrderByPropMatcher.Matcher
                                    .MultiMatchCompound(n_compound.OrderBy.Value, chBs, ctxt);
                            }
                            else if (!n_compound.OrderBy.HasValue && !this.OrderByPropMatcher.Specified)
                            {
                                OrderBy = MatchResult.SingleElementSequence(chBs);
                            }
                            else
                            {
                                // This `yield break` ends the whole enumeration, not just this
                                // branch. The condition depends only on the node and the matcher,
                                // never on chBs, so on a mismatch it is reached on the first
                                // OverClause alternative before anything has been yielded.
                                yield break;
                            }

                            // Each OrderBy alternative completes one full match path and is
                            // yielded directly.
                            foreach (var item in OrderBy)
                            {
                                chBs = item;
                                yield return chBs;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the four property groups in matching order. The OrderBy group delegates to the
        /// `OptionMatcher`'s own pattern output, whatever form that takes for an unspecified
        /// option.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtTimeSeriesClause _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.ColumnName` :");
            this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.TimeSpect` :");
            this.TimeSpectPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.OverClause` :");
            this.OverClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.OrderBy` :");
            this.OrderByPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }



    // VtViewInheritedPrivileges
    public class VtViewInheritedPrivilegesMatcher(IMatcher IncludePropMatcher) : BaseTypeMatcher
    {
        /// <summary>
        /// Single compound property; the matcher succeeds exactly when Include matches.
        /// </summary>
        private IMatcher IncludePropMatcher = IncludePropMatcher;

        /// <summary>
        /// With one property, the result is either the failing Include result or success combined
        /// with it. Other node types fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is VtViewInheritedPrivileges)
            {
                var n_compound = (VtViewInheritedPrivileges)compound;
                result = new MatchResult(true);
                IMatchResult propRes;

                propRes = this.IncludePropMatcher.MatchCompound(n_compound.Include);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }

        /// <summary>
        /// Yields one result per way Include matches the node, each built on currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var chBs = currBs;

            if (compound is VtViewInheritedPrivileges)
            {
                var n_compound = (VtViewInheritedPrivileges)compound;

                foreach (var Include in this.IncludePropMatcher
                    .MultiMatchCompound(n_compound.Include, chBs, ctxt))
                {
                    chBs = Include;
                    yield return chBs;
                }
            }
        }

        /// <summary>
        /// Writes "(VtViewInheritedPrivileges _: ((@`_.Include` :&lt;sub&gt;)))"; a single property
        /// needs no "&amp;" separator.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtViewInheritedPrivileges _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Include` :");
            this.IncludePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }



    // VtAccessrankClause
    public class VtAccessrankClauseMatcher(IMatcher NumericConstantPropMatcher) : BaseTypeMatcher
    {
        /// <summary>
        /// Matcher for the clause's one compound property, NumericConstant.
        /// </summary>
        private IMatcher NumericConstantPropMatcher = NumericConstantPropMatcher;

        /// <summary>
        /// Type check followed by NumericConstant, returning either its failure or success combined
        /// with its result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is VtAccessrankClause)
            {
                var n_compound = (VtAccessrankClause)compound;
                result = new MatchResult(true);
                IMatchResult propRes;

                propRes = this.NumericConstantPropMatcher.MatchCompound(n_compound.NumericConstant);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }

        /// <summary>
        /// One yielded result per NumericConstant alternative.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var chBs = currBs;

            if (compound is VtAccessrankClause)
            {
                var n_compound = (VtAccessrankClause)compound;

                foreach (var NumericConstant in this.NumericConstantPropMatcher
                    .MultiMatchCompound(n_compound.NumericConstant, chBs, ctxt))
                {
                    chBs = NumericConstant;
                    yield return chBs;
                }
            }
        }

        /// <summary>
        /// Single-group pattern, with the same layout as the other one-property matchers.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtAccessrankClause _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.NumericConstant` :");
            this.NumericConstantPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }



    // VtAllProjections
    public class VtAllProjectionsMatcher() : BaseTypeMatcher
    {
        /// <summary>
        /// No properties: any `VtAllProjections` node succeeds with an empty successful result, and
        /// anything else fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is VtAllProjections)
            {
                var n_compound = (VtAllProjections)compound;
                result = new MatchResult(true);
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }

        /// <summary>
        /// A matching node yields currBs exactly once with no new bindings; any other node yields
        /// nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var chBs = currBs;

            if (compound is VtAllProjections)
            {
                var n_compound = (VtAllProjections)compound;

                yield return chBs;
            }
        }

        /// <summary>
        /// Writes just "(VtAllProjections _)", with no ": (" property section because there are no
        /// properties to constrain.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtAllProjections _");
            builder.Append(")");
        }
    }



    // VtEnabledDisabledConstraintOption
    public class VtEnabledDisabledConstraintOptionMatcher(IMatcher EnabledDisabledPropMatcher) : BaseTypeMatcher
    {
        /// <summary>
        /// EnabledDisabled is matched as an atom value.
        /// </summary>
        private IMatcher EnabledDisabledPropMatcher = EnabledDisabledPropMatcher;

        /// <summary>
        /// Type check, then the atom match on EnabledDisabled; its failure is returned directly.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is VtEnabledDisabledConstraintOption)
            {
                var n_compound = (VtEnabledDisabledConstraintOption)compound;
                result = new MatchResult(true);
                IMatchResult propRes;

                propRes = this.EnabledDisabledPropMatcher.MatchAtom(n_compound.EnabledDisabled);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }

        /// <summary>
        /// One result per way the atom matcher accepts EnabledDisabled given currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var chBs = currBs;

            if (compound is VtEnabledDisabledConstraintOption)
            {
                var n_compound = (VtEnabledDisabledConstraintOption)compound;

                foreach (var EnabledDisabled in this.EnabledDisabledPropMatcher
                    .MultiMatchAtom(n_compound.EnabledDisabled, chBs, ctxt))
                {
                    chBs = EnabledDisabled;
                    yield return chBs;
                }
            }
        }

        /// <summary>
        /// Single-property pattern for EnabledDisabled.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtEnabledDisabledConstraintOption _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.EnabledDisabled` :");
            this.EnabledDisabledPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }



    // VtEncodedByClause
    public class VtEncodedByClauseMatcher(ISeqMatcher<SqlName> ColumnListPropMatcher) : BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher over the `SqlName` items of ColumnList, rather than a single-node
        /// matcher.
        /// </summary>
        private ISeqMatcher<SqlName> ColumnListPropMatcher = ColumnListPropMatcher;

        /// <summary>
        /// The column list is matched as a sequence starting at position 0, via
        /// `ISeqMatcher.Match`.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is VtEncodedByClause)
            {
                var n_compound = (VtEncodedByClause)compound;
                result = new MatchResult(true);
                IMatchResult propRes;

                // Index 0 makes the sequence matcher begin at the first element of ColumnList.
                propRes = this.ColumnListPropMatcher.Match(0, n_compound.ColumnList);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }

        /// <summary>
        /// Yields each result the sequence matcher produces for ColumnList from position 0, so one
        /// node can give several results when the sequence pattern allows more than one way to
        /// match.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var chBs = currBs;

            if (compound is VtEncodedByClause)
            {
                var n_compound = (VtEncodedByClause)compound;

                foreach (var ColumnList in this.ColumnListPropMatcher
                    .MultiMatch(0, n_compound.ColumnList, chBs, ctxt))
                {
                    chBs = ColumnList;
                    yield return chBs;
                }
            }
        }

        /// <summary>
        /// The sequence matcher writes its own sub-pattern inside the ColumnList group.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtEncodedByClause _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.ColumnList` :");
            this.ColumnListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }



    // VtEncodingClause
    public class VtEncodingClauseMatcher(IMatcher EncodingTypePropMatcher) : BaseTypeMatcher
    {
        /// <summary>
        /// EncodingType is matched as an atom.
        /// </summary>
        private IMatcher EncodingTypePropMatcher = EncodingTypePropMatcher;

        /// <summary>
        /// Type check, then the atom match on EncodingType; other node types return
        /// `MatchResult.Fail`.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;

            if (compound is VtEncodingClause)
            {
                var n_compound = (VtEncodingClause)compound;
                result = new MatchResult(true);
                IMatchResult propRes;

                propRes = this.EncodingTypePropMatcher.MatchAtom(n_compound.EncodingType);
                if (!propRes.Success)
                {
                    return propRes;
                }

                result = result.Combine(propRes);
            }
            else
            {
                result = MatchResult.Fail;
            }

            return result;
        }

        /// <summary>
        /// One result per accepted EncodingType alternative.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var chBs = currBs;

            if (compound is VtEncodingClause)
            {
                var n_compound = (VtEncodingClause)compound;

                foreach (var EncodingType in this.EncodingTypePropMatcher
                    .MultiMatchAtom(n_compound.EncodingType, chBs, ctxt))
                {
                    chBs = EncodingType;
                    yield return chBs;
                }
            }
        }

        /// <summary>
        /// Single-property pattern for EncodingType.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("VtEncodingClause _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.EncodingType` :");
            this.EncodingTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }



    // VtEpoch
    public partial class VtEpochMatcher(ChoiceMatcher LatestOrNumericLiteralPropMatcher, OptionMatcher QueryPropMatcher) : BaseTypeMatcher
    {
        /// <summary>
        /// Stored from the constructor parameter of the same name; a `ChoiceMatcher` rather than a
        /// plain `IMatcher`.
        /// </summary>
        private ChoiceMatcher LatestOrNumericLiteralPropMatcher = LatestOrNumericLiteralPropMatcher;

        /// <summary>
        /// Query is optional; as with the other `OptionMatcher` fields, presence on the node must
        /// agree with `Specified` for a match.
        /// </summary>
        private OptionMatcher QueryPropMatcher = QueryPropMatcher;
    }
}
