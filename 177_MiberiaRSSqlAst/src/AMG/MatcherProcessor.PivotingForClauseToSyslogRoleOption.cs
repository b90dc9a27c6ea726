/*
 * Matchers that each test one AST node type against a pattern built from per-field sub-matchers
 * passed to their constructors. Each matcher offers three entry points that share only those
 * sub-matcher fields. Match checks a node once and stops at the first field that fails.
 * MultiMatchCompound threads a binding state through the fields and yields every combination the
 * sub-matchers allow. GenerateMatchinePattern writes a textual form of the same pattern by
 * recursing into the sub-matchers. All three visit fields in the same order, OptionMatcher fields
 * pass only when the node's optional value and the matcher's Specified flag agree, and sequence
 * fields are matched from index 0.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.RS.Sql.Ast.AMG
{
    using System.Text;

    partial class MatcherProcessor
    {
        public partial class RSAutoRefreshMaterializedOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Starts from a successful result and combines the field's result into it. If the
            /// field fails, that field's own result is returned, so callers see the sub-matcher's
            /// failure rather than MatchResult.Fail. A node of any other type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSAutoRefreshMaterializedOption target)
                {
                    var result = new MatchResult(true);
                    var propResult = YesOrNoPropMatcher.MatchAtom(target.YesOrNo);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Lazily yields one binding state for each way YesOrNoPropMatcher can match, each
            /// state built on currBs. A node of another type yields an empty sequence rather than a
            /// failure value, so callers must read "no results" as "no match".
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSAutoRefreshMaterializedOption target)
                {
                    foreach (var br1 in YesOrNoPropMatcher.MultiMatchAtom(target.YesOrNo, bs, ctxt))
                    {
                        // bs is replaced by the sub-matcher's state before yielding, so each
                        // yielded result carries whatever that branch bound.
                        bs = br1;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes the node type with the placeholder name _, then the field as @`_.YesOrNo` :
            /// followed by the sub-matcher's own pattern. With a sub-pattern P the output is
            /// (RSAutoRefreshMaterializedOption _: ((@`_.YesOrNo` :P))). The three closing
            /// parentheses close the field group, the field list and the whole node.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSAutoRefreshMaterializedOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.YesOrNo` :");
                YesOrNoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches RSPivotingForClause by its Column field only. The Column sub-matcher is supplied
        /// by the caller and is not checked for null.
        /// </summary>
        public class RSPivotingForClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for Column, set once in the constructor and shared by Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            private IMatcher ColumnPropMatcher;

            public RSPivotingForClauseMatcher(IMatcher ColumnPropMatcher)
            {
                this.ColumnPropMatcher = ColumnPropMatcher;
            }

            /// <summary>
            /// Column is matched as a compound node. A failing Column result is returned as is, and
            /// a non-RSPivotingForClause node gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSPivotingForClause target)
                {
                    var result = new MatchResult(true);
                    var propResult = ColumnPropMatcher.MatchCompound(target.Column);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one state per Column match, each extending currBs. It yields nothing for a
            /// node of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSPivotingForClause target)
                {
                    foreach (var br1 in ColumnPropMatcher.MultiMatchCompound(target.Column, bs, ctxt))
                    {
                        bs = br1;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// For a Column sub-pattern P this writes (RSPivotingForClause _: ((@`_.Column` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSPivotingForClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches RSPivotingInClause by its PivotBody, a sequence of SqlExpr nodes handled by a
        /// sequence matcher rather than a single-node matcher.
        /// </summary>
        public class RSPivotingInClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the PivotBody elements, fixed at construction.
            /// </summary>
            private ISeqMatcher<SqlExpr> PivotBodyPropMatcher;

            public RSPivotingInClauseMatcher(ISeqMatcher<SqlExpr> PivotBodyPropMatcher)
            {
                this.PivotBodyPropMatcher = PivotBodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSPivotingInClause target)
                {
                    var result = new MatchResult(true);
                    // The sequence matcher is started at position 0, so it is applied from
                    // PivotBody's first element. Its failure result is returned unchanged.
                    var propResult = PivotBodyPropMatcher.Match(0, target.PivotBody);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSPivotingInClause target)
                {
                    // Each state the sequence matcher produces from position 0 is yielded in turn,
                    // extending currBs. A node of another type yields nothing.
                    foreach (var br1 in PivotBodyPropMatcher.MultiMatch(0, target.PivotBody, bs, ctxt))
                    {
                        bs = br1;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// The sequence matcher writes its own pattern text inside the @`_.PivotBody` group.
            /// The wrapper is the same as for the single-field matchers above.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSPivotingInClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PivotBody` :");
                PivotBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches RSPivotUnpivotBody on three compound fields, ExpressionAlias, ForClause and
        /// InClause, each with its own sub-matcher.
        /// </summary>
        public class RSPivotUnpivotBodyMatcher : BaseTypeMatcher
        {
            private IMatcher ExpressionAliasPropMatcher;
            private IMatcher ForClausePropMatcher;
            private IMatcher InClausePropMatcher;

            public RSPivotUnpivotBodyMatcher(IMatcher ExpressionAliasPropMatcher, IMatcher ForClausePropMatcher, IMatcher InClausePropMatcher)
            {
                this.ExpressionAliasPropMatcher = ExpressionAliasPropMatcher;
                this.ForClausePropMatcher = ForClausePropMatcher;
                this.InClausePropMatcher = InClausePropMatcher;
            }

            /// <summary>
            /// Fields are checked in the order ExpressionAlias, ForClause, InClause, and the first
            /// failure is returned at once. For example, if ForClause fails, InClause is never
            /// examined and the caller gets ForClause's result. A full success combines all three
            /// results into the one started as true.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSPivotUnpivotBody target)
                {
                    var result = new MatchResult(true);
                    var propResult = ExpressionAliasPropMatcher.MatchCompound(target.ExpressionAlias);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    propResult = ForClausePropMatcher.MatchCompound(target.ForClause);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    propResult = InClausePropMatcher.MatchCompound(target.InClause);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// The nested loops backtrack over the fields. Every state from ExpressionAlias is fed
            /// into ForClause, and every state from that into InClause. If ExpressionAlias gives 2
            /// states, ForClause gives 3 for each, and InClause 1 for each, then 2 × 3 × 1 = 6
            /// states are yielded. Any field with no matches for a branch prunes that branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSPivotUnpivotBody target)
                {
                    foreach (var br1 in ExpressionAliasPropMatcher.MultiMatchCompound(target.ExpressionAlias, bs, ctxt))
                    {
                        bs = br1;
                        foreach (var br2 in ForClausePropMatcher.MultiMatchCompound(target.ForClause, bs, ctxt))
                        {
                            bs = br2;
                            // InClause is matched against the state left by ForClause, so bindings
                            // made by the earlier fields are visible to this matcher through bs.
                            foreach (var br3 in InClausePropMatcher.MultiMatchCompound(target.InClause, bs, ctxt))
                            {
                                bs = br3;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSPivotUnpivotBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExpressionAlias` :");
                ExpressionAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForClause` :");
                ForClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InClause` :");
                InClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches RSPivotUnPivotQuery on four fields in this order: a compound TableOrQuery, an
        /// atom keyword, an optional NullInclusion, and a sequence of table-factor Options.
        /// </summary>
        public class RSPivotUnPivotQueryMatcher : BaseTypeMatcher
        {
            private IMatcher TableOrQueryPropMatcher;
            private IMatcher PivotUnpivotkeywordPropMatcher;
            /// <summary>
            /// Optional-field matcher. Its Specified flag says whether the pattern expects a
            /// NullInclusion value, and its Matcher is used only when both sides have one.
            /// </summary>
            private OptionMatcher NullInclusionPropMatcher;
            private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

            public RSPivotUnPivotQueryMatcher(IMatcher TableOrQueryPropMatcher, IMatcher PivotUnpivotkeywordPropMatcher, OptionMatcher NullInclusionPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.TableOrQueryPropMatcher = TableOrQueryPropMatcher;
                this.PivotUnpivotkeywordPropMatcher = PivotUnpivotkeywordPropMatcher;
                this.NullInclusionPropMatcher = NullInclusionPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSPivotUnPivotQuery target)
                {
                    var result = new MatchResult(true);
                    // TableOrQuery is matched first; its failure ends the match before the keyword
                    // is looked at.
                    var propResult = TableOrQueryPropMatcher.MatchCompound(target.TableOrQuery);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // The pivot/unpivot keyword is compared as an atom, not as a compound node.
                    propResult = PivotUnpivotkeywordPropMatcher.MatchAtom(target.PivotUnpivotkeyword);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // There are three cases. A value with Specified set delegates to the inner
                    // matcher. No value with Specified unset succeeds without binding anything.
                    // Any mismatch fails, for example a query that has a NullInclusion value
                    // tested against a pattern whose NullInclusion is not specified.
                    if (target.NullInclusion.HasValue && NullInclusionPropMatcher.Specified)
                        propResult = NullInclusionPropMatcher.Matcher.MatchCompound(target.NullInclusion.Value);
                    else if (!target.NullInclusion.HasValue && !NullInclusionPropMatcher.Specified)
                        propResult = new MatchResult(true);
                    else propResult = MatchResult.Fail;
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // Options is matched as a sequence from index 0. It is checked last, so its
                    // result only matters once the first three fields have passed.
                    propResult = OptionsPropMatcher.Match(0, target.Options);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSPivotUnPivotQuery target)
                {
                    foreach (var br1 in TableOrQueryPropMatcher.MultiMatchCompound(target.TableOrQuery, bs, ctxt))
                    {
                        bs = br1;
                        foreach (var br2 in PivotUnpivotkeywordPropMatcher.MultiMatchAtom(target.PivotUnpivotkeyword, bs, ctxt))
                        {
                            bs = br2;
                            // Holds the states for NullInclusion in this branch. It is either the
                            // inner matcher's states or just the current state when both sides
                            // leave the field out.
                            IEnumerable<IMatchResult> collector553;
                            // This test depends only on the node and the matcher, never on bs. So
                            // a mismatch has the same outcome on every branch, and yield break
                            // ends the whole enumeration with no results, which matches Match
                            // returning failure.
                            if (target.NullInclusion.HasValue && NullInclusionPropMatcher.Specified)
                                collector553 = NullInclusionPropMatcher.Matcher.MultiMatchCompound(target.NullInclusion.Value, bs, ctxt);
                            else if (!target.NullInclusion.HasValue && !NullInclusionPropMatcher.Specified)
                                collector553 = MatchResult.SingleElementSequence(bs);
                            else
                                yield break;
                            // Each NullInclusion state, including the passed-through one when the
                            // field is absent on both sides, is handed on to the Options sequence
                            // matcher.
                            foreach (var br3 in collector553)
                            {
                                bs = br3;
                                // Options starts at index 0 from the state built by the three
                                // earlier fields. Every way it matches yields one final state.
                                foreach (var br4 in OptionsPropMatcher.MultiMatch(0, target.Options, bs, ctxt))
                                {
                                    bs = br4;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes four &amp;-joined field groups in match order. NullInclusion's text comes
            /// from the OptionMatcher itself, so how an unspecified field appears is up to that
            /// class.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSPivotUnPivotQuery _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableOrQuery` :");
                TableOrQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PivotUnpivotkeyword` :");
                PivotUnpivotkeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NullInclusion` :");
                NullInclusionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches RSUnpivotObjectClause on five fields: an optional atom Unpivot, compound
        /// Expression and AsClause, an optional compound AttributeAlias, and an Options sequence.
        /// </summary>
        public class RSUnpivotObjectClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher for the Unpivot atom. Only its Specified flag is consulted when the
            /// node has no Unpivot value.
            /// </summary>
            private OptionMatcher UnpivotPropMatcher;
            private IMatcher ExpressionPropMatcher;
            private IMatcher AsClausePropMatcher;
            /// <summary>
            /// Optional matcher for AttributeAlias, following the same presence-must-agree rule as
            /// Unpivot.
            /// </summary>
            private OptionMatcher AttributeAliasPropMatcher;
            private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

            public RSUnpivotObjectClauseMatcher(OptionMatcher UnpivotPropMatcher, IMatcher ExpressionPropMatcher, IMatcher AsClausePropMatcher, OptionMatcher AttributeAliasPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.UnpivotPropMatcher = UnpivotPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
                this.AsClausePropMatcher = AsClausePropMatcher;
                this.AttributeAliasPropMatcher = AttributeAliasPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSUnpivotObjectClause target)
                {
                    var result = new MatchResult(true);
                    // Declared without a value because the first field is optional and its result
                    // is picked by the branch below.
                    IMatchResult propResult;
                    // Unpivot is compared as an atom through the inner matcher only when both the
                    // node and the pattern have it. Both absent passes, and either one alone fails
                    // before any other field is checked.
                    if (target.Unpivot.HasValue && UnpivotPropMatcher.Specified)
                        propResult = UnpivotPropMatcher.Matcher.MatchAtom(target.Unpivot.Value);
                    else if (!target.Unpivot.HasValue && !UnpivotPropMatcher.Specified)
                        propResult = new MatchResult(true);
                    else propResult = MatchResult.Fail;
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // Expression and then AsClause are required compound fields, each returning
                    // its own failure result at once.
                    propResult = ExpressionPropMatcher.MatchCompound(target.Expression);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    propResult = AsClausePropMatcher.MatchCompound(target.AsClause);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // AttributeAlias uses the same three-way rule. For example, a clause without
                    // an alias matches a pattern whose AttributeAlias is unspecified, but not one
                    // that specifies it.
                    if (target.AttributeAlias.HasValue && AttributeAliasPropMatcher.Specified)
                        propResult = AttributeAliasPropMatcher.Matcher.MatchCompound(target.AttributeAlias.Value);
                    else if (!target.AttributeAlias.HasValue && !AttributeAliasPropMatcher.Specified)
                        propResult = new MatchResult(true);
                    else propResult = MatchResult.Fail;
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // The Options sequence is matched from index 0 last, after all four earlier
                    // fields have succeeded.
                    propResult = OptionsPropMatcher.Match(0, target.Options);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSUnpivotObjectClause target)
                {
                    // Holds the starting states for Unpivot. This check runs before any loop, so a
                    // presence mismatch yields nothing without trying the other fields.
                    IEnumerable<IMatchResult> collector534;
                    if (target.Unpivot.HasValue && UnpivotPropMatcher.Specified)
                        collector534 = UnpivotPropMatcher.Matcher.MultiMatchAtom(target.Unpivot.Value, bs, ctxt);
                    else if (!target.Unpivot.HasValue && !UnpivotPropMatcher.Specified)
                        collector534 = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var br1 in collector534)
                    {
                        bs = br1;
                        // Expression and AsClause each extend every state from the previous step,
                        // multiplying the branches as in the nested loops of the body matcher.
                        foreach (var br2 in ExpressionPropMatcher.MultiMatchCompound(target.Expression, bs, ctxt))
                        {
                            bs = br2;
                            foreach (var br3 in AsClausePropMatcher.MultiMatchCompound(target.AsClause, bs, ctxt))
                            {
                                bs = br3;
                                IEnumerable<IMatchResult> collector535;
                                // This presence test sits inside the Expression and AsClause loops
                                // but does not depend on bs. A mismatch therefore stops all
                                // enumeration the first time it is reached, after one Expression
                                // and AsClause state has been tried.
                                if (target.AttributeAlias.HasValue && AttributeAliasPropMatcher.Specified)
                                    collector535 = AttributeAliasPropMatcher.Matcher.MultiMatchCompound(target.AttributeAlias.Value, bs, ctxt);
                                else if (!target.AttributeAlias.HasValue && !AttributeAliasPropMatcher.Specified)
                                    collector535 = MatchResult.SingleElementSequence(bs);
                                else
                                    yield break;
                                foreach (var br4 in collector535)
                                {
                                    bs = br4;
                                    // Each completed state from Options, started at index 0, is
                                    // yielded as one full match of the clause.
                                    foreach (var br5 in OptionsPropMatcher.MultiMatch(0, target.Options, bs, ctxt))
                                    {
                                        bs = br5;
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes five &amp;-joined field groups in the order used for matching. Both optional
            /// fields delegate their text to their OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSUnpivotObjectClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Unpivot` :");
                UnpivotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsClause` :");
                AsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AttributeAlias` :");
                AttributeAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches RSExternalIdRoleOption by its Name field as a compound node, with the same
        /// single-field shape as the pivoting-for matcher.
        /// </summary>
        public class RSExternalIdRoleOptionMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            public RSExternalIdRoleOptionMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// The Name result is returned directly when it fails. A node of another type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSExternalIdRoleOption target)
                {
                    var result = new MatchResult(true);
                    var propResult = NamePropMatcher.MatchCompound(target.Name);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one state per way Name matches on top of currBs, and nothing for other node
            /// types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSExternalIdRoleOption target)
                {
                    foreach (var br1 in NamePropMatcher.MultiMatchCompound(target.Name, bs, ctxt))
                    {
                        bs = br1;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// For a Name sub-pattern P this writes (RSExternalIdRoleOption _: ((@`_.Name` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSExternalIdRoleOption _");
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
        /// Matches RSSessionTimeoutRoleOption by a compound Name field. Its code has the same shape
        /// as the external-id matcher, so the two differ only in the node type they accept.
        /// </summary>
        public class RSSessionTimeoutRoleOptionMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            public RSSessionTimeoutRoleOptionMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Only an RSSessionTimeoutRoleOption node can succeed, and success depends entirely on
            /// NamePropMatcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is RSSessionTimeoutRoleOption target)
                {
                    var result = new MatchResult(true);
                    var propResult = NamePropMatcher.MatchCompound(target.Name);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    return result;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Each Name match becomes one yielded state. A wrong node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is RSSessionTimeoutRoleOption target)
                {
                    foreach (var br1 in NamePropMatcher.MultiMatchCompound(target.Name, bs, ctxt))
                    {
                        bs = br1;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Same wrapper as the other single-field matchers, with RSSessionTimeoutRoleOption as
            /// the type name.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("RSSessionTimeoutRoleOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class RSSyslogRoleOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the RestrictedOrUnrestricted field of the syslog role option.
            /// </summary>
            private IMatcher RestrictedOrUnrestrictedPropMatcher;

            /// <summary>
            /// Stores the sub-matcher without checking it; it is supplied by the caller, as in the
            /// other matchers.
            /// </summary>
            public RSSyslogRoleOptionMatcher(IMatcher RestrictedOrUnrestrictedPropMatcher)
            {
                this.RestrictedOrUnrestrictedPropMatcher = RestrictedOrUnrestrictedPropMatcher;
            }
        }
    }
}
