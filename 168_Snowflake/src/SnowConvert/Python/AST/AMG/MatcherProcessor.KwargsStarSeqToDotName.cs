/*
 * Matchers for Python syntax-tree node types, used to test whether a node has a given shape. Each
 * matcher class is built with child matchers, one per property of its node type. `Match` checks
 * that the compound is that exact node type, runs the property matchers in declared order, and
 * merges their results with `Combine`, stopping at the first failure. `MultiMatchCompound` is a
 * lazy iterator: it passes the current binding state through each property matcher in turn and
 * yields every combination that survives. `GenerateMatchinePattern` writes a textual form of the
 * pattern into a shared `StringBuilder`. Optional properties go through an `OptionMatcher` and
 * match only when node and pattern agree on whether a value is present.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        public partial class PyKwargsStarSeqMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes `(PyKwargsStarSeq _: ((@`_.KwargOrStar` :A)&amp;(@`_.KwargOrStars` :B)))`,
            /// where A and B are whatever the two property matchers append. The property matchers
            /// write straight into the same builder, so their text lands in place between the
            /// labels and the closing brackets.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This opening bracket is closed by the last `Append`, and the one opened after
                // `": ("` is closed by the one before it. Keep the pairs matched if properties are
                // added or removed.
                builder.Append("(");
                builder.Append("PyKwargsStarSeq _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.KwargOrStar` :");
                    KwargOrStarPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                // `&` joins the property sub-patterns, so the text lists every property constraint
                // for one node.
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.KwargOrStars` :");
                    KwargOrStarsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a `PyStarredExpr` node through an optional `BackSlash` token and a required
        /// `Expr` compound, checked in that order.
        /// </summary>
        public class PyStarredExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// `Specified` says whether the pattern expects a backslash to be present. `Matcher` is
            /// consulted only when it does and the node has one.
            /// </summary>
            private OptionMatcher BackSlashPropMatcher;
            private IMatcher ExprPropMatcher;

            public PyStarredExprMatcher(OptionMatcher BackSlashPropMatcher, IMatcher ExprPropMatcher) 
            {
                this.BackSlashPropMatcher = BackSlashPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Returns the combined result of the backslash check and the `Expr` check, or the
            /// first failing result. Any other node type gives `MatchResult.Fail`.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult mr;
                if (compound is PyStarredExpr i) {
                    mr = new MatchResult(true);
                    IMatchResult pmr;
                    // Three cases. The node has a backslash and the pattern specifies one: match
                    // the token. Neither has one: trivial success. Only one side has it: fail. For
                    // example, a node with a backslash against an unspecified option fails even
                    // though nothing was asked of it.
                    if (i.BackSlash.HasValue && BackSlashPropMatcher.Specified) {
                        pmr = BackSlashPropMatcher.Matcher.MatchAtom(i.BackSlash.Value);
                    } else if (!i.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
                        pmr = new MatchResult(true);
                    } else {
                        pmr = MatchResult.Fail;
                    }
                    // Returns the child's own failing result rather than a fresh `Fail`, so
                    // whatever that result carries reaches the caller unchanged.
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                    // `Expr` is a compound node, so it goes through `MatchCompound`. The backslash
                    // token above is an atom and uses `MatchAtom`.
                    pmr = ExprPropMatcher.MatchCompound(i.Expr);
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                } else 
                    mr = MatchResult.Fail;
                return mr;
            }

            /// <summary>
            /// Nothing runs until the caller enumerates the sequence. A node of another type yields
            /// an empty sequence, which means no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is PyStarredExpr c) {
                    IEnumerable<IMatchResult> pmseq;
                    if (c.BackSlash.HasValue && BackSlashPropMatcher.Specified) {
                        pmseq = BackSlashPropMatcher.Matcher.MultiMatchAtom(c.BackSlash.Value, bs, ctxt);
                    } else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
                        // With no backslash on either side, the incoming state is passed on as the
                        // only candidate, so the nested `Expr` loop below still runs once from
                        // `currBs`.
                        pmseq = MatchResult.SingleElementSequence(bs);
                    } else {
                        // A presence mismatch ends the iterator with no results.
                        yield break;
                    }
                    // Each backslash result becomes the starting state for matching `Expr`, so all
                    // results are the sum over those states. For example, two backslash results
                    // that each allow three `Expr` bindings produce up to six yields, in that
                    // order.
                    foreach (var pmr in pmseq) {
                        // `bs` is reset from each outer result, so a state left by the inner loop
                        // never carries into the next outer candidate.
                        bs = pmr;
                        foreach (var pmr2 in ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt)) {
                            bs = pmr2;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Same layout as the other generators, with labels `_.BackSlash` and `_.Expr` in match
            /// order. The option matcher writes its own form, which covers the unspecified case.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyStarredExpr _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.BackSlash` :");
                    BackSlashPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a `PyDelTPrimaryBracedSlices` node by its single required compound property
        /// `TPrimaryBSlices`.
        /// </summary>
        public class PyDelTPrimaryBracedSlicesMatcher : BaseTypeMatcher
        {
            private IMatcher TPrimaryBSlicesPropMatcher;

            public PyDelTPrimaryBracedSlicesMatcher(IMatcher TPrimaryBSlicesPropMatcher) 
            {
                this.TPrimaryBSlicesPropMatcher = TPrimaryBSlicesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult mr;
                if (compound is PyDelTPrimaryBracedSlices i) {
                    mr = new MatchResult(true);
                    IMatchResult pmr;
                    // With only one property, the overall result is the child result merged into
                    // an initial success, or that child's failure.
                    pmr = TPrimaryBSlicesPropMatcher.MatchCompound(i.TPrimaryBSlices);
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                } else 
                    mr = MatchResult.Fail;
                return mr;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is PyDelTPrimaryBracedSlices i) {
                    // Yields exactly what the property matcher yields, each taken as the new
                    // state. If the child finds no binding, the node has no match.
                    foreach (var pmr in TPrimaryBSlicesPropMatcher.MultiMatchCompound(i.TPrimaryBSlices, bs, ctxt)) {
                        bs = pmr;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes `(PyDelTPrimaryBracedSlices _: ((@`_.TPrimaryBSlices` :X)))`, where X is the
            /// child's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDelTPrimaryBracedSlices _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.TPrimaryBSlices` :");
                    TPrimaryBSlicesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a `PyDelTPrimaryDotName` node through its one compound property, with the same
        /// delegate-and-combine shape as the braced-slices matcher.
        /// </summary>
        public class PyDelTPrimaryDotNameMatcher : BaseTypeMatcher
        {
            private IMatcher TPrimaryDotNamePropMatcher;

            public PyDelTPrimaryDotNameMatcher(IMatcher TPrimaryDotNamePropMatcher) 
            {
                this.TPrimaryDotNamePropMatcher = TPrimaryDotNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult mr;
                if (compound is PyDelTPrimaryDotName i) {
                    mr = new MatchResult(true);
                    IMatchResult pmr;
                    // Any failure of the child on `TPrimaryDotName` is returned as is.
                    pmr = TPrimaryDotNamePropMatcher.MatchCompound(i.TPrimaryDotName);
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                } else 
                    mr = MatchResult.Fail;
                return mr;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is PyDelTPrimaryDotName i) {
                    // Each child result is yielded in the child's order.
                    foreach (var pmr in TPrimaryDotNamePropMatcher.MultiMatchCompound(i.TPrimaryDotName, bs, ctxt)) {
                        bs = pmr;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Pattern text has a single labelled property, `_.TPrimaryDotName`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDelTPrimaryDotName _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.TPrimaryDotName` :");
                    TPrimaryDotNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a `PyDelTAtomTarget` node by delegating its compound `Target` to one child
        /// matcher.
        /// </summary>
        public class PyDelTAtomTargetMatcher : BaseTypeMatcher
        {
            private IMatcher TargetPropMatcher;

            public PyDelTAtomTargetMatcher(IMatcher TargetPropMatcher) 
            {
                this.TargetPropMatcher = TargetPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult mr;
                if (compound is PyDelTAtomTarget i) {
                    mr = new MatchResult(true);
                    IMatchResult pmr;
                    // The node type has been checked above, so the child sees only the `Target`
                    // compound.
                    pmr = TargetPropMatcher.MatchCompound(i.Target);
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                } else 
                    mr = MatchResult.Fail;
                return mr;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is PyDelTAtomTarget i) {
                    // A type mismatch skips this loop and the iterator ends empty.
                    foreach (var pmr in TargetPropMatcher.MultiMatchCompound(i.Target, bs, ctxt)) {
                        bs = pmr;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Emits the one-property pattern labelled `_.Target`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDelTAtomTarget _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Target` :");
                    TargetPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a `PyDelTAtomTargetsB` node whose `DelTargets` property is optional and, when
        /// present, a compound.
        /// </summary>
        public class PyDelTAtomTargetsBMatcher : BaseTypeMatcher
        {
            private OptionMatcher DelTargetsPropMatcher;

            public PyDelTAtomTargetsBMatcher(OptionMatcher DelTargetsPropMatcher) 
            {
                this.DelTargetsPropMatcher = DelTargetsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult mr;
                if (compound is PyDelTAtomTargetsB i) {
                    mr = new MatchResult(true);
                    IMatchResult pmr;
                    // Uses `MatchCompound` on `DelTargets.Value` because the optional value is a
                    // node, not a token. Presence must agree between node and pattern, or the
                    // match fails.
                    if (i.DelTargets.HasValue && DelTargetsPropMatcher.Specified) {
                        pmr = DelTargetsPropMatcher.Matcher.MatchCompound(i.DelTargets.Value);
                    } else if (!i.DelTargets.HasValue && !DelTargetsPropMatcher.Specified) {
                        // Both sides absent counts as success with no bindings of its own.
                        pmr = new MatchResult(true);
                    } else {
                        pmr = MatchResult.Fail;
                    }
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                } else 
                    mr = MatchResult.Fail;
                return mr;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is PyDelTAtomTargetsB i) {
                    IEnumerable<IMatchResult> pmseq;
                    if (i.DelTargets.HasValue && DelTargetsPropMatcher.Specified) {
                        pmseq = DelTargetsPropMatcher.Matcher.MultiMatchCompound(i.DelTargets.Value, bs, ctxt);
                    } else if (!i.DelTargets.HasValue && !DelTargetsPropMatcher.Specified) {
                        // When both sides have no `DelTargets`, the caller's state is yielded
                        // once, so an empty optional property still produces a match.
                        pmseq = MatchResult.SingleElementSequence(bs);
                    } else {
                        // A presence mismatch yields nothing.
                        yield break;
                    }
                    foreach (var pmr in pmseq) {
                        bs = pmr;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes the type name and the `_.DelTargets` sub-pattern produced by the option
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDelTAtomTargetsB _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.DelTargets` :");
                    DelTargetsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same logic as the `PyDelTAtomTargetsB` matcher, except the type check accepts only
        /// `PyDelTAtomTargetsP`. A B node fails here, and a P node fails there.
        /// </summary>
        public class PyDelTAtomTargetsPMatcher : BaseTypeMatcher
        {
            private OptionMatcher DelTargetsPropMatcher;

            public PyDelTAtomTargetsPMatcher(OptionMatcher DelTargetsPropMatcher) 
            {
                this.DelTargetsPropMatcher = DelTargetsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult mr;
                if (compound is PyDelTAtomTargetsP i) {
                    mr = new MatchResult(true);
                    IMatchResult pmr;
                    // Same presence rule for `DelTargets`: both present, delegate; both absent,
                    // succeed; otherwise fail.
                    if (i.DelTargets.HasValue && DelTargetsPropMatcher.Specified) {
                        pmr = DelTargetsPropMatcher.Matcher.MatchCompound(i.DelTargets.Value);
                    } else if (!i.DelTargets.HasValue && !DelTargetsPropMatcher.Specified) {
                        pmr = new MatchResult(true);
                    } else {
                        pmr = MatchResult.Fail;
                    }
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                } else 
                    mr = MatchResult.Fail;
                return mr;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is PyDelTAtomTargetsP i) {
                    IEnumerable<IMatchResult> pmseq;
                    if (i.DelTargets.HasValue && DelTargetsPropMatcher.Specified) {
                        pmseq = DelTargetsPropMatcher.Matcher.MultiMatchCompound(i.DelTargets.Value, bs, ctxt);
                    } else if (!i.DelTargets.HasValue && !DelTargetsPropMatcher.Specified) {
                        // The incoming state is passed on unchanged when neither side has
                        // `DelTargets`.
                        pmseq = MatchResult.SingleElementSequence(bs);
                    } else {
                        yield break;
                    }
                    foreach (var pmr in pmseq) {
                        bs = pmr;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Identical to the B variant's output apart from the type name `PyDelTAtomTargetsP`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDelTAtomTargetsP _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.DelTargets` :");
                    DelTargetsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a `PyDelTName` node. Its `Name` is an atom, so the child is called through the
        /// atom entry points.
        /// </summary>
        public class PyDelTNameMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            public PyDelTNameMatcher(IMatcher NamePropMatcher) 
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult mr;
                if (compound is PyDelTName i) {
                    mr = new MatchResult(true);
                    IMatchResult pmr;
                    // `MatchAtom`, not `MatchCompound`, because `Name` is a token value.
                    pmr = NamePropMatcher.MatchAtom(i.Name);
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                } else 
                    mr = MatchResult.Fail;
                return mr;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is PyDelTName i) {
                    // `MultiMatchAtom` receives the current state and yields each state extended
                    // by the name match.
                    foreach (var pmr in NamePropMatcher.MultiMatchAtom(i.Name, bs, ctxt)) {
                        bs = pmr;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes the pattern with the single label `_.Name`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDelTName _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a `PyBracedSlices` node by its required compound `Slices`.
        /// </summary>
        public class PyBracedSlicesMatcher : BaseTypeMatcher
        {
            private IMatcher SlicesPropMatcher;

            public PyBracedSlicesMatcher(IMatcher SlicesPropMatcher) 
            {
                this.SlicesPropMatcher = SlicesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult mr;
                if (compound is PyBracedSlices i) {
                    mr = new MatchResult(true);
                    IMatchResult pmr;
                    // The `Slices` result, or its failure, becomes the whole result.
                    pmr = SlicesPropMatcher.MatchCompound(i.Slices);
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                } else 
                    mr = MatchResult.Fail;
                return mr;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is PyBracedSlices i) {
                    // Results pass straight through, each one becoming the state yielded.
                    foreach (var pmr in SlicesPropMatcher.MultiMatchCompound(i.Slices, bs, ctxt)) {
                        bs = pmr;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes the one-property pattern labelled `_.Slices`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyBracedSlices _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Slices` :");
                    SlicesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a `PyDelTargets` node: a sequence of `PyDelTarget` items followed by an optional
        /// comma token.
        /// </summary>
        public class PyDelTargetsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher rather than an `IMatcher`, because `Target` holds several items
            /// that are matched as a list.
            /// </summary>
            private ISeqMatcher<PyDelTarget> TargetPropMatcher;
            private OptionMatcher CommaPropMatcher;

            public PyDelTargetsMatcher(ISeqMatcher<PyDelTarget> TargetPropMatcher, OptionMatcher CommaPropMatcher) 
            {
                this.TargetPropMatcher = TargetPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult mr;
                if (compound is PyDelTargets i) {
                    mr = new MatchResult(true);
                    IMatchResult pmr;
                    // The sequence matcher starts at position 0 of `Target`. The comma is checked
                    // only if the sequence matched.
                    pmr = TargetPropMatcher.Match(0, i.Target);
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                    // The trailing comma follows the same presence rule as other optional
                    // properties: a comma on the node against an unspecified pattern fails.
                    if (i.Comma.HasValue && CommaPropMatcher.Specified) {
                        pmr = CommaPropMatcher.Matcher.MatchAtom(i.Comma.Value);
                    } else if (!i.Comma.HasValue && !CommaPropMatcher.Specified) {
                        pmr = new MatchResult(true);
                    } else {
                        pmr = MatchResult.Fail;
                    }
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                } else 
                    mr = MatchResult.Fail;
                return mr;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is PyDelTargets c) {
                    // Each way the target sequence can match gives a state from which the comma is
                    // then matched. Results are yielded in target order, then comma order.
                    foreach (var pmr in TargetPropMatcher.MultiMatch(0, c.Target, bs, ctxt)) {
                        bs = pmr;
                        IEnumerable<IMatchResult> pmseq;
                        if (c.Comma.HasValue && CommaPropMatcher.Specified) {
                            pmseq = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, bs, ctxt);
                        } else if (!c.Comma.HasValue && !CommaPropMatcher.Specified) {
                            pmseq = MatchResult.SingleElementSequence(bs);
                        } else {
                            // `break` leaves the outer loop and ends the iterator with no results.
                            // Since the comma check does not depend on the target result, every
                            // later target result would fail the same way.
                            break;
                        }
                        // Each comma result is yielded as the final state for this target binding.
                        foreach (var pmr2 in pmseq) {
                            bs = pmr2;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the `_.Target` sequence pattern and the `_.Comma` option pattern joined by
            /// `&amp;`, in match order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDelTargets _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Target` :");
                    TargetPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&");
                {
                    builder.Append("(");
                    builder.Append("@`_.Comma` :");
                    CommaPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class PyDotNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// `BackSlashPropMatcher` handles the optional backslash token before the name, and
            /// `NamePropMatcher` handles the required name atom.
            /// </summary>
            private OptionMatcher BackSlashPropMatcher;
            private IMatcher NamePropMatcher;

            public PyDotNameMatcher(OptionMatcher BackSlashPropMatcher, IMatcher NamePropMatcher) 
            {
                this.BackSlashPropMatcher = BackSlashPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Matches a `PyDotName` node: backslash check first, then `Name`, combining both
            /// results, with the first failure returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult mr;
                if (compound is PyDotName i) {
                    mr = new MatchResult(true);
                    IMatchResult pmr;
                    // Backslash presence must agree: both present, match the token; both absent,
                    // succeed; otherwise fail.
                    if (i.BackSlash.HasValue && BackSlashPropMatcher.Specified) {
                        pmr = BackSlashPropMatcher.Matcher.MatchAtom(i.BackSlash.Value);
                    } else if (!i.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
                        pmr = new MatchResult(true);
                    } else {
                        pmr = MatchResult.Fail;
                    }
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                    // `Name` is an atom, so it is checked with `MatchAtom` after the backslash
                    // result has been merged.
                    pmr = NamePropMatcher.MatchAtom(i.Name);
                    if (!pmr.Success) {
                        return pmr;
                    }
                    mr = mr.Combine(pmr);
                } else 
                    mr = MatchResult.Fail;
                return mr;
            }

            /// <summary>
            /// Lazy multi-match over the optional backslash and then the name. A node of another
            /// type or a backslash mismatch gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is PyDotName c) {
                    IEnumerable<IMatchResult> pmseq;
                    if (c.BackSlash.HasValue && BackSlashPropMatcher.Specified) {
                        pmseq = BackSlashPropMatcher.Matcher.MultiMatchAtom(c.BackSlash.Value, bs, ctxt);
                    } else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
                        // Without a backslash on either side, the caller's state is the single
                        // starting point for matching the name.
                        pmseq = MatchResult.SingleElementSequence(bs);
                    } else {
                        yield break;
                    }
                    foreach (var pmr in pmseq) {
                        bs = pmr;
                        // Each backslash state is extended by every name binding. For example, one
                        // backslash state and two name bindings give two yields.
                        foreach (var pmr2 in NamePropMatcher.MultiMatchAtom(c.Name, bs, ctxt)) {
                            bs = pmr2;
                            yield return bs;
                        }
                    }
                }
            }
        }
    }
}
