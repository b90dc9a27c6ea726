/*
 * Structural matchers for Snowflake SQL AST node kinds. Each class first tests whether a compound
 * node has its expected runtime type, then passes the node's child properties, in a fixed order,
 * to sub-matchers held in fields. Match gives one result and stops at the first property that
 * fails. MultiMatchCompound threads an incoming match state through the sub-matchers one property
 * after another and yields every state that gets through all of them, so one node can match in
 * several ways. Optional properties go through OptionMatcher, which succeeds only when the node
 * and the pattern agree on whether the property is present. GenerateMatchinePattern writes pattern
 * text for the same shape, listing properties in the order the matching code visits them.
 */
#region
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Script.Ast;
#endregion

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfCloneTableSourceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A compound of any other type yields an empty sequence, not a failed result. For an
            /// SfCloneTableSource, each state that CloneStatementPropMatcher produces from currBs
            /// is passed straight through, so this node adds no constraint beyond its type and that
            /// one property.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfCloneTableSource)
                {
                    var cnp = (SfCloneTableSource)compound;
                    foreach (var tmp38_upd in CloneStatementPropMatcher.MultiMatchCompound(cnp.CloneStatement, result, ctxt))
                    {
                        // result is reassigned before each yield; with a single property this just
                        // relays the sub-matcher's state unchanged.
                        result = tmp38_upd;
                        yield return result;
                    }

                }

            }
            /// <summary>
            /// For a sub-pattern P this writes (SfCloneTableSource _: ((@`_.CloneStatement` :P))).
            /// The outer pair wraps the node, the next pair wraps the property list, and the
            /// innermost pair wraps the single property binding.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCloneTableSource _");
                builder.Append(": (");
                builder.Append("(");
                // The property path sits in backticks after @, relative to the node written as _
                // just before it. The sub-matcher's own text follows the colon.
                builder.Append("@`_.CloneStatement` :");
                CloneStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfCollateClause by handing its one property, CollateExpr, to a single
        /// sub-matcher.
        /// </summary>
        public class SfCollateClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Receives the CollateExpr child as a compound. Only the constructor assigns it.
            /// </summary>
            private IMatcher CollateExprPropMatcher;
            public SfCollateClauseMatcher(IMatcher CollateExprPropMatcher)
            {
                this.CollateExprPropMatcher = CollateExprPropMatcher;
            }
            /// <summary>
            /// Starts from a successful MatchResult and folds in the CollateExpr result with
            /// Combine. If that sub-match fails, its own failing result is returned rather than
            /// MatchResult.Fail, so the caller sees the property's failure. A node of any other
            /// type fails outright.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfCollateClause)
                {
                    var cnp = (SfCollateClause)compound;
                    var result = new MatchResult(true);
                    var curr = CollateExprPropMatcher.MatchCompound(cnp.CollateExpr);
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    return result;

                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Unlike Match, this passes the caller's state currBs into the sub-matcher and relays
            /// each state it yields. A node of the wrong type gives an empty sequence, which
            /// callers see as no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfCollateClause)
                {
                    var cnp = (SfCollateClause)compound;
                    foreach (var tmp39_upd in CollateExprPropMatcher.MultiMatchCompound(cnp.CollateExpr, result, ctxt))
                    {
                        result = tmp39_upd;
                        yield return result;
                    }

                }

            }
            /// <summary>
            /// Writes (SfCollateClause _: ((@`_.CollateExpr` :P))), where P is the text the
            /// CollateExpr sub-matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCollateClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CollateExpr` :");
                CollateExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfColumnDefinitionAsValue by checking ColumnName, ColumnType and Value, in
        /// that order, each with its own sub-matcher.
        /// </summary>
        public class SfColumnDefinitionAsValueMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnNamePropMatcher;
            private IMatcher ColumnTypePropMatcher;
            private IMatcher ValuePropMatcher;
            public SfColumnDefinitionAsValueMatcher(IMatcher ColumnNamePropMatcher, IMatcher ColumnTypePropMatcher, IMatcher ValuePropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.ColumnTypePropMatcher = ColumnTypePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
            /// <summary>
            /// Properties are tested in order, and the first failure ends the match, so a failing
            /// ColumnName means ColumnType and Value are never visited. For example, if ColumnName
            /// and ColumnType succeed but Value fails, the Value result is returned and the two
            /// earlier combined successes are dropped.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfColumnDefinitionAsValue)
                {
                    var cnp = (SfColumnDefinitionAsValue)compound;
                    var result = new MatchResult(true);
                    var curr = ColumnNamePropMatcher.MatchCompound(cnp.ColumnName);
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    curr = ColumnTypePropMatcher.MatchCompound(cnp.ColumnType);
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    curr = ValuePropMatcher.MatchCompound(cnp.Value);
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    return result;

                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// The nested loops enumerate every combination. For each state from ColumnName,
            /// ColumnType is matched starting from that state, and for each of those states, Value
            /// is matched in turn. With 2 ColumnName states, 1 ColumnType state each and 3 Value
            /// states each, 2 × 1 × 3 = 6 states are yielded, depth-first. Because this is an
            /// iterator, it only runs as far as the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfColumnDefinitionAsValue)
                {
                    var cnp = (SfColumnDefinitionAsValue)compound;
                    foreach (var tmp40_upd in ColumnNamePropMatcher.MultiMatchCompound(cnp.ColumnName, result, ctxt))
                    {
                        // Feeding the updated result, not currBs, into the next sub-matcher
                        // carries the state forward. Each new outer iteration overwrites result,
                        // so a state from an abandoned branch never leaks into the next one.
                        result = tmp40_upd;
                        foreach (var tmp41_upd in ColumnTypePropMatcher.MultiMatchCompound(cnp.ColumnType, result, ctxt))
                        {
                            result = tmp41_upd;
                            foreach (var tmp42_upd in ValuePropMatcher.MultiMatchCompound(cnp.Value, result, ctxt))
                            {
                                result = tmp42_upd;
                                yield return result;
                            }

                        }

                    }

                }

            }
            /// <summary>
            /// With sub-patterns A, B and C this writes (SfColumnDefinitionAsValue _:
            /// ((@`_.ColumnName` :A)&amp;(@`_.ColumnType` :B)&amp;(@`_.Value` :C))). The property
            /// groups are joined by &amp; in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfColumnDefinitionAsValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnType` :");
                ColumnTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfCreateTableLikeClause through its one property, Like.
        /// </summary>
        public class SfCreateTableLikeClauseMatcher : BaseTypeMatcher
        {
            private IMatcher LikePropMatcher;
            public SfCreateTableLikeClauseMatcher(IMatcher LikePropMatcher)
            {
                this.LikePropMatcher = LikePropMatcher;
            }
            /// <summary>
            /// Same shape as the other single-property matchers: the type test first, then the Like
            /// result, which is returned as is on failure or combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfCreateTableLikeClause)
                {
                    var cnp = (SfCreateTableLikeClause)compound;
                    var result = new MatchResult(true);
                    var curr = LikePropMatcher.MatchCompound(cnp.Like);
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    return result;

                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Relays every state the Like sub-matcher derives from currBs. A node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfCreateTableLikeClause)
                {
                    var cnp = (SfCreateTableLikeClause)compound;
                    foreach (var tmp43_upd in LikePropMatcher.MultiMatchCompound(cnp.Like, result, ctxt))
                    {
                        result = tmp43_upd;
                        yield return result;
                    }

                }

            }
            /// <summary>
            /// Writes (SfCreateTableLikeClause _: ((@`_.Like` :P))), with P from the Like
            /// sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfCreateTableLikeClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Like` :");
                LikePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfDescribeTable by its Name property alone.
        /// </summary>
        public class SfDescribeTableMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            public SfDescribeTableMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Fails for any other node type. Otherwise the outcome is the Name sub-match, either
            /// combined into a fresh success or returned as its own failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfDescribeTable)
                {
                    var cnp = (SfDescribeTable)compound;
                    var result = new MatchResult(true);
                    var curr = NamePropMatcher.MatchCompound(cnp.Name);
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    return result;

                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Each state the Name sub-matcher yields from currBs is yielded again unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfDescribeTable)
                {
                    var cnp = (SfDescribeTable)compound;
                    foreach (var tmp44_upd in NamePropMatcher.MultiMatchCompound(cnp.Name, result, ctxt))
                    {
                        result = tmp44_upd;
                        yield return result;
                    }

                }

            }
            /// <summary>
            /// Writes (SfDescribeTable _: ((@`_.Name` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDescribeTable _");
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
        /// Matches an SfEnableDisableConstraintOption. Its EnableDisable property is matched as an
        /// atom rather than a compound, so the sub-matcher is called through MatchAtom and
        /// MultiMatchAtom.
        /// </summary>
        public class SfEnableDisableConstraintOptionMatcher : BaseTypeMatcher
        {
            private IMatcher EnableDisablePropMatcher;
            public SfEnableDisableConstraintOptionMatcher(IMatcher EnableDisablePropMatcher)
            {
                this.EnableDisablePropMatcher = EnableDisablePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfEnableDisableConstraintOption)
                {
                    var cnp = (SfEnableDisableConstraintOption)compound;
                    var result = new MatchResult(true);
                    // MatchAtom is used here instead of MatchCompound because EnableDisable is an
                    // atom, not a compound. A failing atom result is returned as is.
                    var curr = EnableDisablePropMatcher.MatchAtom(cnp.EnableDisable);
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    return result;

                }
                return MatchResult.Fail;

            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfEnableDisableConstraintOption)
                {
                    var cnp = (SfEnableDisableConstraintOption)compound;
                    // The atom variant of multi-matching, threaded from currBs in the same way as
                    // the compound properties.
                    foreach (var tmp45_upd in EnableDisablePropMatcher.MultiMatchAtom(cnp.EnableDisable, result, ctxt))
                    {
                        result = tmp45_upd;
                        yield return result;
                    }

                }

            }
            /// <summary>
            /// Writes (SfEnableDisableConstraintOption _: ((@`_.EnableDisable` :P))). The pattern
            /// text does not mark whether the property is an atom.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfEnableDisableConstraintOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EnableDisable` :");
                EnableDisablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfHybridTableType. The matcher has no sub-matchers, so the type test alone
        /// decides.
        /// </summary>
        public class SfHybridTableTypeMatcher : BaseTypeMatcher
        {
            public SfHybridTableTypeMatcher()
            {
            }
            /// <summary>
            /// Returns a fresh success for the right type and MatchResult.Fail otherwise. Nothing
            /// is combined because no properties are checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfHybridTableType)
                {
                    var cnp = (SfHybridTableType)compound;
                    var result = new MatchResult(true);
                    return result;

                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Yields currBs unchanged exactly once for a matching node and nothing otherwise, so
            /// it adds no state of its own.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfHybridTableType)
                {
                    var cnp = (SfHybridTableType)compound;
                    yield return result;

                }
                yield break;

            }
            /// <summary>
            /// Writes only (SfHybridTableType _). There is no property list because there are no
            /// sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfHybridTableType _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfIdentityColumnOption whose Expr and OrderOption are both optional. Each is
        /// paired with an OptionMatcher whose Specified flag says whether the pattern expects the
        /// property, and whose Matcher checks it when it is there.
        /// </summary>
        public class SfIdentityColumnOptionMatcher : BaseTypeMatcher
        {
            private OptionMatcher ExprPropMatcher;
            private OptionMatcher OrderOptionPropMatcher;
            public SfIdentityColumnOptionMatcher(OptionMatcher ExprPropMatcher, OptionMatcher OrderOptionPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.OrderOptionPropMatcher = OrderOptionPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfIdentityColumnOption)
                {
                    var cnp = (SfIdentityColumnOption)compound;
                    var result = new MatchResult(true);
                    IMatchResult curr;
                    // Presence has to agree. If the node has Expr and the pattern specifies it,
                    // the inner matcher decides. If neither has it, the step succeeds and adds
                    // nothing. Any other case fails. So a pattern that specifies Expr never
                    // matches a node without one, and a pattern that leaves Expr unspecified never
                    // matches a node that has it.
                    if (cnp.Expr.HasValue && ExprPropMatcher.Specified) { curr = ExprPropMatcher.Matcher.MatchCompound(cnp.Expr.Value); }
                    else if (!cnp.Expr.HasValue && !ExprPropMatcher.Specified) { curr = new MatchResult(true); }
                    else { curr = MatchResult.Fail; }
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    // OrderOption follows the same four-way rule. It is reached only when Expr has
                    // already succeeded, and a failure here discards the combined Expr result.
                    if (cnp.OrderOption.HasValue && OrderOptionPropMatcher.Specified) { curr = OrderOptionPropMatcher.Matcher.MatchCompound(cnp.OrderOption.Value); }
                    else if (!cnp.OrderOption.HasValue && !OrderOptionPropMatcher.Specified) { curr = new MatchResult(true); }
                    else { curr = MatchResult.Fail; }
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    return result;

                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Works like Match, but over sequences of states: Expr is matched first from currBs,
            /// then OrderOption from each resulting state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfIdentityColumnOption)
                {
                    var cnp = (SfIdentityColumnOption)compound;
                    IEnumerable<IMatchResult> _;
                    // When both sides lack Expr, SingleElementSequence carries the current state
                    // into the loop below, so OrderOption is still checked. A presence mismatch
                    // ends the iterator before anything is yielded.
                    if (cnp.Expr.HasValue && ExprPropMatcher.Specified) { _ = ExprPropMatcher.Matcher.MultiMatchCompound(cnp.Expr.Value, result, ctxt); }
                    else if (!cnp.Expr.HasValue && !ExprPropMatcher.Specified) { _ = MatchResult.SingleElementSequence(result); }
                    else { yield break; }
                    foreach (var _1 in _)
                    {
                        result = _1;
                        IEnumerable<IMatchResult> _2;
                        // On an OrderOption presence mismatch, break leaves the outer loop instead
                        // of moving on to the next Expr state. The mismatch depends only on the
                        // node and the pattern, not on the state, so no later Expr state could
                        // succeed either.
                        if (cnp.OrderOption.HasValue && OrderOptionPropMatcher.Specified) { _2 = OrderOptionPropMatcher.Matcher.MultiMatchCompound(cnp.OrderOption.Value, result, ctxt); }
                        else if (!cnp.OrderOption.HasValue && !OrderOptionPropMatcher.Specified) { _2 = MatchResult.SingleElementSequence(result); }
                        else { break; }
                        foreach (var _3 in _2)
                        {
                            result = _3;
                            yield return result;
                        }

                    }

                }

            }
            /// <summary>
            /// Each optional property's text inside its group comes from
            /// OptionMatcher.GenerateMatchinePattern, which decides how an unspecified property is
            /// written. The two groups are joined by &amp; in checking order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfIdentityColumnOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderOption` :");
                OrderOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfReadOnlyTableType by type alone. There are no properties or sub-matchers.
        /// </summary>
        public class SfReadOnlyTableTypeMatcher : BaseTypeMatcher
        {
            public SfReadOnlyTableTypeMatcher()
            {
            }
            /// <summary>
            /// Fresh success for the right node type, MatchResult.Fail for anything else.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfReadOnlyTableType)
                {
                    var cnp = (SfReadOnlyTableType)compound;
                    var result = new MatchResult(true);
                    return result;

                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// A matching node yields currBs once, unchanged. Any other node yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfReadOnlyTableType)
                {
                    var cnp = (SfReadOnlyTableType)compound;
                    yield return result;

                }
                yield break;

            }
            /// <summary>
            /// Writes (SfReadOnlyTableType _) with no property list.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfReadOnlyTableType _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfSearchOptimizationClause by type alone. The constructor takes no
        /// sub-matchers.
        /// </summary>
        public class SfSearchOptimizationClauseMatcher : BaseTypeMatcher
        {
            public SfSearchOptimizationClauseMatcher()
            {
            }
            /// <summary>
            /// The result depends only on the runtime type of compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfSearchOptimizationClause)
                {
                    var cnp = (SfSearchOptimizationClause)compound;
                    var result = new MatchResult(true);
                    return result;

                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Yields the incoming state once for a matching node, so the match leaves the state as
            /// it was.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfSearchOptimizationClause)
                {
                    var cnp = (SfSearchOptimizationClause)compound;
                    yield return result;

                }
                yield break;

            }
            /// <summary>
            /// Writes (SfSearchOptimizationClause _) with no property list.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfSearchOptimizationClause _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an SfSetMaskingPolicy with a required PolicyName and an optional UsingClause,
        /// the latter paired with an OptionMatcher.
        /// </summary>
        public class SfSetMaskingPolicyMatcher : BaseTypeMatcher
        {
            private IMatcher PolicyNamePropMatcher;
            private OptionMatcher UsingClausePropMatcher;
            public SfSetMaskingPolicyMatcher(IMatcher PolicyNamePropMatcher, OptionMatcher UsingClausePropMatcher)
            {
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
                this.UsingClausePropMatcher = UsingClausePropMatcher;
            }
            /// <summary>
            /// PolicyName is matched first and must succeed. UsingClause then follows the presence
            /// rule: both present delegates to the inner matcher, both absent succeeds, and a
            /// mismatch fails. For example, a node whose UsingClause has no value matches only when
            /// UsingClausePropMatcher is not Specified.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfSetMaskingPolicy)
                {
                    var cnp = (SfSetMaskingPolicy)compound;
                    var result = new MatchResult(true);
                    var curr = PolicyNamePropMatcher.MatchCompound(cnp.PolicyName);
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    if (cnp.UsingClause.HasValue && UsingClausePropMatcher.Specified) { curr = UsingClausePropMatcher.Matcher.MatchCompound(cnp.UsingClause.Value); }
                    else if (!cnp.UsingClause.HasValue && !UsingClausePropMatcher.Specified) { curr = new MatchResult(true); }
                    else { curr = MatchResult.Fail; }
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    return result;

                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// For each state from PolicyName, UsingClause is matched starting from that state, and
            /// every surviving state is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfSetMaskingPolicy)
                {
                    var cnp = (SfSetMaskingPolicy)compound;
                    foreach (var tmp46_upd in PolicyNamePropMatcher.MultiMatchCompound(cnp.PolicyName, result, ctxt))
                    {
                        result = tmp46_upd;
                        IEnumerable<IMatchResult> _;
                        // The presence check runs inside the PolicyName loop, but its outcome does
                        // not depend on the state. A mismatch therefore breaks out on the first
                        // PolicyName state, and the sequence ends with nothing yielded.
                        if (cnp.UsingClause.HasValue && UsingClausePropMatcher.Specified) { _ = UsingClausePropMatcher.Matcher.MultiMatchCompound(cnp.UsingClause.Value, result, ctxt); }
                        else if (!cnp.UsingClause.HasValue && !UsingClausePropMatcher.Specified) { _ = MatchResult.SingleElementSequence(result); }
                        else { break; }
                        foreach (var _1 in _)
                        {
                            result = _1;
                            yield return result;
                        }

                    }

                }

            }
            /// <summary>
            /// Writes (SfSetMaskingPolicy _: ((@`_.PolicyName` :A)&amp;(@`_.UsingClause` :B))),
            /// where B is whatever the OptionMatcher writes for the optional property.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfSetMaskingPolicy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsingClause` :");
                UsingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class SfTableContentsSourceOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Receives the AsSubqueryClause child as a compound. It is set by the constructor.
            /// </summary>
            private IMatcher AsSubqueryClausePropMatcher;
            public SfTableContentsSourceOptionMatcher(IMatcher AsSubqueryClausePropMatcher)
            {
                this.AsSubqueryClausePropMatcher = AsSubqueryClausePropMatcher;
            }
            /// <summary>
            /// The node matches when its type is right and AsSubqueryClause matches. A failing
            /// sub-result is returned unchanged rather than replaced by MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfTableContentsSourceOption)
                {
                    var cnp = (SfTableContentsSourceOption)compound;
                    var result = new MatchResult(true);
                    var curr = AsSubqueryClausePropMatcher.MatchCompound(cnp.AsSubqueryClause);
                    if (!curr.Success) { return curr; }
                    result = result.Combine(curr);
                    return result;

                }
                return MatchResult.Fail;

            }
            /// <summary>
            /// Relays each state the AsSubqueryClause sub-matcher produces from currBs. A node of
            /// any other type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is SfTableContentsSourceOption)
                {
                    var cnp = (SfTableContentsSourceOption)compound;
                    foreach (var tmp47_upd in AsSubqueryClausePropMatcher.MultiMatchCompound(cnp.AsSubqueryClause, result, ctxt))
                    {
                        result = tmp47_upd;
                        yield return result;
                    }

                }

            }
        }
    }
}
