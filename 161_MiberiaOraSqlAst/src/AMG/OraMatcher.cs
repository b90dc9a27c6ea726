/*
 * Matchers for the Ora* AST node types, each nested in MatcherProcessor and built from
 * sub-matchers for the node's properties. Each matcher first checks the compound's runtime type,
 * then tests the properties in a fixed order. Match stops at the first failing property and folds
 * each success into an accumulated result with Combine. MultiMatchCompound lazily chains nested
 * enumerations, so that each state one property matcher produces becomes the starting state for
 * the next property. Choice properties must agree in Kind with their ChoiceMatcher, optional ones
 * must agree in presence with their OptionMatcher, and GenerateMatchinePattern writes the same
 * structure as bracketed pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraBoundaryPrecedingFollowingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields every match state reachable by matching the PrecedingValue choice property
            /// from currBs. A compound of another type, or a choice whose Kind differs from the
            /// matcher's, yields nothing at all.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var at = currBs;
                if (compound is OraBoundaryPrecedingFollowing rCompound0_)
                {
                    // The value's Kind must equal the Kind the ChoiceMatcher was built for. A
                    // mismatch ends the enumeration empty; the other alternative is never tried.
                    if (rCompound0_.PrecedingValue.Kind == PrecedingValuePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> r0_;
                        // Kind1 values go through MultiMatchAtom and Kind2 values through
                        // MultiMatchCompound, so the single inner matcher must accept both an atom
                        // and a compound.
                        if (rCompound0_.PrecedingValue.Kind == ChoiceKind.Kind1)
                        {
                            r0_ = PrecedingValuePropMatcher.Matcher.MultiMatchAtom(rCompound0_.PrecedingValue.Value1, at, ctxt);
                        }
                        else if (rCompound0_.PrecedingValue.Kind == ChoiceKind.Kind2)
                        {
                            r0_ = PrecedingValuePropMatcher.Matcher.MultiMatchCompound(rCompound0_.PrecedingValue.Value2, at, ctxt);
                        }
                        else { yield break; }
                        // Each state from the property matcher is yielded as it is, because there
                        // is no further property to chain after this one.
                        foreach (var r0x0_ in r0_) { at = r0x0_; yield return at; }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraBoundaryPrecedingFollowing _: ((@`_.PrecedingValue` :P)))", where P is
            /// whatever the choice matcher appends. The binding name _ and the @`_.Prop` path form
            /// recur in every pattern this file writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                {
                    builder.Append("(");
                    builder.Append("OraBoundaryPrecedingFollowing");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.PrecedingValue`");
                    builder.Append(" ");
                    builder.Append(":");
                    // The nested matcher appends straight into the same builder, so its text lands
                    // between this property's brackets. Moving the call would break the bracket
                    // nesting.
                    PrecedingValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches an OraBoundaryUnboundedFollowing node by passing its single UnboundedFollowing
        /// property to an injected matcher.
        /// </summary>
        public class OraBoundaryUnboundedFollowingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set once by the constructor and used by Match, MultiMatchCompound and
            /// GenerateMatchinePattern alike.
            /// </summary>
            private IMatcher UnboundedFollowingPropMatcher;

            public OraBoundaryUnboundedFollowingMatcher(IMatcher UnboundedFollowingPropMatcher)
            {
                this.UnboundedFollowingPropMatcher = UnboundedFollowingPropMatcher;
            }

            /// <summary>
            /// When the property fails, Match returns the sub-matcher's own failing result rather
            /// than MatchResult.Fail, so the caller sees the failure exactly as it was produced. A
            /// compound of another type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraBoundaryUnboundedFollowing rCompound0_)
                {
                    // Seed result that starts as a success; each passing property result is folded
                    // into it with Combine.
                    var rRes0_ = new MatchResult(true);
                    var r0_ = UnboundedFollowingPropMatcher.MatchCompound(rCompound0_.UnboundedFollowing);
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    return rRes0_;

                }
                else { return MatchResult.Fail; }

            }

            /// <summary>
            /// Enumerates the property matcher's states starting from currBs and yields each one at
            /// once. A node of the wrong type yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var at = currBs;
                if (compound is OraBoundaryUnboundedFollowing rCompound0_)
                {
                    {
                        foreach (var r0_ in UnboundedFollowingPropMatcher.MultiMatchCompound(rCompound0_.UnboundedFollowing, at, ctxt))
                        { at = r0_; yield return at; }
                    }
                }

            }

            /// <summary>
            /// Produces "(OraBoundaryUnboundedFollowing _: ((@`_.UnboundedFollowing` :U)))", with U
            /// written by the property matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                {
                    builder.Append("(");
                    builder.Append("OraBoundaryUnboundedFollowing");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.UnboundedFollowing`");
                    builder.Append(" ");
                    builder.Append(":");
                    UnboundedFollowingPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches any OraCurrentMember node. No property is checked, so the node type alone
        /// decides the outcome.
        /// </summary>
        public class OraCurrentMemberMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraCurrentMember rCompound0_)
                {

                    // There are no property results to combine, so a bare success is returned.
                    return new MatchResult(true);
                }
                else { return MatchResult.Fail; }

            }

            /// <summary>
            /// Yields the incoming state exactly once and unchanged, because matching a node with
            /// no checked properties adds nothing to it; any other type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var at = currBs;
                if (compound is OraCurrentMember rCompound0_)
                {

                    yield return at;
                }
                else { yield break; }

            }

            /// <summary>
            /// Produces just "(OraCurrentMember _)", with no ": (...)" property section, since
            /// there are no properties to describe.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                {
                    builder.Append("(");
                    builder.Append("OraCurrentMember");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches an OraFollowingBoundary node, whose FollowingValue and PrecedingEnd properties
        /// are both two-way choices.
        /// </summary>
        public class OraFollowingBoundaryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each ChoiceMatcher carries the Kind it accepts and a Matcher for the value of that
            /// Kind.
            /// </summary>
            private ChoiceMatcher FollowingValuePropMatcher;
            private ChoiceMatcher PrecedingEndPropMatcher;

            public OraFollowingBoundaryMatcher(ChoiceMatcher FollowingValuePropMatcher, ChoiceMatcher PrecedingEndPropMatcher)
            {
                this.FollowingValuePropMatcher = FollowingValuePropMatcher;
                this.PrecedingEndPropMatcher = PrecedingEndPropMatcher;
            }
            /// <summary>
            /// FollowingValue is checked before PrecedingEnd. If FollowingValue fails, its result
            /// is returned and PrecedingEnd is never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraFollowingBoundary rCompound0_)
                {
                    var rRes0_ = new MatchResult(true);
                    IMatchResult r0_;
                    // A Kind other than the one the ChoiceMatcher expects counts as a failure,
                    // even if the other alternative could have matched.
                    if (rCompound0_.FollowingValue.Kind == FollowingValuePropMatcher.Kind)
                    {
                        if (rCompound0_.FollowingValue.Kind == ChoiceKind.Kind1)
                        {
                            // Both alternatives are matched as compounds here, unlike the
                            // atom/compound split used for PrecedingValue in
                            // OraBoundaryPrecedingFollowingMatcher.
                            r0_ = FollowingValuePropMatcher.Matcher.MatchCompound(rCompound0_.FollowingValue.Value1);
                        }
                        else if (rCompound0_.FollowingValue.Kind == ChoiceKind.Kind2)
                        {
                            r0_ = FollowingValuePropMatcher.Matcher.MatchCompound(rCompound0_.FollowingValue.Value2);
                        }
                        else
                        {
                            // Reached only when the Kind equals the matcher's Kind but is neither
                            // Kind1 nor Kind2; such a value is treated as a failure.
                            r0_ = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        r0_ = MatchResult.Fail;
                    }
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    // r0_ is reused for the second property, which is safe because the first
                    // result has already been folded into rRes0_.
                    if (rCompound0_.PrecedingEnd.Kind == PrecedingEndPropMatcher.Kind)
                    {
                        if (rCompound0_.PrecedingEnd.Kind == ChoiceKind.Kind1)
                        {
                            r0_ = PrecedingEndPropMatcher.Matcher.MatchCompound(rCompound0_.PrecedingEnd.Value1);
                        }
                        else if (rCompound0_.PrecedingEnd.Kind == ChoiceKind.Kind2)
                        {
                            r0_ = PrecedingEndPropMatcher.Matcher.MatchCompound(rCompound0_.PrecedingEnd.Value2);
                        }
                        else
                        {
                            r0_ = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        r0_ = MatchResult.Fail;
                    }
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    return rRes0_;

                }
                else { return MatchResult.Fail; }

            }

            /// <summary>
            /// For each state FollowingValue produces, PrecedingEnd is matched from that state, and
            /// every resulting state is yielded depth-first. For example, if FollowingValue yields
            /// A and B and PrecedingEnd yields two states from each, the caller sees four: two
            /// built on A, then two built on B.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var at = currBs;
                if (compound is OraFollowingBoundary rCompound0_)
                {
                    if (rCompound0_.FollowingValue.Kind == FollowingValuePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> r0_;
                        if (rCompound0_.FollowingValue.Kind == ChoiceKind.Kind1)
                        {
                            r0_ = FollowingValuePropMatcher.Matcher.MultiMatchCompound(rCompound0_.FollowingValue.Value1, at, ctxt);
                        }
                        else if (rCompound0_.FollowingValue.Kind == ChoiceKind.Kind2)
                        {
                            r0_ = FollowingValuePropMatcher.Matcher.MultiMatchCompound(rCompound0_.FollowingValue.Value2, at, ctxt);
                        }
                        else { yield break; }
                        foreach (var r0x0_ in r0_)
                        {
                            // at must be reset to the outer state here, because the inner loop
                            // below overwrites it with PrecedingEnd states. Without the reset, the
                            // next PrecedingEnd match would start from the last inner state
                            // instead of from r0x0_.
                            at = r0x0_;
                            IEnumerable<IMatchResult> r1_;
                            // The breaks below leave the outer loop. PrecedingEnd's Kind is the
                            // same on every iteration, so a mismatch means no FollowingValue state
                            // can succeed and the sequence ends empty.
                            if (rCompound0_.PrecedingEnd.Kind == PrecedingEndPropMatcher.Kind)
                            {
                                if (rCompound0_.PrecedingEnd.Kind == ChoiceKind.Kind1)
                                {
                                    r1_ = PrecedingEndPropMatcher.Matcher.MultiMatchCompound(rCompound0_.PrecedingEnd.Value1, at, ctxt);
                                }
                                else if (rCompound0_.PrecedingEnd.Kind == ChoiceKind.Kind2)
                                {
                                    r1_ = PrecedingEndPropMatcher.Matcher.MultiMatchCompound(rCompound0_.PrecedingEnd.Value2, at, ctxt);
                                }
                                else { break; }
                            }
                            else { break; }
                            foreach (var r1x0_ in r1_) { at = r1x0_; yield return at; }
                        }
                    }
                }

            }

            /// <summary>
            /// Properties are joined with &amp; inside one pair of brackets, giving
            /// "(OraFollowingBoundary _: ((@`_.FollowingValue` :A)&amp;(@`_.PrecedingEnd` :B)))"
            /// for sub-patterns A and B.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                {
                    builder.Append("(");
                    builder.Append("OraFollowingBoundary");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    {
                        {
                            builder.Append("(");
                            builder.Append("@`_.FollowingValue`");
                            builder.Append(" ");
                            builder.Append(":");
                            FollowingValuePropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.PrecedingEnd`");
                            builder.Append(" ");
                            builder.Append(":");
                            PrecedingEndPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        }
                    }
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches an OraPrecedingBoundary node, whose PrecedingValue is a two-way choice and whose
        /// BoundaryEnd is a plain property.
        /// </summary>
        public class OraPrecedingBoundaryMatcher : BaseTypeMatcher
        {
            private ChoiceMatcher PrecedingValuePropMatcher;
            /// <summary>
            /// A plain IMatcher, because BoundaryEnd has no Kind to check.
            /// </summary>
            private IMatcher BoundaryEndPropMatcher;

            public OraPrecedingBoundaryMatcher(ChoiceMatcher PrecedingValuePropMatcher, IMatcher BoundaryEndPropMatcher)
            {
                this.PrecedingValuePropMatcher = PrecedingValuePropMatcher;
                this.BoundaryEndPropMatcher = BoundaryEndPropMatcher;
            }
            /// <summary>
            /// PrecedingValue is checked first, with the same Kind agreement rule as the other
            /// choice properties; BoundaryEnd is matched only if PrecedingValue succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPrecedingBoundary rCompound0_)
                {
                    var rRes0_ = new MatchResult(true);
                    IMatchResult r0_;
                    if (rCompound0_.PrecedingValue.Kind == PrecedingValuePropMatcher.Kind)
                    {
                        if (rCompound0_.PrecedingValue.Kind == ChoiceKind.Kind1)
                        {
                            r0_ = PrecedingValuePropMatcher.Matcher.MatchCompound(rCompound0_.PrecedingValue.Value1);
                        }
                        else if (rCompound0_.PrecedingValue.Kind == ChoiceKind.Kind2)
                        {
                            r0_ = PrecedingValuePropMatcher.Matcher.MatchCompound(rCompound0_.PrecedingValue.Value2);
                        }
                        else
                        {
                            r0_ = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        r0_ = MatchResult.Fail;
                    }
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    // BoundaryEnd is matched directly, with no Kind check, and its failure is
                    // returned as it is.
                    r0_ = BoundaryEndPropMatcher.MatchCompound(rCompound0_.BoundaryEnd);
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    return rRes0_;

                }
                else { return MatchResult.Fail; }

            }

            /// <summary>
            /// Chains PrecedingValue and then BoundaryEnd. Every BoundaryEnd state reached from
            /// every PrecedingValue state is yielded, so a Kind mismatch or a wrong node type
            /// yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var at = currBs;
                if (compound is OraPrecedingBoundary rCompound0_)
                {
                    if (rCompound0_.PrecedingValue.Kind == PrecedingValuePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> r0_;
                        if (rCompound0_.PrecedingValue.Kind == ChoiceKind.Kind1)
                        {
                            // As in OraFollowingBoundaryMatcher, both alternatives go through
                            // MultiMatchCompound here.
                            r0_ = PrecedingValuePropMatcher.Matcher.MultiMatchCompound(rCompound0_.PrecedingValue.Value1, at, ctxt);
                        }
                        else if (rCompound0_.PrecedingValue.Kind == ChoiceKind.Kind2)
                        {
                            r0_ = PrecedingValuePropMatcher.Matcher.MultiMatchCompound(rCompound0_.PrecedingValue.Value2, at, ctxt);
                        }
                        else { yield break; }
                        foreach (var r0x0_ in r0_)
                        {
                            // Reset before the inner call, because the inner loop leaves at
                            // holding its last BoundaryEnd state.
                            at = r0x0_;
                            foreach (var r1x0_ in BoundaryEndPropMatcher.MultiMatchCompound(rCompound0_.BoundaryEnd, at, ctxt))
                            { at = r1x0_; yield return at; }
                        }
                    }
                }

            }

            /// <summary>
            /// Produces "(OraPrecedingBoundary _: ((@`_.PrecedingValue` :P)&amp;(@`_.BoundaryEnd`
            /// :E)))", with each sub-pattern written in property order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                {
                    builder.Append("(");
                    builder.Append("OraPrecedingBoundary");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    {
                        {
                            builder.Append("(");
                            builder.Append("@`_.PrecedingValue`");
                            builder.Append(" ");
                            builder.Append(":");
                            PrecedingValuePropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.BoundaryEnd`");
                            builder.Append(" ");
                            builder.Append(":");
                            BoundaryEndPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        }
                    }
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches an OraAncestorAtLevel node through its single LevelRef property.
        /// </summary>
        public class OraAncestorAtLevelMatcher : BaseTypeMatcher
        {
            private IMatcher LevelRefPropMatcher;

            public OraAncestorAtLevelMatcher(IMatcher LevelRefPropMatcher)
            {
                this.LevelRefPropMatcher = LevelRefPropMatcher;
            }
            /// <summary>
            /// The LevelRef matcher's own result is returned on failure; success is folded into a
            /// fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAncestorAtLevel rCompound0_)
                {
                    var rRes0_ = new MatchResult(true);
                    var r0_ = LevelRefPropMatcher.MatchCompound(rCompound0_.LevelRef);
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    return rRes0_;

                }
                else { return MatchResult.Fail; }

            }

            /// <summary>
            /// Yields each state the LevelRef matcher produces from currBs, and nothing for a node
            /// of another type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var at = currBs;
                if (compound is OraAncestorAtLevel rCompound0_)
                {
                    {
                        foreach (var r0_ in LevelRefPropMatcher.MultiMatchCompound(rCompound0_.LevelRef, at, ctxt))
                        { at = r0_; yield return at; }
                    }
                }

            }

            /// <summary>
            /// Produces "(OraAncestorAtLevel _: ((@`_.LevelRef` :L)))", with L written by the
            /// LevelRef matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                {
                    builder.Append("(");
                    builder.Append("OraAncestorAtLevel");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.LevelRef`");
                    builder.Append(" ");
                    builder.Append(":");
                    LevelRefPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches an OraAvHierExpression node across three properties: FunctionName as an atom,
        /// then MemberExpression and HierarchyRef as compounds.
        /// </summary>
        public class OraAvHierExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher FunctionNamePropMatcher;
            private IMatcher MemberExpressionPropMatcher;
            private IMatcher HierarchyRefPropMatcher;

            public OraAvHierExpressionMatcher(IMatcher FunctionNamePropMatcher, IMatcher MemberExpressionPropMatcher, IMatcher HierarchyRefPropMatcher)
            {
                this.FunctionNamePropMatcher = FunctionNamePropMatcher;
                this.MemberExpressionPropMatcher = MemberExpressionPropMatcher;
                this.HierarchyRefPropMatcher = HierarchyRefPropMatcher;
            }
            /// <summary>
            /// The properties are checked in the order FunctionName, MemberExpression,
            /// HierarchyRef, and the first failure is returned without looking at the rest.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAvHierExpression rCompound0_)
                {
                    var rRes0_ = new MatchResult(true);
                    // FunctionName goes through MatchAtom, unlike the other two properties, so the
                    // matcher supplied for it must handle atoms.
                    var r0_ = FunctionNamePropMatcher.MatchAtom(rCompound0_.FunctionName);
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    r0_ = MemberExpressionPropMatcher.MatchCompound(rCompound0_.MemberExpression);
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    r0_ = HierarchyRefPropMatcher.MatchCompound(rCompound0_.HierarchyRef);
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    return rRes0_;

                }
                else { return MatchResult.Fail; }

            }

            /// <summary>
            /// Three nested loops chain FunctionName, MemberExpression and HierarchyRef. If they
            /// produce 1 state, 2 states from it, and 3 states from each of those, the caller
            /// receives 1×2×3 = 6 states, all built lazily as the caller enumerates.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Plays the role that at plays in the other matchers. It is reassigned at each
                // level before the next matcher is called, so every inner call starts from its own
                // outer state.
                var currBs0_ = currBs;
                if (compound is OraAvHierExpression rCompound0_)
                {
                    {
                        foreach (var r0_ in FunctionNamePropMatcher.MultiMatchAtom(rCompound0_.FunctionName, currBs0_, ctxt))
                        {
                            currBs0_ = r0_;
                            foreach (var r1_ in MemberExpressionPropMatcher.MultiMatchCompound(rCompound0_.MemberExpression, currBs0_, ctxt))
                            {
                                currBs0_ = r1_;
                                foreach (var r2_ in HierarchyRefPropMatcher.MultiMatchCompound(rCompound0_.HierarchyRef, currBs0_, ctxt))
                                { currBs0_ = r2_; yield return currBs0_; }
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// Produces three &amp;-joined sections, "(OraAvHierExpression _: ((@`_.FunctionName`
            /// :F)&amp;(@`_.MemberExpression` :M)&amp;(@`_.HierarchyRef` :H)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                {
                    builder.Append("(");
                    builder.Append("OraAvHierExpression");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    {
                        {
                            builder.Append("(");
                            builder.Append("@`_.FunctionName`");
                            builder.Append(" ");
                            builder.Append(":");
                            FunctionNamePropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.MemberExpression`");
                            builder.Append(" ");
                            builder.Append(":");
                            MemberExpressionPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.HierarchyRef`");
                            builder.Append(" ");
                            builder.Append(":");
                            HierarchyRefPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        }
                    }
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches an OraAvWindowClause node, combining a plain property, a choice property and an
        /// optional property.
        /// </summary>
        public class OraAvWindowClauseMatcher : BaseTypeMatcher
        {
            private IMatcher HierarchyRefPropMatcher;
            private ChoiceMatcher BoundaryPropMatcher;
            /// <summary>
            /// The OptionMatcher's Specified flag says whether it expects WithInNode to be present,
            /// and its Matcher is used only when both are present.
            /// </summary>
            private OptionMatcher WithInNodePropMatcher;

            public OraAvWindowClauseMatcher(IMatcher HierarchyRefPropMatcher, ChoiceMatcher BoundaryPropMatcher, OptionMatcher WithInNodePropMatcher)
            {
                this.HierarchyRefPropMatcher = HierarchyRefPropMatcher;
                this.BoundaryPropMatcher = BoundaryPropMatcher;
                this.WithInNodePropMatcher = WithInNodePropMatcher;
            }
            /// <summary>
            /// HierarchyRef is checked first, then Boundary with the Kind agreement rule, then
            /// WithInNode with the presence rule; the first failure ends the match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAvWindowClause rCompound0_)
                {
                    var rRes0_ = new MatchResult(true);
                    var r0_ = HierarchyRefPropMatcher.MatchCompound(rCompound0_.HierarchyRef);
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    if (rCompound0_.Boundary.Kind == BoundaryPropMatcher.Kind)
                    {
                        if (rCompound0_.Boundary.Kind == ChoiceKind.Kind1)
                        {
                            r0_ = BoundaryPropMatcher.Matcher.MatchCompound(rCompound0_.Boundary.Value1);
                        }
                        else if (rCompound0_.Boundary.Kind == ChoiceKind.Kind2)
                        {
                            r0_ = BoundaryPropMatcher.Matcher.MatchCompound(rCompound0_.Boundary.Value2);
                        }
                        else
                        {
                            r0_ = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        r0_ = MatchResult.Fail;
                    }
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    // The option passes when the node has a value and the matcher is specified, or
                    // when both are absent. A value without a specified matcher, or a specified
                    // matcher without a value, fails.
                    if (rCompound0_.WithInNode.HasValue && WithInNodePropMatcher.Specified)
                    {
                        r0_ = WithInNodePropMatcher.Matcher.MatchCompound(rCompound0_.WithInNode.Value);
                    }
                    else if (!rCompound0_.WithInNode.HasValue && !WithInNodePropMatcher.Specified)
                    {
                        // The absent-and-unspecified case contributes a plain success, so it
                        // leaves the combined result unaffected apart from the success flag.
                        r0_ = new MatchResult(true);
                    }
                    else
                    {
                        r0_ = MatchResult.Fail;
                    }
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    return rRes0_;

                }
                else { return MatchResult.Fail; }

            }

            /// <summary>
            /// Chains HierarchyRef, Boundary and WithInNode depth-first, and yields each state that
            /// survives all three properties.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var at = currBs;
                if (compound is OraAvWindowClause rCompound0_)
                {
                    foreach (var r0_ in HierarchyRefPropMatcher.MultiMatchCompound(rCompound0_.HierarchyRef, at, ctxt))
                    {
                        at = r0_;
                        IEnumerable<IMatchResult> r1_;
                        // The break statements below exit the HierarchyRef loop. Boundary's Kind
                        // is the same on every iteration, so a mismatch ends the whole sequence
                        // without yielding.
                        if (rCompound0_.Boundary.Kind == BoundaryPropMatcher.Kind)
                        {
                            if (rCompound0_.Boundary.Kind == ChoiceKind.Kind1)
                            {
                                r1_ = BoundaryPropMatcher.Matcher.MultiMatchCompound(rCompound0_.Boundary.Value1, at, ctxt);
                            }
                            else if (rCompound0_.Boundary.Kind == ChoiceKind.Kind2)
                            {
                                r1_ = BoundaryPropMatcher.Matcher.MultiMatchCompound(rCompound0_.Boundary.Value2, at, ctxt);
                            }
                            else { break; }
                        }
                        else break;
                        foreach (var r1x0_ in r1_)
                        {
                            at = r1x0_;
                            IEnumerable<IMatchResult> r2_;
                            // A presence mismatch ends the whole enumeration with yield break,
                            // since presence does not depend on the states reached earlier.
                            if (rCompound0_.WithInNode.HasValue && WithInNodePropMatcher.Specified)
                            {
                                r2_ = WithInNodePropMatcher.Matcher.MultiMatchCompound(rCompound0_.WithInNode.Value, at, ctxt);
                            }
                            else if (!rCompound0_.WithInNode.HasValue && !WithInNodePropMatcher.Specified)
                            {
                                // SingleElementSequence passes the current state through once, so
                                // an absent, unspecified option keeps the combination alive
                                // without adding anything to it.
                                r2_ = MatchResult.SingleElementSequence(at);
                            }
                            else { yield break; }
                            // at is overwritten here, but the next Boundary state resets it before
                            // it is used again.
                            foreach (var r2x0_ in r2_) { at = r2x0_; yield return at; }
                        }
                    }
                }

            }

            /// <summary>
            /// The WithInNode section is written even when the option is unspecified; what follows
            /// its colon is left entirely to the OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                {
                    builder.Append("(");
                    builder.Append("OraAvWindowClause");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    {
                        {
                            builder.Append("(");
                            builder.Append("@`_.HierarchyRef`");
                            builder.Append(" ");
                            builder.Append(":");
                            HierarchyRefPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.Boundary`");
                            builder.Append(" ");
                            builder.Append(":");
                            BoundaryPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.WithInNode`");
                            builder.Append(" ");
                            builder.Append(":");
                            WithInNodePropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                        }
                    }
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
    }
}
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraAvWindowExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Both properties are plain compounds, so no Kind or presence rule applies to either
            /// matcher.
            /// </summary>
            private IMatcher AggregateFunctionPropMatcher;
            private IMatcher WindowsClausePropMatcher;

            public OraAvWindowExpressionMatcher(IMatcher AggregateFunctionPropMatcher, IMatcher WindowsClausePropMatcher)
            {
                this.AggregateFunctionPropMatcher = AggregateFunctionPropMatcher;
                this.WindowsClausePropMatcher = WindowsClausePropMatcher;
            }
            /// <summary>
            /// Matches AggregateFunction and then WindowsClause, returning the first property's
            /// failing result unchanged, or the combined success when both pass.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraAvWindowExpression rCompound0_)
                {
                    var rRes0_ = new MatchResult(true);
                    var r0_ = AggregateFunctionPropMatcher.MatchCompound(rCompound0_.AggregateFunction);
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    r0_ = WindowsClausePropMatcher.MatchCompound(rCompound0_.WindowsClause);
                    if (!r0_.Success) return r0_;
                    rRes0_ = rRes0_.Combine(r0_);
                    return rRes0_;

                }
                else { return MatchResult.Fail; }

            }
        }
    }
}
