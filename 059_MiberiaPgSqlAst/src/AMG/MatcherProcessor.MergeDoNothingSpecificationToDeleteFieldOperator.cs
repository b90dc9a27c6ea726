/*
 * Matches nodes of a PostgreSQL syntax tree against structural patterns, and writes those patterns
 * out as text, with one nested matcher class per node type. A matcher for a node with child
 * properties holds one sub-matcher per property, set in its constructor, so a pattern is a tree of
 * matchers that mirrors the tree of nodes. Match gives a single result: it checks the node type,
 * then matches Left before Right, stops at the first failing child, and otherwise folds the child
 * results together with Combine. MultiMatchCompound instead enumerates every way the children can
 * match, passing the bindings found for the left child into the search for the right child.
 * GenerateMatchinePattern appends the matcher's pattern text to a shared StringBuilder, recursing
 * into each sub-matcher in property order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PgLockTableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes the pattern for five properties in a fixed order: Table, Only, TableName,
            /// LockMode, then Nowait. Each property becomes a parenthesised "@`_.Prop` :" group,
            /// the groups are joined by "&amp;", and the whole is wrapped as "(PgLockTable _:
            /// (...))". Each sub-matcher appends into the same builder at the point of its call, so
            /// the order of these calls is the order of the resulting text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgLockTable _");
                builder.Append(": (");
                builder.Append("(");
                // The backquoted path starts with "_", the name written after the type above, and
                // selects that node's Table property as the target of the sub-pattern that follows
                // the colon.
                builder.Append("@`_.Table` :");
                TablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Only` :");
                OnlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LockMode` :");
                LockModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Nowait` :");
                NowaitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first of these two closes the ": (" group around the property list, and the
                // second closes the opening "(" of the whole node pattern; dropping either one
                // leaves the text unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for a node kind with no child properties. It decides on the node type alone and
        /// adds no bindings of its own.
        /// </summary>
        public class PgMergeDoNothingSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no sub-matchers, because there are no properties to constrain.
            /// </summary>
            public PgMergeDoNothingSpecificationMatcher()
            {
            }
            /// <summary>
            /// Succeeds on any PgMergeDoNothingSpecification with a fresh result and no child
            /// results folded in. It returns MatchResult.Fail for any other node, and also for
            /// null, because a type pattern never matches null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgMergeDoNothingSpecification a)
                {
                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// When the type fits, yields exactly one result, the incoming currBs unchanged;
            /// otherwise the sequence is empty. The context is not consulted.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is PgMergeDoNothingSpecification a)
                {
                    IMatchResult aRes = currBs;
                    yield return aRes;
                }
            }
            /// <summary>
            /// The output is just "(PgMergeDoNothingSpecification _)", with no ": (...)" property
            /// section because there is nothing to constrain.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgMergeDoNothingSpecification _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgAdjacentOperator by its two operands, each through its own sub-matcher.
        /// </summary>
        public class PgAdjacentOperatorMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            /// <summary>
            /// The parameters share the fields' names, so the "this." prefix is what makes these
            /// assignments reach the fields. Without it, each line would assign a parameter to
            /// itself and leave both fields null.
            /// </summary>
            public PgAdjacentOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Starts from an empty success and folds in Left's result and then Right's result.
            /// Right is matched only after Left succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAdjacentOperator a)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult leftMatchRes = LeftPropMatcher.MatchCompound(a.Left);
                    // When a child fails, the child's own result is returned rather than
                    // MatchResult.Fail, so the caller receives that failure object as it stands.
                    if (!leftMatchRes.Success)
                    {
                        return leftMatchRes;
                    }
                    // Combine's return value is assigned back, so the accumulated result grows one
                    // child at a time.
                    res = res.Combine(leftMatchRes);
                    IMatchResult rightMatchRes = RightPropMatcher.MatchCompound(a.Right);
                    if (!rightMatchRes.Success)
                    {
                        return rightMatchRes;
                    }
                    res = res.Combine(rightMatchRes);
                    return res;
                }
                else
                {
                    // Reached for a node of any other type, and for null.
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// A lazy backtracking search: nothing runs until the sequence is enumerated, and each
            /// Left result becomes the starting bindings for a separate Right search.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is PgAdjacentOperator a)
                {
                    // If Left yields no results, or the node is of another type, the whole
                    // sequence is empty.
                    var res = LeftPropMatcher.MultiMatchCompound(a.Left, bs, ctxt);
                    foreach (var leftRes in res)
                    {
                        // bs is reset from the current left result before the right search starts,
                        // so a binding from an earlier right result never carries over into the
                        // next left alternative.
                        bs = leftRes;
                        var res2 = RightPropMatcher.MultiMatchCompound(a.Right, bs, ctxt);
                        // Results come out left-major. With 2 left results and 3 right results for
                        // each, 6 results are yielded, and the three for the first left result
                        // come before any for the second.
                        foreach (var rightRes in res2)
                        {
                            bs = rightRes;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// With a left pattern L and a right pattern R, this writes "(PgAdjacentOperator _:
            /// ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAdjacentOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same two-operand shape as the matcher above, for PgAllTopKeyOperator nodes.
        /// </summary>
        public class PgAllTopKeyOperatorMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            /// <summary>
            /// "this." is required here because the parameters hide the fields of the same name.
            /// </summary>
            public PgAllTopKeyOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Only a PgAllTopKeyOperator can succeed. For one, Left must match before Right is
            /// tried, and the two results are merged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAllTopKeyOperator a)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult leftMatchRes = LeftPropMatcher.MatchCompound(a.Left);
                    // Returning here skips the right operand entirely, so a failing Left hides
                    // whether Right would have matched.
                    if (!leftMatchRes.Success)
                    {
                        return leftMatchRes;
                    }
                    res = res.Combine(leftMatchRes);
                    IMatchResult rightMatchRes = RightPropMatcher.MatchCompound(a.Right);
                    if (!rightMatchRes.Success)
                    {
                        return rightMatchRes;
                    }
                    res = res.Combine(rightMatchRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields one result for each pairing of a Left alternative with a Right alternative
            /// built on it. A node of any other type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is PgAllTopKeyOperator a)
                {
                    var res = LeftPropMatcher.MultiMatchCompound(a.Left, bs, ctxt);
                    foreach (var leftRes in res)
                    {
                        bs = leftRes;
                        // The right search receives the bindings from this left result, so what
                        // Left has bound is the context in which Right is matched.
                        var res2 = RightPropMatcher.MultiMatchCompound(a.Right, bs, ctxt);
                        foreach (var rightRes in res2)
                        {
                            bs = rightRes;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the type name followed by the Left and Right groups joined by "&amp;", each
            /// labelled with its property path.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAllTopKeyOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Two-operand matcher for PgAndQueryOperator nodes.
        /// </summary>
        public class PgAndQueryOperatorMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public PgAndQueryOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Returns the combined result of both operands when both match. Otherwise it returns
            /// the result of the first operand that failed, or MatchResult.Fail when the node is
            /// not a PgAndQueryOperator.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAndQueryOperator a)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult leftMatchRes = LeftPropMatcher.MatchCompound(a.Left);
                    if (!leftMatchRes.Success)
                    {
                        return leftMatchRes;
                    }
                    res = res.Combine(leftMatchRes);
                    IMatchResult rightMatchRes = RightPropMatcher.MatchCompound(a.Right);
                    if (!rightMatchRes.Success)
                    {
                        return rightMatchRes;
                    }
                    res = res.Combine(rightMatchRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Nested enumeration over the operand alternatives. With 1 left result and 0 right
            /// results nothing is yielded, because each yielded result needs both operands matched.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is PgAndQueryOperator a)
                {
                    var res = LeftPropMatcher.MultiMatchCompound(a.Left, bs, ctxt);
                    foreach (var leftRes in res)
                    {
                        bs = leftRes;
                        var res2 = RightPropMatcher.MultiMatchCompound(a.Right, bs, ctxt);
                        foreach (var rightRes in res2)
                        {
                            // Overwriting bs here affects only what is yielded; the next left
                            // iteration sets it again from leftRes.
                            bs = rightRes;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type name and then the Left and Right sub-patterns, in that order;
            /// swapping the two calls would swap the groups in the text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAndQueryOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Two-operand matcher for PgAnyTopKeyOperator nodes.
        /// </summary>
        public class PgAnyTopKeyOperatorMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public PgAnyTopKeyOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }

            /// <summary>
            /// The steps run as type test, then Left, then Right, and each step can end the match.
            /// Only the type test produces MatchResult.Fail itself; later failures come from the
            /// sub-matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAnyTopKeyOperator a)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult leftMatchRes = LeftPropMatcher.MatchCompound(a.Left);
                    if (!leftMatchRes.Success)
                    {
                        return leftMatchRes;
                    }
                    res = res.Combine(leftMatchRes);
                    IMatchResult rightMatchRes = RightPropMatcher.MatchCompound(a.Right);
                    if (!rightMatchRes.Success)
                    {
                        return rightMatchRes;
                    }
                    res = res.Combine(rightMatchRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each yielded value holds the bindings after both operands have matched, starting
            /// from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is PgAnyTopKeyOperator a)
                {
                    var res = LeftPropMatcher.MultiMatchCompound(a.Left, bs, ctxt);
                    foreach (var leftRes in res)
                    {
                        bs = leftRes;
                        var res2 = RightPropMatcher.MultiMatchCompound(a.Right, bs, ctxt);
                        foreach (var rightRes in res2)
                        {
                            bs = rightRes;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Appends the type name and both operand patterns; the sub-matchers write into the
            /// same builder in place.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAnyTopKeyOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for PgArePararellOperator nodes, with one sub-matcher per operand.
        /// </summary>
        public class PgArePararellOperatorMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            /// <summary>
            /// Stores both sub-matchers as given; both are used by every later call.
            /// </summary>
            public PgArePararellOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Yields a merged result only when the node has this exact type and both operand
            /// sub-matchers succeed, tried left first.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgArePararellOperator a)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult leftMatchRes = LeftPropMatcher.MatchCompound(a.Left);
                    if (!leftMatchRes.Success)
                    {
                        return leftMatchRes;
                    }
                    res = res.Combine(leftMatchRes);
                    IMatchResult rightMatchRes = RightPropMatcher.MatchCompound(a.Right);
                    if (!rightMatchRes.Success)
                    {
                        return rightMatchRes;
                    }
                    res = res.Combine(rightMatchRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Follows the same left-then-right enumeration: the right search is started anew for
            /// each left alternative, so its cost multiplies with the number of left results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is PgArePararellOperator a)
                {
                    var res = LeftPropMatcher.MultiMatchCompound(a.Left, bs, ctxt);
                    foreach (var leftRes in res)
                    {
                        bs = leftRes;
                        var res2 = RightPropMatcher.MultiMatchCompound(a.Right, bs, ctxt);
                        foreach (var rightRes in res2)
                        {
                            bs = rightRes;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(PgArePararellOperator _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))" for
            /// sub-patterns L and R.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgArePararellOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Two-operand matcher for PgArePerpendicularOperator nodes.
        /// </summary>
        public class PgArePerpendicularOperatorMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public PgArePerpendicularOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// A mismatch on the type returns MatchResult.Fail without calling either sub-matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgArePerpendicularOperator a)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult leftMatchRes = LeftPropMatcher.MatchCompound(a.Left);
                    if (!leftMatchRes.Success)
                    {
                        return leftMatchRes;
                    }
                    res = res.Combine(leftMatchRes);
                    IMatchResult rightMatchRes = RightPropMatcher.MatchCompound(a.Right);
                    if (!rightMatchRes.Success)
                    {
                        return rightMatchRes;
                    }
                    // Reached only when both operands succeeded, so the returned result carries
                    // both children's contributions.
                    res = res.Combine(rightMatchRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// With an empty Right enumeration for some left result, that left result contributes
            /// nothing to the output, and the search moves on to the next left alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is PgArePerpendicularOperator a)
                {
                    var res = LeftPropMatcher.MultiMatchCompound(a.Left, bs, ctxt);
                    foreach (var leftRes in res)
                    {
                        bs = leftRes;
                        var res2 = RightPropMatcher.MultiMatchCompound(a.Right, bs, ctxt);
                        foreach (var rightRes in res2)
                        {
                            bs = rightRes;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the labelled Left and Right groups inside the node's ": (...)" section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgArePerpendicularOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Two-operand matcher for PgAreTheSameOperator nodes.
        /// </summary>
        public class PgAreTheSameOperatorMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public PgAreTheSameOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Checks Left, then Right, returning as soon as one fails; the starting
            /// MatchResult(true) keeps a successful match from depending on either child alone.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgAreTheSameOperator a)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult leftMatchRes = LeftPropMatcher.MatchCompound(a.Left);
                    if (!leftMatchRes.Success)
                    {
                        return leftMatchRes;
                    }
                    res = res.Combine(leftMatchRes);
                    IMatchResult rightMatchRes = RightPropMatcher.MatchCompound(a.Right);
                    if (!rightMatchRes.Success)
                    {
                        return rightMatchRes;
                    }
                    res = res.Combine(rightMatchRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Each right result is yielded as soon as it is found, so a caller that stops after
            /// the first result never runs the remaining searches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is PgAreTheSameOperator a)
                {
                    var res = LeftPropMatcher.MultiMatchCompound(a.Left, bs, ctxt);
                    foreach (var leftRes in res)
                    {
                        bs = leftRes;
                        var res2 = RightPropMatcher.MultiMatchCompound(a.Right, bs, ctxt);
                        foreach (var rightRes in res2)
                        {
                            bs = rightRes;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes this node's pattern; each operand's text comes from its own sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAreTheSameOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Two-operand matcher for PgClosestPointOperator nodes.
        /// </summary>
        public class PgClosestPointOperatorMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public PgClosestPointOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Merges the Left and Right results when both match; otherwise returns the failing
            /// child's result, or MatchResult.Fail on a type mismatch.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgClosestPointOperator a)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult leftMatchRes = LeftPropMatcher.MatchCompound(a.Left);
                    if (!leftMatchRes.Success)
                    {
                        return leftMatchRes;
                    }
                    res = res.Combine(leftMatchRes);
                    IMatchResult rightMatchRes = RightPropMatcher.MatchCompound(a.Right);
                    if (!rightMatchRes.Success)
                    {
                        return rightMatchRes;
                    }
                    res = res.Combine(rightMatchRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates every Right result for every Left result, feeding each left result's
            /// bindings into its right search.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is PgClosestPointOperator a)
                {
                    var res = LeftPropMatcher.MultiMatchCompound(a.Left, bs, ctxt);
                    foreach (var leftRes in res)
                    {
                        bs = leftRes;
                        var res2 = RightPropMatcher.MultiMatchCompound(a.Right, bs, ctxt);
                        foreach (var rightRes in res2)
                        {
                            bs = rightRes;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns L and R, this writes "(PgClosestPointOperator _: ((@`_.Left`
            /// :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgClosestPointOperator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PgDeleteFieldOperatorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the two operands of a PgDeleteFieldOperator, stored by the
            /// constructor and used by both matching methods.
            /// </summary>
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            /// <summary>
            /// The "this." prefix is needed because the parameters hide the fields.
            /// </summary>
            public PgDeleteFieldOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Matches Left first and then Right, combining both results. A failing child's result
            /// is returned as it is, and a node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PgDeleteFieldOperator a)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult leftMatchRes = LeftPropMatcher.MatchCompound(a.Left);
                    if (!leftMatchRes.Success)
                    {
                        return leftMatchRes;
                    }
                    res = res.Combine(leftMatchRes);
                    IMatchResult rightMatchRes = RightPropMatcher.MatchCompound(a.Right);
                    if (!rightMatchRes.Success)
                    {
                        return rightMatchRes;
                    }
                    res = res.Combine(rightMatchRes);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Lazily yields, for each Left result, every Right result found from it. When no
            /// combination matches or the type differs, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is PgDeleteFieldOperator a)
                {
                    var res = LeftPropMatcher.MultiMatchCompound(a.Left, bs, ctxt);
                    foreach (var leftRes in res)
                    {
                        bs = leftRes;
                        var res2 = RightPropMatcher.MultiMatchCompound(a.Right, bs, ctxt);
                        foreach (var rightRes in res2)
                        {
                            bs = rightRes;
                            yield return bs;
                        }
                    }
                }
            }
        }
    }
}
