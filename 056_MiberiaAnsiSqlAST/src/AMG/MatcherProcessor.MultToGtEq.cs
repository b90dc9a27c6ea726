/*
 * Provides matchers for binary SQL expression nodes: each one checks a node's runtime type
 * (SqlMult, SqlPlus, SqlRShift, SqlAnd, SqlOr, SqlDifferent, SqlEql, SqlGt or SqlGtEq) and then
 * hands the node's Left and Right children, plus an optional Alias on the comparison nodes, to
 * child matchers. Match gives a single result: it walks the children in a fixed order, stops at
 * the first failure and folds the successes together with Combine. MultiMatchCompound lazily
 * yields every combination of child results, passing each partial result on as the base for the
 * next child. GenerateMatchinePattern writes a textual pattern that nests the child matchers' own
 * patterns.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.AnsiSql.AST.AMG
{
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlMultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates all ways a SqlMult node can match, built from the shared LeftPropMatcher
            /// and RightPropMatcher fields; the result is a lazy iterator, so no child matcher runs
            /// until the caller starts enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The incoming result currBs is the seed that the left matcher extends; the right
                // matcher then extends each left result in turn.
                IMatchResult acc = currBs;
                // Any other node type yields an empty sequence, so the caller sees zero matches
                // rather than a failed result object.
                if (compound is SqlMult)
                {
                    var target = (SqlMult)compound;
                    // The nested loops produce the cross product of alternatives: if the left
                    // child yields 2 results and the right child yields 3 for each of them, this
                    // method yields 2 × 3 = 6 results, with the left alternatives in the outer
                    // order.
                    foreach (var leftRes in LeftPropMatcher.MultiMatchCompound(target.Left, acc, ctxt))
                    {
                        acc = leftRes;
                        // The current left result is passed in as the base, so whatever the left
                        // match recorded is visible to the right child and carried into its
                        // results; swapping the order of the loops would change which side sees
                        // the other's results.
                        foreach (var rightRes in RightPropMatcher.MultiMatchCompound(target.Right, acc, ctxt))
                        {
                            acc = rightRes;
                            yield return acc;
                        }
                    }
                }
            }
            /// <summary>
            /// Appends a pattern of the form "(SqlMult _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))",
            /// where L and R are written by the child matchers in place, so the final text depends
            /// on those matchers appending balanced output to the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMult _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" joins the per-property sub-patterns; the opening and closing parentheses
                // around it must stay paired, since four are opened and four are closed overall.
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
        /// Matches SqlPlus nodes by delegating Left and Right to the two child matchers passed in
        /// at construction.
        /// </summary>
        public class SqlPlusMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matchers for the node's Left and Right properties; the constructor does not
            /// check them for null, and every method here dereferences them once the type check
            /// passes.
            /// </summary>
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public SqlPlusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Returns one result: Fail for any other node type, otherwise the combination of both
            /// child results, or the first child result that fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res = null;
                if (compound is SqlPlus)
                {
                    // Starts from a successful empty result, so Combine has a seed to fold the
                    // child results into.
                    res = new MatchResult(true);
                    var target = (SqlPlus)compound;
                    var internalRes = LeftPropMatcher.MatchCompound(target.Left);
                    // On failure the child's own result is returned as is, not MatchResult.Fail,
                    // and the right child is never tried; Left is always checked before Right.
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    internalRes = RightPropMatcher.MatchCompound(target.Right);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                }
                else
                {
                    // Non-SqlPlus input fails without touching either child matcher.
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Same lazy cross-product enumeration as the other binary matchers, restricted to
            /// SqlPlus; an empty sequence means no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is SqlPlus)
                {
                    var target = (SqlPlus)compound;
                    foreach (var leftRes in LeftPropMatcher.MultiMatchCompound(target.Left, acc, ctxt))
                    {
                        acc = leftRes;
                        foreach (var rightRes in RightPropMatcher.MultiMatchCompound(target.Right, acc, ctxt))
                        {
                            acc = rightRes;
                            yield return acc;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(SqlPlus _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))" with the child patterns
            /// inserted in place of L and R.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPlus _");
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
        /// Matches SqlRShift nodes; its structure is the same as the SqlPlus matcher, differing
        /// only in the node type tested and the type name written into the pattern.
        /// </summary>
        public class SqlRShiftMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public SqlRShiftMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Checks Left, then Right, stopping at the first failing child and returning that
            /// child's result; other node types get MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res = null;
                if (compound is SqlRShift)
                {
                    res = new MatchResult(true);
                    var target = (SqlRShift)compound;
                    var internalRes = LeftPropMatcher.MatchCompound(target.Left);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    internalRes = RightPropMatcher.MatchCompound(target.Right);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Yields each left-then-right result combination for a SqlRShift node, threading the
            /// left result into the right match; other types yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is SqlRShift)
                {
                    var target = (SqlRShift)compound;
                    foreach (var leftRes in LeftPropMatcher.MultiMatchCompound(target.Left, acc, ctxt))
                    {
                        acc = leftRes;
                        foreach (var rightRes in RightPropMatcher.MultiMatchCompound(target.Right, acc, ctxt))
                        {
                            acc = rightRes;
                            yield return acc;
                        }
                    }
                }
            }
            /// <summary>
            /// Emits the SqlRShift pattern with the Left and Right sub-patterns joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRShift _");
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
        /// Matches SqlAnd nodes through Left and Right child matchers, following the same
        /// two-property layout as the other binary matchers here.
        /// </summary>
        public class SqlAndMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public SqlAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Single-result match for SqlAnd: type test first, then Left, then Right, returning
            /// early with the failing child's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res = null;
                if (compound is SqlAnd)
                {
                    res = new MatchResult(true);
                    var target = (SqlAnd)compound;
                    var internalRes = LeftPropMatcher.MatchCompound(target.Left);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    internalRes = RightPropMatcher.MatchCompound(target.Right);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Lazy enumeration of every SqlAnd match; each yielded value already holds whatever
            /// the left and right child matches recorded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is SqlAnd)
                {
                    var target = (SqlAnd)compound;
                    foreach (var leftRes in LeftPropMatcher.MultiMatchCompound(target.Left, acc, ctxt))
                    {
                        acc = leftRes;
                        foreach (var rightRes in RightPropMatcher.MultiMatchCompound(target.Right, acc, ctxt))
                        {
                            acc = rightRes;
                            yield return acc;
                        }
                    }
                }
            }
            /// <summary>
            /// Emits "(SqlAnd _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))" into the shared builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAnd _");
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
        /// Matches SqlOr nodes by their Left and Right children; the node's type is the only thing
        /// this matcher checks itself.
        /// </summary>
        public class SqlOrMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            IMatcher RightPropMatcher;
            public SqlOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Single-result match for SqlOr, stopping at the first failing child, with Left always
            /// tried before Right.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res = null;
                if (compound is SqlOr)
                {
                    res = new MatchResult(true);
                    var target = (SqlOr)compound;
                    var internalRes = LeftPropMatcher.MatchCompound(target.Left);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    internalRes = RightPropMatcher.MatchCompound(target.Right);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Yields the cross product of left and right match alternatives for a SqlOr node; a
            /// node of another type produces an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is SqlOr)
                {
                    var target = (SqlOr)compound;
                    foreach (var leftRes in LeftPropMatcher.MultiMatchCompound(target.Left, acc, ctxt))
                    {
                        acc = leftRes;
                        foreach (var rightRes in RightPropMatcher.MultiMatchCompound(target.Right, acc, ctxt))
                        {
                            acc = rightRes;
                            yield return acc;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the SqlOr pattern, nesting the child patterns for Left and Right.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlOr _");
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
        /// Matches SqlDifferent nodes, which besides Left and Right carry an optional Alias checked
        /// between the two.
        /// </summary>
        public class SqlDifferentMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            /// <summary>
            /// Holds the alias requirement: Specified says whether the pattern expects an alias,
            /// and Matcher checks its value when both sides have one.
            /// </summary>
            OptionMatcher AliasPropMatcher;
            IMatcher RightPropMatcher;
            public SqlDifferentMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res = null;
                if (compound is SqlDifferent)
                {
                    res = new MatchResult(true);
                    var target = (SqlDifferent)compound;
                    var internalRes = LeftPropMatcher.MatchCompound(target.Left);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    // The alias rule has three cases: node alias present and pattern specified
                    // means match the value; both absent means success; any mismatch (for example
                    // the node has an alias but the pattern does not specify one) fails.
                    if (target.Alias.HasValue && AliasPropMatcher.Specified)
                    {
                        internalRes = AliasPropMatcher.Matcher.MatchAtom(target.Alias.Value);
                    }
                    else if (!target.Alias.HasValue && !AliasPropMatcher.Specified)
                    {
                        // A fresh successful result adds nothing when combined, so an absent alias
                        // on both sides leaves the result unchanged.
                        internalRes = new MatchResult(true);
                    }
                    else
                    {
                        // One side has an alias and the other does not, so the match fails before
                        // the right child is ever tried.
                        internalRes = MatchResult.Fail;
                    }
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    internalRes = RightPropMatcher.MatchCompound(target.Right);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Enumerates matches in Left, Alias, Right order, each stage extending the previous
            /// stage's result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is SqlDifferent)
                {
                    var target = (SqlDifferent)compound;
                    foreach (var leftRes in LeftPropMatcher.MultiMatchCompound(target.Left, acc, ctxt))
                    {
                        acc = leftRes;
                        IEnumerable<IMatchResult> aliasRes;
                        if (target.Alias.HasValue && AliasPropMatcher.Specified)
                        {
                            // The alias value is matched as an atom and may itself yield several
                            // alternatives, each extending the current left result.
                            aliasRes = AliasPropMatcher.Matcher.MultiMatchAtom(target.Alias.Value, acc, ctxt);
                        }
                        else if (!target.Alias.HasValue && !AliasPropMatcher.Specified)
                        {
                            // Wraps the current result in a one-element sequence so that the loop
                            // below runs exactly once with acc unchanged.
                            aliasRes = MatchResult.SingleElementSequence(acc);
                        }
                        else
                        {
                            // Ends the whole enumeration, not just this left alternative; this
                            // loses nothing, since the alias mismatch does not depend on the left
                            // result and would fail for every left alternative alike.
                            yield break;
                        }
                        // For each alias alternative the right child is matched from that alias
                        // result, so the total count is the product of the left, alias and right
                        // alternatives.
                        foreach (var auxAcc in aliasRes)
                        {
                            acc = auxAcc;
                            foreach (var rightRes in RightPropMatcher.MultiMatchCompound(target.Right, acc, ctxt))
                            {
                                acc = rightRes;
                                yield return acc;
                            }
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlDifferent _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // Adds the Alias sub-pattern, written by the OptionMatcher itself, as a third
                // conjunct between Left and Right.
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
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
        /// Matches SqlEql nodes through Left, an optional Alias and Right, following the same rules
        /// as the SqlDifferent matcher.
        /// </summary>
        public class SqlEqlMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            OptionMatcher AliasPropMatcher;
            IMatcher RightPropMatcher;
            public SqlEqlMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res = null;
                if (compound is SqlEql)
                {
                    res = new MatchResult(true);
                    var target = (SqlEql)compound;
                    var internalRes = LeftPropMatcher.MatchCompound(target.Left);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    // Alias present on both sides means match the value; absent on both sides
                    // means success; a one-sided alias fails the match.
                    if (target.Alias.HasValue && AliasPropMatcher.Specified)
                    {
                        internalRes = AliasPropMatcher.Matcher.MatchAtom(target.Alias.Value);
                    }
                    else if (!target.Alias.HasValue && !AliasPropMatcher.Specified)
                    {
                        internalRes = new MatchResult(true);
                    }
                    else
                    {
                        internalRes = MatchResult.Fail;
                    }
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    internalRes = RightPropMatcher.MatchCompound(target.Right);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is SqlEql)
                {
                    var target = (SqlEql)compound;
                    foreach (var leftRes in LeftPropMatcher.MultiMatchCompound(target.Left, acc, ctxt))
                    {
                        acc = leftRes;
                        IEnumerable<IMatchResult> aliasRes;
                        if (target.Alias.HasValue && AliasPropMatcher.Specified)
                        {
                            // Each alias alternative extends the current left result before the
                            // right child is enumerated from it.
                            aliasRes = AliasPropMatcher.Matcher.MultiMatchAtom(target.Alias.Value, acc, ctxt);
                        }
                        else if (!target.Alias.HasValue && !AliasPropMatcher.Specified)
                        {
                            aliasRes = MatchResult.SingleElementSequence(acc);
                        }
                        else
                        {
                            // An alias mismatch is the same for every left alternative, so
                            // stopping the whole sequence here is equivalent to skipping each of
                            // them.
                            yield break;
                        }
                        foreach (var auxAcc in aliasRes)
                        {
                            acc = auxAcc;
                            foreach (var rightRes in RightPropMatcher.MultiMatchCompound(target.Right, acc, ctxt))
                            {
                                acc = rightRes;
                                yield return acc;
                            }
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlEql _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // The Alias conjunct sits between Left and Right, matching the order in which the
                // match methods check them.
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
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
        /// Matches SqlGt nodes through Left, an optional Alias and Right, using the three-way alias
        /// rule shared by the comparison matchers here.
        /// </summary>
        public class SqlGtMatcher : BaseTypeMatcher
        {
            IMatcher LeftPropMatcher;
            OptionMatcher AliasPropMatcher;
            IMatcher RightPropMatcher;
            public SqlGtMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res = null;
                if (compound is SqlGt)
                {
                    res = new MatchResult(true);
                    var target = (SqlGt)compound;
                    var internalRes = LeftPropMatcher.MatchCompound(target.Left);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    // Only a present alias with a specified pattern calls the atom matcher; both
                    // absent succeed, and a one-sided alias fails.
                    if (target.Alias.HasValue && AliasPropMatcher.Specified)
                    {
                        internalRes = AliasPropMatcher.Matcher.MatchAtom(target.Alias.Value);
                    }
                    else if (!target.Alias.HasValue && !AliasPropMatcher.Specified)
                    {
                        internalRes = new MatchResult(true);
                    }
                    else
                    {
                        internalRes = MatchResult.Fail;
                    }
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    internalRes = RightPropMatcher.MatchCompound(target.Right);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is SqlGt)
                {
                    var target = (SqlGt)compound;
                    foreach (var leftRes in LeftPropMatcher.MultiMatchCompound(target.Left, acc, ctxt))
                    {
                        acc = leftRes;
                        IEnumerable<IMatchResult> aliasRes;
                        // The alias stage either yields alternatives from the atom matcher or
                        // passes acc through once; a mismatch falls to the yield break below.
                        if (target.Alias.HasValue && AliasPropMatcher.Specified)
                        {
                            aliasRes = AliasPropMatcher.Matcher.MultiMatchAtom(target.Alias.Value, acc, ctxt);
                        }
                        else if (!target.Alias.HasValue && !AliasPropMatcher.Specified)
                        {
                            aliasRes = MatchResult.SingleElementSequence(acc);
                        }
                        else
                        {
                            // Stops the enumeration as a whole, because no left alternative can
                            // rescue an alias presence mismatch.
                            yield break;
                        }
                        foreach (var auxAcc in aliasRes)
                        {
                            acc = auxAcc;
                            foreach (var rightRes in RightPropMatcher.MultiMatchCompound(target.Right, acc, ctxt))
                            {
                                acc = rightRes;
                                yield return acc;
                            }
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlGt _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // Writes the Alias sub-pattern between the Left and Right conjuncts, so the
                // pattern text has three parts joined by "&".
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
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
        public partial class SqlGtEqMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matchers for the SqlGtEq node's Left, optional Alias and Right properties,
            /// assigned by the constructor below without null checks.
            /// </summary>
            IMatcher LeftPropMatcher;
            OptionMatcher AliasPropMatcher;
            IMatcher RightPropMatcher;
            public SqlGtEqMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.AliasPropMatcher = AliasPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Single-result match for SqlGtEq: type test, then Left, Alias and Right in that
            /// order, returning the first failing stage's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res = null;
                if (compound is SqlGtEq)
                {
                    res = new MatchResult(true);
                    var target = (SqlGtEq)compound;
                    var internalRes = LeftPropMatcher.MatchCompound(target.Left);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    // Same alias rule as the other comparison matchers: matched only when both the
                    // node and the pattern have one, and both absent counts as success.
                    if (target.Alias.HasValue && AliasPropMatcher.Specified)
                    {
                        internalRes = AliasPropMatcher.Matcher.MatchAtom(target.Alias.Value);
                    }
                    else if (!target.Alias.HasValue && !AliasPropMatcher.Specified)
                    {
                        internalRes = new MatchResult(true);
                    }
                    else
                    {
                        // A one-sided alias fails here, so the right child is not matched.
                        internalRes = MatchResult.Fail;
                    }
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                    internalRes = RightPropMatcher.MatchCompound(target.Right);
                    if (!internalRes.Success)
                        return internalRes;
                    res = res.Combine(internalRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }
        }
    }
}
