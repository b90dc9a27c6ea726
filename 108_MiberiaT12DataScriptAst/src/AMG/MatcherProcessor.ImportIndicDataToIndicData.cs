/*
 * Matchers that test parsed import and indicator statement nodes against a pattern, holding one
 * sub-matcher for each property of the node. Each matcher first checks the node's runtime type and
 * then visits its properties in a fixed order, passing each property value to the matcher for that
 * property. An optional property matches only when the node having a value agrees with whether its
 * OptionMatcher is Specified. Match returns one combined result and stops at the first property
 * that fails. MultiMatchCompound is a lazy iterator that feeds the bindings from each property
 * into the next and yields every complete combination. GenerateMatchinePattern writes the same
 * pattern as text, with the properties in the same order joined by '&'.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST.AMG;
using System.Collections.Generic;
using System.Text;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class TdsImportIndicDataMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every way this node can match, starting from the bindings in currBs. The
            /// properties are matched in the order Point, DeferCols, TotCols, DeferLimit, File, and
            /// each level loops over the results of the level before it. If Point gives 2 results
            /// and File gives 3 for each of them, while the other properties pass through, up to 6
            /// results are yielded. Because this is an iterator, none of the body runs until a
            /// caller starts enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs is a working copy that is reassigned at each nesting level before it is used,
                // so each inner matcher starts from the result its enclosing loop is currently
                // visiting.
                var bs = currBs;
                // A node of another type, or null (for which `is` is false), skips the whole
                // block, so the sequence is empty rather than a failed result.
                if (compound is TdsImportIndicData)
                {
                    TdsImportIndicData c = (TdsImportIndicData)compound;
                    IEnumerable<IMatchResult> pr;
                    // Delegate only when the node has a Point and the pattern specifies one;
                    // having a value on only one of the two sides is a mismatch.
                    if (c.Point.HasValue && PointPropMatcher.Specified)
                    {
                        pr = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, bs, ctxt);
                    }

                    else if ((!c.Point.HasValue && !PointPropMatcher.Specified))
                    {
                        // When neither side has a Point, the current bindings go on unchanged as
                        // the single outcome of this level.
                        pr = MatchResult.SingleElementSequence(bs);
                    }

                    else
                    {
                        // A presence mismatch means no combination can succeed, so the enumeration
                        // ends without yielding anything.
                        yield break;
                    }

                    // Each result from Point becomes the starting bindings for DeferCols, which
                    // gives depth-first backtracking across the properties.
                    foreach (var pr1 in pr)
                    {
                        {
                            IEnumerable<IMatchResult> pr2;
                            bs = pr1;
                            if (c.DeferCols.HasValue && DeferColsPropMatcher.Specified)
                            {
                                pr2 = DeferColsPropMatcher.Matcher.MultiMatchCompound(c.DeferCols.Value, bs, ctxt);
                            }

                            else if ((!c.DeferCols.HasValue && !DeferColsPropMatcher.Specified))
                            {
                                pr2 = MatchResult.SingleElementSequence(bs);
                            }

                            else
                            {
                                // The DeferCols presence check depends only on the node and the
                                // matcher, so it gives the same answer on every iteration. Leaving
                                // the outer loop here ends the iterator with nothing yielded,
                                // because no code follows that loop. The Point matcher will
                                // already have produced its first result by this point.
                                break;
                            }

                            // DeferCols, TotCols and DeferLimit are matched as compounds, not
                            // atoms, so the nested MultiMatchCompound of the option's inner
                            // matcher is used.
                            foreach (var pr21 in pr2)
                            {
                                {
                                    IEnumerable<IMatchResult> pr3;
                                    bs = pr21;
                                    if (c.TotCols.HasValue && TotColsPropMatcher.Specified)
                                    {
                                        pr3 = TotColsPropMatcher.Matcher.MultiMatchCompound(c.TotCols.Value, bs, ctxt);
                                    }

                                    else if ((!c.TotCols.HasValue && !TotColsPropMatcher.Specified))
                                    {
                                        pr3 = MatchResult.SingleElementSequence(bs);
                                    }

                                    else
                                    {
                                        // As with Point, a TotCols mismatch ends the whole
                                        // sequence, because every other branch would reach the
                                        // same check.
                                        yield break;
                                    }

                                    foreach (var pr31 in pr3)
                                    {
                                        {
                                            IEnumerable<IMatchResult> pr4;
                                            bs = pr31;
                                            if (c.DeferLimit.HasValue && DeferLimitPropMatcher.Specified)
                                            {
                                                pr4 = DeferLimitPropMatcher.Matcher.MultiMatchCompound(c.DeferLimit.Value, bs, ctxt);
                                            }

                                            else if ((!c.DeferLimit.HasValue && !DeferLimitPropMatcher.Specified))
                                            {
                                                pr4 = MatchResult.SingleElementSequence(bs);
                                            }

                                            else
                                            {
                                                yield break;
                                            }

                                            foreach (var pr41 in pr4)
                                            {
                                                {
                                                    IEnumerable<IMatchResult> pr5;
                                                    bs = pr41;
                                                    // File is not optional, so its matcher is always
                                                    // called and has no presence check. A File matcher
                                                    // that yields nothing removes this branch.
                                                    pr5 = FilePropMatcher.MultiMatchCompound(c.File, bs, ctxt);
                                                    foreach (var pr_5 in pr5)
                                                    {
                                                        {
                                                            bs = pr_5;
                                                            // Only bindings that passed all five properties get
                                                            // here. Each one is yielded as a separate
                                                            // alternative, in the order produced by the nested
                                                            // loops.
                                                            yield return bs;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Builds text of the form "(TdsImportIndicData _: ((@`_.Point` :P)&amp;(@`_.DeferCols`
            /// :D)&amp;...&amp;(@`_.File` :F)))", where each letter is the text its sub-matcher
            /// appends. The property order matches the order used when matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsImportIndicData ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DeferCols` :");
                DeferColsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TotCols` :");
                TotColsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DeferLimit` :");
                DeferLimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.File` :");
                FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // This closes the "(" opened before the type name and the "(" opened after ": ",
                // so the parentheses stay balanced. Each property group closes its own "(".
                builder.Append("))");
            }
        }
    }
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Matches nodes with an optional Point and a required File.
        /// </summary>
        public class TdsImportReportMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The Specified flag of this OptionMatcher decides whether the node must have a Point;
            /// Matcher is used only when both sides have one.
            /// </summary>
            private OptionMatcher PointPropMatcher;

            /// <summary>
            /// Applied to File on every successful type check, as a compound.
            /// </summary>
            private IMatcher FilePropMatcher;

            public TdsImportReportMatcher(OptionMatcher PointPropMatcher, IMatcher FilePropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.FilePropMatcher = FilePropMatcher;
            }

            /// <summary>
            /// Checks Point and then File. It returns the first failing property result unchanged,
            /// so a caller sees why it failed rather than a combined result. On success, the result
            /// is the starting MatchResult(true) combined with each property result from left to
            /// right.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is TdsImportReport)
                {
                    TdsImportReport c = (TdsImportReport)compound;
                    // This neutral success is the seed that each property result is combined into.
                    r = new MatchResult(true);
                    IMatchResult pr;
                    // The same presence rule as in the iterator: delegate only when both sides
                    // have a Point.
                    if (c.Point.HasValue && PointPropMatcher.Specified)
                    {
                        pr = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
                    }

                    else if ((!c.Point.HasValue && !PointPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        // The node and pattern disagree on whether Point exists.
                        pr = MatchResult.Fail;
                    }

                    // Returning early skips File entirely, so the File matcher never runs after a
                    // Point failure.
                    if (!pr.Success)
                    {
                        return pr;
                    }

                    // Folding each result in as soon as it succeeds means r holds only successes;
                    // a failing pr is never combined.
                    r = r.Combine(pr);
                    // File is matched as a compound with no presence check.
                    pr = FilePropMatcher.MatchCompound(c.File);
                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                }

                else
                {
                    // Any other node type, or null, fails without consulting the sub-matchers.
                    r = MatchResult.Fail;
                }

                return r;
            }

            /// <summary>
            /// A lazy version of Match that can produce several alternatives. Each Point result is
            /// used as the bindings for the File matcher, and every File result is yielded. A node
            /// of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdsImportReport)
                {
                    TdsImportReport c = (TdsImportReport)compound;
                    IEnumerable<IMatchResult> pr;
                    if (c.Point.HasValue && PointPropMatcher.Specified)
                    {
                        pr = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, bs, ctxt);
                    }

                    else if ((!c.Point.HasValue && !PointPropMatcher.Specified))
                    {
                        pr = MatchResult.SingleElementSequence(bs);
                    }

                    else
                    {
                        // With a Point mismatch no File match is tried, and the sequence is empty.
                        yield break;
                    }

                    foreach (var pr1 in pr)
                    {
                        {
                            IEnumerable<IMatchResult> pr2;
                            bs = pr1;
                            // The File matcher receives the bindings from the current Point
                            // alternative, so bindings from Point stay visible while File is
                            // matched.
                            pr2 = FilePropMatcher.MultiMatchCompound(c.File, bs, ctxt);
                            foreach (var pr_2 in pr2)
                            {
                                {
                                    bs = pr_2;
                                    // Each complete alternative is yielded on its own; callers
                                    // that need only one can stop enumerating after the first.
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TdsImportReport _: ((@`_.Point` :P)&amp;(@`_.File` :F)))", with P and F
            /// appended by the sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsImportReport ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.File` :");
                FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
    }
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Matches nodes whose only checked property is the optional Point.
        /// </summary>
        public class TdsImportResetMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;

            public TdsImportResetMatcher(OptionMatcher PointPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
            }

            /// <summary>
            /// The result is MatchResult(true) combined with the Point result, or that Point result
            /// alone when it fails. A node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is TdsImportReset)
                {
                    TdsImportReset c = (TdsImportReset)compound;
                    r = new MatchResult(true);
                    IMatchResult pr;
                    if (c.Point.HasValue && PointPropMatcher.Specified)
                    {
                        pr = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
                    }

                    else if ((!c.Point.HasValue && !PointPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        // Reached when exactly one of the node and the pattern has a Point.
                        pr = MatchResult.Fail;
                    }

                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                }

                else
                {
                    r = MatchResult.Fail;
                }

                return r;
            }

            /// <summary>
            /// Yields one result for each Point alternative. When both sides lack a Point, it
            /// yields exactly one result, carrying the incoming bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdsImportReset)
                {
                    TdsImportReset c = (TdsImportReset)compound;
                    IEnumerable<IMatchResult> pr;
                    if (c.Point.HasValue && PointPropMatcher.Specified)
                    {
                        pr = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, bs, ctxt);
                    }

                    else if ((!c.Point.HasValue && !PointPropMatcher.Specified))
                    {
                        pr = MatchResult.SingleElementSequence(bs);
                    }

                    else
                    {
                        // A mismatch gives an empty sequence rather than a result that reports
                        // failure.
                        yield break;
                    }

                    foreach (var pr1 in pr)
                    {
                        {
                            bs = pr1;
                            // The last property, so each Point result is a finished match.
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TdsImportReset _: ((@`_.Point` :P)))". The last "))" closes the group
            /// opened after ": " and the outer group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsImportReset ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
    }
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Matches nodes with Point, Separator, DeferCols, DeferLimit and File, in that order.
        /// Separator and File are required, and the other three are optional.
        /// </summary>
        public class TdsImportVartextMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;

            /// <summary>
            /// A plain IMatcher, so Separator is always delegated, and it is matched as an atom.
            /// </summary>
            private IMatcher SeparatorPropMatcher;

            private OptionMatcher DeferColsPropMatcher;

            private OptionMatcher DeferLimitPropMatcher;

            private IMatcher FilePropMatcher;

            public TdsImportVartextMatcher(OptionMatcher PointPropMatcher, IMatcher SeparatorPropMatcher, OptionMatcher DeferColsPropMatcher, OptionMatcher DeferLimitPropMatcher, IMatcher FilePropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SeparatorPropMatcher = SeparatorPropMatcher;
                this.DeferColsPropMatcher = DeferColsPropMatcher;
                this.DeferLimitPropMatcher = DeferLimitPropMatcher;
                this.FilePropMatcher = FilePropMatcher;
            }

            /// <summary>
            /// Walks the five properties in order and returns the first failing result unchanged.
            /// On success, all five results are combined into the seed MatchResult(true). A failure
            /// at Point, for example, means Separator and the later matchers are never called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is TdsImportVartext)
                {
                    TdsImportVartext c = (TdsImportVartext)compound;
                    r = new MatchResult(true);
                    IMatchResult pr;
                    if (c.Point.HasValue && PointPropMatcher.Specified)
                    {
                        pr = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
                    }

                    else if ((!c.Point.HasValue && !PointPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        pr = MatchResult.Fail;
                    }

                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                    // Separator has no presence check and is passed to the matcher as is.
                    pr = SeparatorPropMatcher.MatchAtom(c.Separator);
                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                    // DeferCols follows the same both-present-or-both-absent rule as Point, but it
                    // is matched as a compound.
                    if (c.DeferCols.HasValue && DeferColsPropMatcher.Specified)
                    {
                        pr = DeferColsPropMatcher.Matcher.MatchCompound(c.DeferCols.Value);
                    }

                    else if ((!c.DeferCols.HasValue && !DeferColsPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        pr = MatchResult.Fail;
                    }

                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                    if (c.DeferLimit.HasValue && DeferLimitPropMatcher.Specified)
                    {
                        pr = DeferLimitPropMatcher.Matcher.MatchCompound(c.DeferLimit.Value);
                    }

                    else if ((!c.DeferLimit.HasValue && !DeferLimitPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        pr = MatchResult.Fail;
                    }

                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                    // File is reached only after all four earlier properties have succeeded.
                    pr = FilePropMatcher.MatchCompound(c.File);
                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                }

                else
                {
                    r = MatchResult.Fail;
                }

                return r;
            }

            /// <summary>
            /// Depth-first enumeration over Point, Separator, DeferCols, DeferLimit and File. The
            /// bindings from each level feed the next, and each full path is yielded. The number of
            /// results is the sum, over every Point alternative, of the alternatives found at the
            /// deeper levels.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdsImportVartext)
                {
                    TdsImportVartext c = (TdsImportVartext)compound;
                    IEnumerable<IMatchResult> pr;
                    if (c.Point.HasValue && PointPropMatcher.Specified)
                    {
                        pr = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, bs, ctxt);
                    }

                    else if ((!c.Point.HasValue && !PointPropMatcher.Specified))
                    {
                        pr = MatchResult.SingleElementSequence(bs);
                    }

                    else
                    {
                        yield break;
                    }

                    foreach (var pr1 in pr)
                    {
                        {
                            IEnumerable<IMatchResult> pr2;
                            bs = pr1;
                            // Separator is required, so its matcher is called for each Point
                            // alternative; if it yields nothing, that Point alternative is
                            // dropped.
                            pr2 = SeparatorPropMatcher.MultiMatchAtom(c.Separator, bs, ctxt);
                            foreach (var pr_2 in pr2)
                            {
                                {
                                    bs = pr_2;
                                    IEnumerable<IMatchResult> pr3;
                                    if (c.DeferCols.HasValue && DeferColsPropMatcher.Specified)
                                    {
                                        pr3 = DeferColsPropMatcher.Matcher.MultiMatchCompound(c.DeferCols.Value, bs, ctxt);
                                    }

                                    else if ((!c.DeferCols.HasValue && !DeferColsPropMatcher.Specified))
                                    {
                                        pr3 = MatchResult.SingleElementSequence(bs);
                                    }

                                    else
                                    {
                                        // DeferCols presence does not depend on the branch, so a
                                        // mismatch found on the first branch ends the whole
                                        // sequence.
                                        yield break;
                                    }

                                    foreach (var pr31 in pr3)
                                    {
                                        {
                                            IEnumerable<IMatchResult> pr4;
                                            bs = pr31;
                                            if (c.DeferLimit.HasValue && DeferLimitPropMatcher.Specified)
                                            {
                                                pr4 = DeferLimitPropMatcher.Matcher.MultiMatchCompound(c.DeferLimit.Value, bs, ctxt);
                                            }

                                            else if ((!c.DeferLimit.HasValue && !DeferLimitPropMatcher.Specified))
                                            {
                                                pr4 = MatchResult.SingleElementSequence(bs);
                                            }

                                            else
                                            {
                                                // The same reasoning applies to DeferLimit: one
                                                // mismatch rules out every alternative.
                                                yield break;
                                            }

                                            foreach (var pr41 in pr4)
                                            {
                                                {
                                                    IEnumerable<IMatchResult> pr5;
                                                    bs = pr41;
                                                    pr5 = FilePropMatcher.MultiMatchCompound(c.File, bs, ctxt);
                                                    foreach (var pr_5 in pr5)
                                                    {
                                                        {
                                                            bs = pr_5;
                                                            // Yielded only after all five properties have
                                                            // matched along this path.
                                                            yield return bs;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TdsImportVartext _: (" followed by five groups of the form (@`_.Name`
            /// :X), joined by '&amp;', and then "))". The group order is the same as the matching
            /// order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsImportVartext ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Separator` :");
                SeparatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DeferCols` :");
                DeferColsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DeferLimit` :");
                DeferLimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.File` :");
                FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }
    }
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Matches nodes with three optional atom properties: Point, Set and OnOrOff.
        /// </summary>
        public class TdsIndicatorModeMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;

            /// <summary>
            /// Decides whether the node must have a Set value; its Matcher is used only when the
            /// node has one too.
            /// </summary>
            private OptionMatcher SetPropMatcher;

            private OptionMatcher OnOrOffPropMatcher;

            public TdsIndicatorModeMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
            }

            /// <summary>
            /// Each optional property is checked in turn with the presence rule, stopping at the
            /// first failure. For example, if Point matches but the node has a Set while
            /// SetPropMatcher is not Specified, MatchResult.Fail is returned and OnOrOff is never
            /// looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                if (compound is TdsIndicatorMode)
                {
                    TdsIndicatorMode c = (TdsIndicatorMode)compound;
                    r = new MatchResult(true);
                    IMatchResult pr;
                    if (c.Point.HasValue && PointPropMatcher.Specified)
                    {
                        pr = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
                    }

                    else if ((!c.Point.HasValue && !PointPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        pr = MatchResult.Fail;
                    }

                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                    // The node's Set value is matched as an atom.
                    if (c.Set.HasValue && SetPropMatcher.Specified)
                    {
                        pr = SetPropMatcher.Matcher.MatchAtom(c.Set.Value);
                    }

                    else if ((!c.Set.HasValue && !SetPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        pr = MatchResult.Fail;
                    }

                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                    // OnOrOff is the last property, so passing it completes the combined result.
                    if (c.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                    {
                        pr = OnOrOffPropMatcher.Matcher.MatchAtom(c.OnOrOff.Value);
                    }

                    else if ((!c.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        pr = MatchResult.Fail;
                    }

                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                }

                else
                {
                    r = MatchResult.Fail;
                }

                return r;
            }

            /// <summary>
            /// Yields each combination of Point, Set and OnOrOff alternatives, in nested order.
            /// When none of the properties is present and none is specified, exactly one result is
            /// yielded, carrying currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is TdsIndicatorMode)
                {
                    TdsIndicatorMode c = (TdsIndicatorMode)compound;
                    IEnumerable<IMatchResult> pr;
                    if (c.Point.HasValue && PointPropMatcher.Specified)
                    {
                        pr = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, bs, ctxt);
                    }

                    else if ((!c.Point.HasValue && !PointPropMatcher.Specified))
                    {
                        pr = MatchResult.SingleElementSequence(bs);
                    }

                    else
                    {
                        yield break;
                    }

                    foreach (var pr1 in pr)
                    {
                        {
                            IEnumerable<IMatchResult> pr2;
                            bs = pr1;
                            if (c.Set.HasValue && SetPropMatcher.Specified)
                            {
                                pr2 = SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, bs, ctxt);
                            }

                            else if ((!c.Set.HasValue && !SetPropMatcher.Specified))
                            {
                                pr2 = MatchResult.SingleElementSequence(bs);
                            }

                            else
                            {
                                // Leaving the Point loop ends the iterator, because nothing
                                // follows that loop. This gives the same outcome as ending the
                                // sequence, since every branch would fail the same Set check.
                                break;
                            }

                            foreach (var pr21 in pr2)
                            {
                                {
                                    IEnumerable<IMatchResult> pr3;
                                    bs = pr21;
                                    if (c.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                                    {
                                        pr3 = OnOrOffPropMatcher.Matcher.MultiMatchAtom(c.OnOrOff.Value, bs, ctxt);
                                    }

                                    else if ((!c.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified))
                                    {
                                        pr3 = MatchResult.SingleElementSequence(bs);
                                    }

                                    else
                                    {
                                        // An OnOrOff mismatch ends the whole sequence, for the
                                        // same reason.
                                        yield break;
                                    }

                                    foreach (var pr31 in pr3)
                                    {
                                        {
                                            bs = pr31;
                                            yield return bs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(TdsIndicatorMode _: ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.OnOrOff`
            /// :O)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsIndicatorMode ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("))");
            }
        }

        public partial class TdsIndicDataMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Whether the node must have a Point depends on this matcher's Specified flag.
            /// </summary>
            private OptionMatcher PointPropMatcher;

            private OptionMatcher SetPropMatcher;

            private OptionMatcher OnOrOffPropMatcher;

            /// <summary>
            /// The same three option matchers as in TdsIndicatorModeMatcher, but this matcher tests
            /// TdsIndicData nodes.
            /// </summary>
            public TdsIndicDataMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
            }

            /// <summary>
            /// Uses the same Point, Set, OnOrOff sequence and presence rules as
            /// TdsIndicatorModeMatcher.Match, but succeeds only for TdsIndicData nodes.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult r;
                // The runtime type check is what tells this matcher apart from the
                // TdsIndicatorMode one, since both read the same property names.
                if (compound is TdsIndicData)
                {
                    TdsIndicData c = (TdsIndicData)compound;
                    r = new MatchResult(true);
                    IMatchResult pr;
                    if (c.Point.HasValue && PointPropMatcher.Specified)
                    {
                        pr = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
                    }

                    else if ((!c.Point.HasValue && !PointPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        pr = MatchResult.Fail;
                    }

                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                    if (c.Set.HasValue && SetPropMatcher.Specified)
                    {
                        pr = SetPropMatcher.Matcher.MatchAtom(c.Set.Value);
                    }

                    else if ((!c.Set.HasValue && !SetPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        pr = MatchResult.Fail;
                    }

                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                    // Reached only when Point and Set have both matched or both been absent on
                    // each side.
                    if (c.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                    {
                        pr = OnOrOffPropMatcher.Matcher.MatchAtom(c.OnOrOff.Value);
                    }

                    else if ((!c.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified))
                    {
                        pr = new MatchResult(true);
                    }

                    else
                    {
                        pr = MatchResult.Fail;
                    }

                    if (!pr.Success)
                    {
                        return pr;
                    }

                    r = r.Combine(pr);
                }

                else
                {
                    // For a node of another type, or null, the property matchers are not called.
                    r = MatchResult.Fail;
                }

                return r;
            }
        }
    }
}
