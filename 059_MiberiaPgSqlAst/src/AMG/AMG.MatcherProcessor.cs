/*
 * Pattern matchers that each test whether a syntax-tree compound is one particular node type and
 * whether its child properties satisfy nested matchers handed in at construction. Match gives a
 * single verdict by testing children in order and stopping at the first failure.
 * MultiMatchCompound lazily yields every way the children can match, feeding each child's result
 * into the next child's enumeration. GenerateMatchinePattern writes a bracketed text pattern into
 * a shared StringBuilder, with each child matcher writing its own part in place. The child-matcher
 * fields are assigned in the constructors and not changed afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Pg.Sql.Ast.AMG
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class PgUserDefinedOperationMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Enumerates every way the Left child and then the Right child can match, starting
            /// from the incoming result currBs. Each Left result starts a new enumeration of Right,
            /// so the output is a nested product: if Left yields two results and Right yields three
            /// for each, six results come out, all three for the first Left result before any for
            /// the second. Because this is an iterator, nothing is matched until the caller
            /// enumerates the sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                // A compound of any other type, including null, fails this test and the sequence
                // ends empty; no failure result is yielded for a type mismatch.
                if (compound is PgUserDefinedOperation)
                {
                    var other = compound as PgUserDefinedOperation;
                    // The loop variable shares the node type's name but holds an IMatchResult, not
                    // a node.
                    foreach (var PgUserDefinedOperation in LeftPropMatcher.MultiMatchCompound(other.Left, currB, ctxt))
                    {
                        // Reassigning currB makes Right match against the state produced by this
                        // Left result, so anything the left side recorded is visible when the
                        // right side is tested.
                        currB = PgUserDefinedOperation;
                        foreach (var PgUserDefinedOperation2 in RightPropMatcher.MultiMatchCompound(other.Right, currB, ctxt))
                        {
                            currB = PgUserDefinedOperation2;
                            // A result is yielded only after it has passed through both children;
                            // a child that yields nothing cuts off every branch below it.
                            yield return currB;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes this matcher as text. If Left writes L and Right writes R, the output is
            /// (PgUserDefinedOperation _: ((@`_.Left` :L)&amp;(@`_.Right` :R))), with the two
            /// property clauses joined by an ampersand.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // The underscore names the matched node so the property clauses that follow can
                // refer to it as _.Left and _.Right.
                builder.Append(
                    "PgUserDefinedOperation" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left`" + " :");
                // The child appends its own pattern to the same builder, so the nesting of the
                // text follows the nesting of the matchers.
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The ampersand joins the two clauses, matching the rule that both children must
                // match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right`" + " :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the opening bracket and the one appended with ": (";
                // dropping either leaves the pattern unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node type that has one Expr child and hands the child test to the matcher
        /// passed to the constructor. The matchers that follow, up to PgTotalLengthOperatorMatcher,
        /// repeat this shape and differ only in the node type they test.
        /// </summary>
        public class PgAbsoluteOperatorMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Returns Fail when the compound is another type, returns the child's own result when
            /// Expr does not match, and otherwise returns a success combined with the child's
            /// result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAbsoluteOperator)
                {
                    var other = compound as PgAbsoluteOperator;
                    IMatchResult res = new MatchResult(true);
                    var r = ExprPropMatcher.MatchCompound(other.Expr);
                    // The child's failing result is returned as it is, not replaced with
                    // MatchResult.Fail, so the caller receives whatever the child reported.
                    if (!r.Success) return r;
                    // Combine returns a value rather than changing res, so res has to be
                    // reassigned to keep the child's contribution.
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Assigned only in the constructor and read by all three matching methods.
            /// </summary>
            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Yields one result for each way Expr matches, each starting from currBs. Unlike
            /// Match, a compound of another type gives an empty sequence rather than a failure
            /// result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgAbsoluteOperator)
                {
                    var other = compound as PgAbsoluteOperator;
                    foreach (var PgAbsoluteOperator in ExprPropMatcher.MultiMatchCompound(other.Expr, currB, ctxt))
                    {
                        // With a single child, currB only carries the latest child result to the
                        // yield; no later step reads it.
                        currB = PgAbsoluteOperator;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// If Expr writes E, the output is (PgAbsoluteOperator _: ((@`_.Expr` :E))). There is
            /// no ampersand because there is only one property clause.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(
                    "PgAbsoluteOperator" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`" + " :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// The injected child matcher is the one instance used by Match, MultiMatchCompound and
            /// pattern generation alike.
            /// </summary>
            public PgAbsoluteOperatorMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }

        /// <summary>
        /// Same single-child shape as PgAbsoluteOperatorMatcher, but it accepts only
        /// PgCenterPointOperator nodes.
        /// </summary>
        public class PgCenterPointOperatorMatcher : BaseTypeMatcher
        {

            public override IMatchResult Match(ICompound compound)
            {
                // The is test is false for null, so a null compound returns MatchResult.Fail
                // instead of throwing.
                if (compound is PgCenterPointOperator)
                {
                    var other = compound as PgCenterPointOperator;
                    IMatchResult res = new MatchResult(true);
                    var r = ExprPropMatcher.MatchCompound(other.Expr);
                    // Returning at the first failing child means Combine is only ever called with
                    // a successful child result.
                    if (!r.Success) return r;
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Results come from the child's own enumeration unchanged, so the number of results
            /// here equals the number the Expr matcher yields for this node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgCenterPointOperator)
                {
                    var other = compound as PgCenterPointOperator;
                    // Each child result is yielded as soon as it is produced, so a caller that
                    // stops early leaves the rest of the child enumeration unrun.
                    foreach (var PgCenterPointOperator in ExprPropMatcher.MultiMatchCompound(other.Expr, currB, ctxt))
                    {
                        currB = PgCenterPointOperator;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// If the child writes E, the output is (PgCenterPointOperator _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(
                    "PgCenterPointOperator" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`" + " :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// Stores the matcher that every later Expr test on this node type is delegated to.
            /// </summary>
            public PgCenterPointOperatorMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }

        /// <summary>
        /// Single-child matcher that accepts only PgCubeRootOperator nodes and tests their Expr
        /// with the stored matcher.
        /// </summary>
        public class PgCubeRootOperatorMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Success needs two things at once: the exact node type, then a successful Expr match.
            /// Failing either one ends the method immediately.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgCubeRootOperator)
                {
                    var other = compound as PgCubeRootOperator;
                    IMatchResult res = new MatchResult(true);
                    var r = ExprPropMatcher.MatchCompound(other.Expr);
                    // The failure object returned here comes from the Expr matcher, so its
                    // contents depend on that matcher, not on this class.
                    if (!r.Success) return r;
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Enumerates Expr matches for a PgCubeRootOperator starting from currBs; any other
            /// compound ends the sequence empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgCubeRootOperator)
                {
                    var other = compound as PgCubeRootOperator;
                    foreach (var PgCubeRootOperator in ExprPropMatcher.MultiMatchCompound(other.Expr, currB, ctxt))
                    {
                        currB = PgCubeRootOperator;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// If the child writes E, the output is (PgCubeRootOperator _: ((@`_.Expr` :E))); the
            /// type name before the underscore is the only part that differs from the neighbouring
            /// matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(
                    "PgCubeRootOperator" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`" + " :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// The same child matcher instance may be passed to several parents; this class only
            /// reads it.
            /// </summary>
            public PgCubeRootOperatorMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }

        /// <summary>
        /// Single-child matcher for PgIsHorizontalOperator nodes, checking the node type first and
        /// then the Expr child.
        /// </summary>
        public class PgIsHorizontalOperatorMatcher : BaseTypeMatcher
        {

            public override IMatchResult Match(ICompound compound)
            {
                // Type check first: a mismatched compound is rejected before the child matcher is
                // consulted.
                if (compound is PgIsHorizontalOperator)
                {
                    var other = compound as PgIsHorizontalOperator;
                    IMatchResult res = new MatchResult(true);
                    var r = ExprPropMatcher.MatchCompound(other.Expr);
                    // A child failure ends the method here; only a passing child reaches the
                    // Combine below.
                    if (!r.Success) return r;
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Lazily yields each Expr match of a PgIsHorizontalOperator, threading currBs into the
            /// child enumeration.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgIsHorizontalOperator)
                {
                    var other = compound as PgIsHorizontalOperator;
                    // The incoming result is handed to the child unchanged, so the child builds on
                    // whatever earlier matches recorded.
                    foreach (var PgIsHorizontalOperator in ExprPropMatcher.MultiMatchCompound(other.Expr, currB, ctxt))
                    {
                        currB = PgIsHorizontalOperator;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// If the child writes E, the output is (PgIsHorizontalOperator _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(
                    "PgIsHorizontalOperator" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`" + " :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            public PgIsHorizontalOperatorMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }

        /// <summary>
        /// Single-child matcher for PgIsVerticalOperator nodes, built like the other Expr-only
        /// matchers in this file.
        /// </summary>
        public class PgIsVerticalOperatorMatcher : BaseTypeMatcher
        {

            public override IMatchResult Match(ICompound compound)
            {
                // Returns Fail for any other type or null; otherwise the result depends only on
                // the Expr child.
                if (compound is PgIsVerticalOperator)
                {
                    var other = compound as PgIsVerticalOperator;
                    IMatchResult res = new MatchResult(true);
                    var r = ExprPropMatcher.MatchCompound(other.Expr);
                    // When the child fails, its result is passed up directly without being
                    // combined with the starting success.
                    if (!r.Success) return r;
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            private IMatcher ExprPropMatcher;

            /// <summary>
            /// For a PgIsVerticalOperator, yields exactly what the Expr matcher yields from currBs;
            /// for anything else, nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgIsVerticalOperator)
                {
                    var other = compound as PgIsVerticalOperator;
                    foreach (var PgIsVerticalOperator in ExprPropMatcher.MultiMatchCompound(other.Expr, currB, ctxt))
                    {
                        currB = PgIsVerticalOperator;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// If the child writes E, the output is (PgIsVerticalOperator _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(
                    "PgIsVerticalOperator" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`" + " :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            public PgIsVerticalOperatorMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }

        /// <summary>
        /// Single-child matcher accepting PgNegatesQueryOperator nodes whose Expr passes the stored
        /// matcher.
        /// </summary>
        public class PgNegatesQueryOperatorMatcher : BaseTypeMatcher
        {

            public override IMatchResult Match(ICompound compound)
            {
                // Only this node type is accepted; other compounds fail without the child being
                // looked at.
                if (compound is PgNegatesQueryOperator)
                {
                    var other = compound as PgNegatesQueryOperator;
                    IMatchResult res = new MatchResult(true);
                    var r = ExprPropMatcher.MatchCompound(other.Expr);
                    if (!r.Success) return r;
                    // The final result is the starting success combined with the Expr result, so
                    // the caller sees what the child contributed.
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Results are produced on demand: each one is yielded as soon as the Expr matcher
            /// yields its own.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgNegatesQueryOperator)
                {
                    var other = compound as PgNegatesQueryOperator;
                    foreach (var PgNegatesQueryOperator in ExprPropMatcher.MultiMatchCompound(other.Expr, currB, ctxt))
                    {
                        currB = PgNegatesQueryOperator;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// If the child writes E, the output is (PgNegatesQueryOperator _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(
                    "PgNegatesQueryOperator" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`" + " :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            public PgNegatesQueryOperatorMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }

        /// <summary>
        /// Single-child matcher for PgNumberOfPointsOperator nodes; the Expr test is delegated
        /// entirely to the injected matcher.
        /// </summary>
        public class PgNumberOfPointsOperatorMatcher : BaseTypeMatcher
        {

            public override IMatchResult Match(ICompound compound)
            {
                // Both the as cast below and this test check the same type, so the cast cannot
                // give null inside this branch.
                if (compound is PgNumberOfPointsOperator)
                {
                    var other = compound as PgNumberOfPointsOperator;
                    IMatchResult res = new MatchResult(true);
                    var r = ExprPropMatcher.MatchCompound(other.Expr);
                    // A failing child stops the match before any combination, leaving res unused.
                    if (!r.Success) return r;
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            private IMatcher ExprPropMatcher;

            /// <summary>
            /// If the Expr matcher yields nothing, this sequence is empty even though the node type
            /// matched.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgNumberOfPointsOperator)
                {
                    var other = compound as PgNumberOfPointsOperator;
                    foreach (var PgNumberOfPointsOperator in ExprPropMatcher.MultiMatchCompound(other.Expr, currB, ctxt))
                    {
                        currB = PgNumberOfPointsOperator;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// If the child writes E, the output is (PgNumberOfPointsOperator _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(
                    "PgNumberOfPointsOperator" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`" + " :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            public PgNumberOfPointsOperatorMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }

        /// <summary>
        /// Single-child matcher accepting PgSquareRootOperator nodes whose Expr matches.
        /// </summary>
        public class PgSquareRootOperatorMatcher : BaseTypeMatcher
        {

            public override IMatchResult Match(ICompound compound)
            {
                // Any other compound type, or null, gives MatchResult.Fail straight away.
                if (compound is PgSquareRootOperator)
                {
                    var other = compound as PgSquareRootOperator;
                    IMatchResult res = new MatchResult(true);
                    var r = ExprPropMatcher.MatchCompound(other.Expr);
                    if (!r.Success) return r;
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Starting from currBs, yields one result for each Expr match of a
            /// PgSquareRootOperator.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgSquareRootOperator)
                {
                    var other = compound as PgSquareRootOperator;
                    foreach (var PgSquareRootOperator in ExprPropMatcher.MultiMatchCompound(other.Expr, currB, ctxt))
                    {
                        currB = PgSquareRootOperator;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// If the child writes E, the output is (PgSquareRootOperator _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(
                    "PgSquareRootOperator" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`" + " :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            public PgSquareRootOperatorMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }

        /// <summary>
        /// Last of the single-child matchers, accepting PgTotalLengthOperator nodes.
        /// </summary>
        public class PgTotalLengthOperatorMatcher : BaseTypeMatcher
        {

            public override IMatchResult Match(ICompound compound)
            {
                // The type check gates everything; the child is consulted only for this node type.
                if (compound is PgTotalLengthOperator)
                {
                    var other = compound as PgTotalLengthOperator;
                    IMatchResult res = new MatchResult(true);
                    var r = ExprPropMatcher.MatchCompound(other.Expr);
                    if (!r.Success) return r;
                    // res starts as a plain success and takes on the child's contribution through
                    // Combine.
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Lazily yields each Expr match of a PgTotalLengthOperator, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgTotalLengthOperator)
                {
                    var other = compound as PgTotalLengthOperator;
                    foreach (var PgTotalLengthOperator in ExprPropMatcher.MultiMatchCompound(other.Expr, currB, ctxt))
                    {
                        currB = PgTotalLengthOperator;
                        yield return currB;
                    }
                }
            }

            /// <summary>
            /// If the child writes E, the output is (PgTotalLengthOperator _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append(
                    "PgTotalLengthOperator" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr`" + " :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            public PgTotalLengthOperatorMatcher(
                IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }
        /// <summary>
        /// Matches a node with a plain Name child and a VariableName child that holds one of two
        /// alternatives chosen by a Kind number. The ChoiceMatcher decides which alternative is
        /// accepted, so a node whose VariableName holds the other kind fails.
        /// </summary>
        public class PgAliasParameterMatcher : BaseTypeMatcher
        {

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAliasParameter)
                {
                    var other = compound as PgAliasParameter;
                    IMatchResult res = new MatchResult(true);
                    // Name is tested first; if it fails, its result is returned and VariableName
                    // is never examined.
                    var r = NamePropMatcher.MatchCompound(other.Name);
                    if (!r.Success) return r;
                    res = res.Combine(r);
                    // The node's Kind must equal the kind the ChoiceMatcher was built for. If the
                    // matcher expects kind 2 and the node holds kind 1, r becomes Fail without any
                    // value being tested.
                    if (other.VariableName.Kind == VariableNamePropMatcher.Kind)
                    {
                        // Kind 1 reads Value1 and kind 2 reads Value2; the same inner Matcher is
                        // applied to whichever value is present.
                        if (other.VariableName.Kind == 1)
                        {
                            r = VariableNamePropMatcher.Matcher.MatchCompound(other.VariableName.Value1);
                        }
                        else if (other.VariableName.Kind == 2)
                        {
                            r = VariableNamePropMatcher.Matcher.MatchCompound(other.VariableName.Value2);
                        }
                        else
                        {
                            // Kinds other than 1 or 2 fail even when they equal the matcher's
                            // kind, because no value is read for them.
                            r = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    // At this point r holds either the VariableName result or Fail from the
                    // branches above, so one check covers every path.
                    if (!r.Success) return r;
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            private IMatcher NamePropMatcher;
            /// <summary>
            /// Provides Kind, the alternative this matcher accepts, and Matcher, the matcher
            /// applied to that alternative's value.
            /// </summary>
            private ChoiceMatcher VariableNamePropMatcher;

            /// <summary>
            /// For each Name result, matches the selected VariableName alternative starting from
            /// that result and yields each outcome, giving a nested product like the two-child
            /// matchers.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgAliasParameter)
                {
                    var other = compound as PgAliasParameter;
                    // Name is matched from currBs; currB is then set from each Name result, so the
                    // VariableName step builds on Name's state.
                    foreach (var PgAliasParameter in NamePropMatcher.MultiMatchCompound(other.Name, currBs, ctxt))
                    {
                        currB = PgAliasParameter;
                        // This kind check does not depend on the Name result, so it gives the same
                        // outcome on every pass of the loop.
                        if (other.VariableName.Kind == VariableNamePropMatcher.Kind)
                        {
                            if (other.VariableName.Kind == 1)
                            {
                                foreach (var PgAliasParameter2 in VariableNamePropMatcher.Matcher.MultiMatchCompound(other.VariableName.Value1, currB, ctxt))
                                {
                                    currB = PgAliasParameter2;
                                    yield return currB;
                                }
                            }
                            else if (other.VariableName.Kind == 2)
                            {
                                foreach (var PgAliasParameter2 in VariableNamePropMatcher.Matcher.MultiMatchCompound(other.VariableName.Value2, currB, ctxt))
                                {
                                    currB = PgAliasParameter2;
                                    yield return currB;
                                }
                            }
                            else
                            {
                                // Kinds other than 1 or 2 end the enumeration here as well.
                                break;
                            }
                        }
                        else
                        {
                            // The break leaves the outer loop, so when the kinds differ no further
                            // Name results are tried and the sequence ends with nothing yielded.
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// If Name writes N and the choice matcher writes V, the output is (PgAliasParameter _:
            /// ((@`_.Name` :N)&amp;(@`_.VariableName` :V))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)

            {
                builder.Append("(");
                builder.Append(
                    "PgAliasParameter" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`" + " :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VariableName`" + " :");
                VariableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// The choice matcher fixes at construction which VariableName kind this instance can
            /// ever accept.
            /// </summary>
            public PgAliasParameterMatcher(
                IMatcher NamePropMatcher, ChoiceMatcher VariableNamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.VariableNamePropMatcher = VariableNamePropMatcher;
            }
        }

        /// <summary>
        /// Matches a node with two plain children, Name and VariableAssigment, tested in that order
        /// by separately injected matchers.
        /// </summary>
        public class PgArgumentAssignmentMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Name is checked before VariableAssigment, so any failure reported comes from the
            /// first child that failed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgArgumentAssignment)
                {
                    var other = compound as PgArgumentAssignment;
                    IMatchResult res = new MatchResult(true);
                    var r = NamePropMatcher.MatchCompound(other.Name);
                    if (!r.Success) return r;
                    res = res.Combine(r);
                    // r is reused for the second child; by this point res already contains the
                    // Name result.
                    r = VariableAssigmentPropMatcher.MatchCompound(other.VariableAssigment);
                    if (!r.Success) return r;
                    res = res.Combine(r);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            private IMatcher NamePropMatcher;
            private IMatcher VariableAssigmentPropMatcher;

            /// <summary>
            /// Yields the nested product of Name matches and, for each of them, VariableAssigment
            /// matches that start from that Name result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currB = currBs;
                if (compound is PgArgumentAssignment)
                {
                    var other = compound as PgArgumentAssignment;
                    // Name starts from currBs; each of its results then becomes the starting point
                    // for the VariableAssigment enumeration.
                    foreach (var PgArgumentAssignment in NamePropMatcher.MultiMatchCompound(other.Name, currBs, ctxt))
                    {
                        currB = PgArgumentAssignment;
                        foreach (var PgArgumentAssignment2 in VariableAssigmentPropMatcher.MultiMatchCompound(other.VariableAssigment, currB, ctxt))
                        {
                            currB = PgArgumentAssignment2;
                            yield return currB;
                        }
                    }
                }
            }

            /// <summary>
            /// If the children write N and A, the output is (PgArgumentAssignment _: ((@`_.Name`
            /// :N)&amp;(@`_.VariableAssigment` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)

            {
                builder.Append("(");
                builder.Append(
                    "PgArgumentAssignment" + " _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name`" + " :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VariableAssigment`" + " :");
                VariableAssigmentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            /// <summary>
            /// Both child matchers are stored as given, and their order here matches the order in
            /// which they are tested.
            /// </summary>
            public PgArgumentAssignmentMatcher(
                IMatcher NamePropMatcher, IMatcher VariableAssigmentPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.VariableAssigmentPropMatcher = VariableAssigmentPropMatcher;
            }
        }

    }
}
