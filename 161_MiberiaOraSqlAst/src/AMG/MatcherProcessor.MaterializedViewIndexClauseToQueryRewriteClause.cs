/*
 * Matchers that test Oracle materialized-view clause nodes against a pattern, one class per node
 * type, each holding the sub-matchers for that node's properties. Each matcher checks the node's
 * runtime type, passes each property to its sub-matcher in a fixed order, and chains the results.
 * Match gives one combined result and stops at the first failing property. MultiMatchCompound
 * lazily yields every result that extends the incoming state, threading each yielded result into
 * the next property's matcher. GenerateMatchinePattern writes the same structure as a textual
 * pattern, with each property's part supplied by its sub-matcher.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.RegularExpressions;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region MatcherGenerator
        #region OraConstraint
        public partial class OraMaterializedViewIndexClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields every match of the UsingIndexOrUsingNoIndex choice, each built on currBs; a
            /// node of another type, or a choice kind that differs from the sub-matcher's, yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is OraMaterializedViewIndexClause)
                {
                    OraMaterializedViewIndexClause other = (OraMaterializedViewIndexClause)compound;
                    // The node's choice kind must equal the kind the sub-matcher was built for, so
                    // a node holding the other alternative never reaches the sub-matcher.
                    if (other.UsingIndexOrUsingNoIndex.Kind == UsingIndexOrUsingNoIndexPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> subMatches;
                        // Kind 1 stores its value in Value1 and kind 2 in Value2, so the kind
                        // decides which property is handed to the sub-matcher.
                        if (other.UsingIndexOrUsingNoIndex.Kind == 1)
                        {
                            subMatches = UsingIndexOrUsingNoIndexPropMatcher.Matcher.MultiMatchCompound(other.UsingIndexOrUsingNoIndex.Value1, res, ctxt);
                        } else
                        {
                            // Any kind other than 1 or 2 has no value to match and ends the
                            // sequence empty.
                            if (other.UsingIndexOrUsingNoIndex.Kind != 2)
                            {
                                yield break;
                            }
                            subMatches = UsingIndexOrUsingNoIndexPropMatcher.Matcher.MultiMatchCompound(other.UsingIndexOrUsingNoIndex.Value2, res, ctxt);
                        }
                        // Each sub-result is passed through unchanged, so the number of results
                        // here equals the number the sub-matcher produces for the chosen value.
                        foreach (var subMatch in subMatches)
                        {
                            res = subMatch;
                            yield return res;
                        }
                    }
                }
            }
            /// <summary>
            /// The opening parentheses and ": (" are closed by the three final appends, so the
            /// sub-matcher's text must itself be balanced for the pattern to stay well formed.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraMaterializedViewIndexClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UsingIndexOrUsingNoIndex` :");
                UsingIndexOrUsingNoIndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a scoped table-reference constraint node by matching its only compound property,
        /// ScopeForConstraint, with the sub-matcher given at construction.
        /// </summary>
        public class OraMaterializedViewScopedTableRefConstraintMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set once in the constructor and used by all three methods, so it must not be null
            /// when any of them runs.
            /// </summary>
            private IMatcher ScopeForConstraintPropMatcher;

            public OraMaterializedViewScopedTableRefConstraintMatcher(IMatcher ScopeForConstraintPropMatcher)
            {
                this.ScopeForConstraintPropMatcher = ScopeForConstraintPropMatcher;
            }

            /// <summary>
            /// Starts from a successful empty result and merges in the property result, so the
            /// outcome succeeds only when the node type and ScopeForConstraint both match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraMaterializedViewScopedTableRefConstraint)
                {
                    IMatchResult res = new MatchResult(true);
                    OraMaterializedViewScopedTableRefConstraint other = (OraMaterializedViewScopedTableRefConstraint)compound;

                    // MatchCompound is used because ScopeForConstraint is a compound node rather
                    // than an atom.
                    IMatchResult subRes = ScopeForConstraintPropMatcher.MatchCompound(other.ScopeForConstraint);
                    // The failing sub-result itself is returned rather than MatchResult.Fail, so
                    // the caller sees the property's own failure.
                    if (!subRes.Success)
                        return subRes;
                    // Combine merges what the property match produced into the running result
                    // before it is returned.
                    res = res.Combine(subRes);
                    return res;
                } else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each result yielded by the sub-matcher already extends currBs, so it is yielded as
            /// is; a node of another type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is OraMaterializedViewScopedTableRefConstraint) {
                    OraMaterializedViewScopedTableRefConstraint other = (OraMaterializedViewScopedTableRefConstraint)compound;
                    // The sequence is lazy: the sub-matcher runs only as the caller enumerates,
                    // and stopping early skips any remaining alternatives.
                    foreach (var r0 in ScopeForConstraintPropMatcher.MultiMatchCompound(other.ScopeForConstraint, res, ctxt))
                    {
                        res = r0;
                        yield return res;
                    }
                }
            }

            /// <summary>
            /// Gives a pattern of the form (OraMaterializedViewScopedTableRefConstraint _:
            /// ((@`_.ScopeForConstraint` :P))), where P is whatever the sub-matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraMaterializedViewScopedTableRefConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ScopeForConstraint` :");
                ScopeForConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OF object-type clause node on its TypeName property, in the same shape as the
        /// scoped-constraint matcher above.
        /// </summary>
        public class OraOfObjectTypeClauseMatcher : BaseTypeMatcher
        {
            private IMatcher TypeNamePropMatcher;
            public OraOfObjectTypeClauseMatcher(IMatcher TypeNamePropMatcher)
            {
                this.TypeNamePropMatcher = TypeNamePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraOfObjectTypeClause)
                {
                    IMatchResult res = new MatchResult(true);
                    OraOfObjectTypeClause other = (OraOfObjectTypeClause)compound;

                    // TypeName is matched as a compound, so the sub-matcher must handle compound
                    // input.
                    IMatchResult subRes = TypeNamePropMatcher.MatchCompound(other.TypeName);
                    if (!subRes.Success)
                        return subRes;
                    res = res.Combine(subRes);
                    return res;
                } else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is OraOfObjectTypeClause) {
                    OraOfObjectTypeClause other = (OraOfObjectTypeClause)compound;
                    // Every binding the TypeName matcher finds is passed on, so a sub-matcher with
                    // two ways to match gives two results here.
                    foreach (var r0 in TypeNamePropMatcher.MultiMatchCompound(other.TypeName, res, ctxt))
                    {
                        res = r0;
                        yield return res;
                    }
                }
            }
            /// <summary>
            /// For example, if the sub-matcher appends X, the builder receives
            /// (OraOfObjectTypeClause _: ((@`_.TypeName` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOfObjectTypeClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an ON PREBUILT TABLE clause whose ReducedPrecision property is optional,
        /// checking presence as well as value.
        /// </summary>
        public class OraOnPrebuiltTableClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified says whether the pattern expects a ReducedPrecision value; it is compared
            /// with the node's HasValue in both match methods.
            /// </summary>
            private OptionMatcher ReducedPrecisionPropMatcher;

            public OraOnPrebuiltTableClauseMatcher(OptionMatcher ReducedPrecisionPropMatcher)
            {
                this.ReducedPrecisionPropMatcher = ReducedPrecisionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraOnPrebuiltTableClause)
                {
                    IMatchResult res = new MatchResult(true);
                    OraOnPrebuiltTableClause other = (OraOnPrebuiltTableClause)compound;

                    IMatchResult subRes;
                    // Only when both node and pattern have a value is the inner matcher run on
                    // that value.
                    if (other.ReducedPrecision.HasValue && ReducedPrecisionPropMatcher.Specified)
                    {
                        subRes = ReducedPrecisionPropMatcher.Matcher.MatchCompound(other.ReducedPrecision.Value);
                    }
                    else if (!other.ReducedPrecision.HasValue && !ReducedPrecisionPropMatcher.Specified)
                    {
                        // When neither side has a value the property counts as matched and adds
                        // nothing to the result.
                        subRes = new MatchResult(true);
                    }
                    else
                    {
                        // A value on one side only (node has one and pattern does not, or the
                        // reverse) fails the whole match.
                        subRes = MatchResult.Fail;
                    }

                    if (!subRes.Success)
                        return subRes;
                    res = res.Combine(subRes);
                    return res;
                } else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Follows the same three presence cases as Match but yields results: zero, the inner
            /// matcher's results, or just currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is OraOnPrebuiltTableClause)
                {
                    OraOnPrebuiltTableClause other = (OraOnPrebuiltTableClause)compound;
                    IEnumerable<IMatchResult> subMatches;
                    if (other.ReducedPrecision.HasValue && ReducedPrecisionPropMatcher.Specified)
                    {
                        subMatches = ReducedPrecisionPropMatcher.Matcher.MultiMatchCompound(other.ReducedPrecision.Value, res, ctxt);
                    } else if (!other.ReducedPrecision.HasValue && !ReducedPrecisionPropMatcher.Specified)
                    {
                        // With both sides empty the incoming state is yielded once unchanged, so
                        // the caller still gets exactly one result.
                        subMatches = MatchResult.SingleElementSequence(res);
                    } else
                    {
                        // Presence mismatch ends the sequence with no results, the multi-result
                        // form of failure.
                        yield break;
                    }
                    foreach (var r0 in subMatches)
                    {
                        res = r0;
                        yield return res;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOnPrebuiltTableClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ReducedPrecision` :");
                ReducedPrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node whose OnPrebuiltTableOrViewProps property holds one of two alternatives,
        /// chosen by its Kind.
        /// </summary>
        public class OraOnPrebuiltTableOrMaterializedViewPropsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The choice sub-matcher carries both the kind it expects and the matcher for that
            /// alternative's value.
            /// </summary>
            private ChoiceMatcher OnPrebuiltTableOrViewPropsPropMatcher;
            public OraOnPrebuiltTableOrMaterializedViewPropsMatcher(ChoiceMatcher OnPrebuiltTableOrViewPropsPropMatcher)
            {
                this.OnPrebuiltTableOrViewPropsPropMatcher = OnPrebuiltTableOrViewPropsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraOnPrebuiltTableOrMaterializedViewProps)
                {
                    IMatchResult res = new MatchResult(true);
                    OraOnPrebuiltTableOrMaterializedViewProps other = (OraOnPrebuiltTableOrMaterializedViewProps)compound;

                    IMatchResult subRes;
                    var r0 = other.OnPrebuiltTableOrViewProps;
                    // A node whose kind differs from the matcher's expected kind fails without
                    // running the inner matcher.
                    if (r0.Kind == OnPrebuiltTableOrViewPropsPropMatcher.Kind)
                    {
                        // For example, a node of kind 2 and a matcher of kind 2 match Value2; the
                        // same node against a kind-1 matcher fails before here.
                        if (r0.Kind == 1)
                        {
                            subRes = OnPrebuiltTableOrViewPropsPropMatcher.Matcher.MatchCompound(r0.Value1);
                        } else if (r0.Kind == 2)
                        {
                            subRes = OnPrebuiltTableOrViewPropsPropMatcher.Matcher.MatchCompound(r0.Value2);
                        } else
                        {
                            // Equal kinds outside 1 and 2 still fail, since there is no value slot
                            // to match.
                            subRes = MatchResult.Fail;
                        }
                    } else
                    {
                        subRes = MatchResult.Fail;
                    }

                    if (!subRes.Success)
                        return subRes;
                    res = res.Combine(subRes);
                    return res;
                } else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is OraOnPrebuiltTableOrMaterializedViewProps)
                {
                    OraOnPrebuiltTableOrMaterializedViewProps other = (OraOnPrebuiltTableOrMaterializedViewProps)compound;
                    var r1 = other.OnPrebuiltTableOrViewProps;
                    // Same kind check as in Match; a mismatch drops through and the iterator ends
                    // empty.
                    if (r1.Kind == OnPrebuiltTableOrViewPropsPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> subMatches;
                        if (r1.Kind == 1)
                        {
                            subMatches = OnPrebuiltTableOrViewPropsPropMatcher.Matcher.MultiMatchCompound(r1.Value1, res, ctxt);
                        } else if (r1.Kind == 2)
                        {
                            subMatches = OnPrebuiltTableOrViewPropsPropMatcher.Matcher.MultiMatchCompound(r1.Value2, res, ctxt);
                        } else
                        {
                            // An unknown kind ends the sequence with no results, like the Fail
                            // branch in Match.
                            yield break;
                        }
                        foreach (var r0 in subMatches)
                        {
                            res = r0;
                            yield return res;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOnPrebuiltTableOrMaterializedViewProps _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnPrebuiltTableOrViewProps` :");
                OnPrebuiltTableOrViewPropsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node on its EnableDisableKeyword property, which is an atom rather than a
        /// compound node.
        /// </summary>
        public class OraOnQueryComputationClauseMatcher : BaseTypeMatcher
        {
            private IMatcher EnableDisableKeywordPropMatcher;
            public OraOnQueryComputationClauseMatcher(IMatcher EnableDisableKeywordPropMatcher)
            {
                this.EnableDisableKeywordPropMatcher = EnableDisableKeywordPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraOnQueryComputationClause)
                {
                    IMatchResult res = new MatchResult(true);
                    OraOnQueryComputationClause other = (OraOnQueryComputationClause)compound;

                    // MatchAtom is used since the keyword is a leaf value; the sub-matcher must
                    // accept atoms.
                    IMatchResult subRes = EnableDisableKeywordPropMatcher.MatchAtom(other.EnableDisableKeyword);
                    if (!subRes.Success)
                        return subRes;
                    res = res.Combine(subRes);
                    return res;
                } else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is OraOnQueryComputationClause) {
                    OraOnQueryComputationClause other = (OraOnQueryComputationClause)compound;
                    // MultiMatchAtom gives each way the keyword matches, each built on the
                    // incoming state.
                    foreach (var r0 in EnableDisableKeywordPropMatcher.MultiMatchAtom(other.EnableDisableKeyword, res, ctxt))
                    {
                        res = r0;
                        yield return res;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOnQueryComputationClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EnableDisableKeyword` :");
                EnableDisableKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node with three properties in fixed order: an optional
        /// PhysicalPropertiesStart, a sequence of SqlClause items in Properties, and an optional
        /// BuildClause.
        /// </summary>
        public class OraPhysicalAndMaterializedViewPropertiesMatcher : BaseTypeMatcher
        {
            private OptionMatcher PhysicalPropertiesStartPropMatcher;
            /// <summary>
            /// A sequence matcher, called with a start index so it can match the Properties list
            /// from the front.
            /// </summary>
            private ISeqMatcher<SqlClause> PropertiesPropMatcher;
            private OptionMatcher BuildClausePropMatcher;

            public OraPhysicalAndMaterializedViewPropertiesMatcher(OptionMatcher PhysicalPropertiesStartPropMatcher, ISeqMatcher<SqlClause> PropertiesPropMatcher, OptionMatcher BuildClausePropMatcher)
            {
                this.PhysicalPropertiesStartPropMatcher = PhysicalPropertiesStartPropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.BuildClausePropMatcher = BuildClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPhysicalAndMaterializedViewProperties)
                {
                    IMatchResult res = new MatchResult(true);
                    OraPhysicalAndMaterializedViewProperties other = (OraPhysicalAndMaterializedViewProperties)compound;

                    IMatchResult subRes;
                    // The optional start property follows the same rule as other options here:
                    // both present runs the matcher, both absent succeeds, one-sided fails.
                    if (other.PhysicalPropertiesStart.HasValue && PhysicalPropertiesStartPropMatcher.Specified)
                    {
                        subRes = PhysicalPropertiesStartPropMatcher.Matcher.MatchCompound(other.PhysicalPropertiesStart.Value);
                    }
                    else if (!other.PhysicalPropertiesStart.HasValue && !PhysicalPropertiesStartPropMatcher.Specified)
                    {
                        subRes = new MatchResult(true);
                    }
                    else
                    {
                        subRes = MatchResult.Fail;
                    }

                    if (!subRes.Success)
                        return subRes;
                    res = res.Combine(subRes);
                    // Properties is matched from index 0, after the start property has succeeded;
                    // a failure here returns before BuildClause is examined.
                    subRes = PropertiesPropMatcher.Match(0, other.Properties);
                    if (!subRes.Success)
                        return subRes;
                    res = res.Combine(subRes);

                    // BuildClause is checked last; with both sides absent it adds an empty
                    // success, so a node with no build clause matches a pattern without one.
                    if (other.BuildClause.HasValue && BuildClausePropMatcher.Specified)
                    {
                        subRes = BuildClausePropMatcher.Matcher.MatchCompound(other.BuildClause.Value);
                    }
                    else if (!other.BuildClause.HasValue && !BuildClausePropMatcher.Specified)
                    {
                        subRes = new MatchResult(true);
                    }
                    else
                    {
                        subRes = MatchResult.Fail;
                    }

                    if (!subRes.Success)
                        return subRes;
                    res = res.Combine(subRes);
                    return res;
                } else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Matches the three properties in order with backtracking: every start result is tried
            /// with every Properties result, and each pair with every BuildClause result, so the
            /// result count is the product of the counts at each step.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is OraPhysicalAndMaterializedViewProperties)
                {
                    OraPhysicalAndMaterializedViewProperties other = (OraPhysicalAndMaterializedViewProperties)compound;
                    IEnumerable<IMatchResult> subMatches;
                    // A null here marks the one-sided presence case, which is tested just below to
                    // end the iteration.
                    subMatches = (other.PhysicalPropertiesStart.HasValue && PhysicalPropertiesStartPropMatcher.Specified)
                        ? PhysicalPropertiesStartPropMatcher.Matcher.MultiMatchCompound(other.PhysicalPropertiesStart.Value, res, ctxt)
                        : (!other.PhysicalPropertiesStart.HasValue && !PhysicalPropertiesStartPropMatcher.Specified)
                            ? MatchResult.SingleElementSequence(res)
                            : null;

                    // Presence mismatch on the start property gives no results at all.
                    if (subMatches == null)
                    {
                        yield break;
                    }
                    // res is reset to each start result before the Properties matcher is called,
                    // so each branch starts from its own state rather than one left by an earlier
                    // branch.
                    foreach (var r0 in subMatches)
                    {
                        res = r0;
                        // The sequence matcher may yield several results for one list, for
                        // instance when a sub-pattern can consume a different number of items, and
                        // each is carried on separately.
                        foreach (var r1 in PropertiesPropMatcher.MultiMatch(0, other.Properties, res, ctxt))
                        {
                            res = r1;
                            IEnumerable<IMatchResult> subSuffixMatches;
                            // The BuildClause check depends only on the node and the matcher, not
                            // on earlier results, so it gives the same case on every pass.
                            subSuffixMatches = (other.BuildClause.HasValue && BuildClausePropMatcher.Specified)
                                ? BuildClausePropMatcher.Matcher.MultiMatchCompound(other.BuildClause.Value, res, ctxt)
                                : (!other.BuildClause.HasValue && !BuildClausePropMatcher.Specified)
                                    ? MatchResult.SingleElementSequence(res)
                                    : null;

                            // Because that case is fixed, reaching this break on the first pass
                            // ends the whole iteration, including all remaining start and
                            // Properties branches.
                            if (subSuffixMatches == null)
                            {
                                yield break;
                            }
                            // Each BuildClause result already holds the start and Properties
                            // bindings, so it is yielded as the final result for this branch.
                            foreach (var suffixRes in subSuffixMatches)
                            {
                                res = suffixRes;
                                yield return res;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Property parts are joined by &amp;, for example
            /// (OraPhysicalAndMaterializedViewProperties _: ((@`_.PhysicalPropertiesStart`
            /// :A)&amp;(@`_.Properties` :B)&amp;(@`_.BuildClause` :C))) with A, B and C from the
            /// sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPhysicalAndMaterializedViewProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PhysicalPropertiesStart` :");
                PhysicalPropertiesStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BuildClause` :");
                BuildClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraQueryRewriteClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the QUERY REWRITE clause's EnableDisable property, which is handled as an
            /// atom.
            /// </summary>
            private IMatcher EnableDisablePropMatcher;
            public OraQueryRewriteClauseMatcher(IMatcher EnableDisablePropMatcher)
            {
                this.EnableDisablePropMatcher = EnableDisablePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraQueryRewriteClause)
                {
                    IMatchResult res = new MatchResult(true);
                    OraQueryRewriteClause other = (OraQueryRewriteClause)compound;

                    // The match succeeds only if the node is an OraQueryRewriteClause and its
                    // EnableDisable atom matches; a failing atom result is returned as is.
                    IMatchResult subRes = EnableDisablePropMatcher.MatchAtom(other.EnableDisable);
                    if (!subRes.Success)
                        return subRes;
                    res = res.Combine(subRes);
                    return res;
                } else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields each match of the EnableDisable atom built on currBs, or nothing when the
            /// node is of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult res = currBs;
                if (compound is OraQueryRewriteClause) {
                    OraQueryRewriteClause other = (OraQueryRewriteClause)compound;
                    foreach (var r0 in EnableDisablePropMatcher.MultiMatchAtom(other.EnableDisable, res, ctxt))
                    {
                        res = r0;
                        yield return res;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
