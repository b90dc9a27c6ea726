/*
 * Matches parsed script syntax nodes against structural patterns, with one matcher class per node
 * type, each built from per-property sub-matchers passed to its constructor. Match makes a single
 * yes/no check: it tests the node's runtime type, runs each property's sub-matcher in declaration
 * order, combines their results into one, and returns the first failing result as soon as one
 * appears. MultiMatchCompound instead lazily enumerates every way the node can match, nesting one
 * loop per property and threading the binding produced by each property into the next, so each
 * yielded result carries bindings for all properties. GenerateMatchinePattern writes the same
 * structure as pattern text, one parenthesized @`_.Prop` clause per property joined by &. Optional
 * properties follow one rule throughout: if the node has a value and the option matcher is
 * Specified, the inner matcher decides; if neither is present, the property succeeds unchanged;
 * any other combination fails.
 */
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OrasBreakActionMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Lazily yields every combined binding for an OrasBreakAction: On is matched first,
            /// then ReportElement by its kind, then ReportElementAction, each stage starting from
            /// the binding its parent stage produced. Because this is an iterator, the type test
            /// only runs once the caller starts enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                      IMatchResult currBs, 
                                                      IMatchContext ctxt)
            {
                // rslt starts as the caller's binding; each loop level overwrites it with its own
                // result before passing it down, and the next outer iteration resets it, so
                // sibling branches never see each other's bindings.
                var rslt = currBs;
                // A node of any other type produces an empty sequence.
                if (compound is OrasBreakAction)
                {
                    var m = (OrasBreakAction)compound;
                    // On is matched as an atom; every binding it yields opens a separate branch
                    // for the remaining properties.
                    foreach(var bs0 in OnPropMatcher.MultiMatchAtom(m.On, rslt, ctxt))
                    {
                        rslt = bs0;
                        // Stays null unless the node's ReportElement kind both equals the kind the
                        // matcher expects and is one of the two handled kinds.
                        IEnumerable<IMatchResult> result = null;
                        // The node's alternative must be the same one the matcher was built for;
                        // for example, a node holding kind 2 checked against a matcher of kind 1
                        // leaves result null.
                        if (m.ReportElement.Kind == ReportElementPropMatcher.Kind)
                        {
                            switch (m.ReportElement.Kind)
                            {
                                // Kind 1 keeps its value in Value1, which is matched as a compound
                                // node.
                                case 1:
                                    result = ReportElementPropMatcher.Matcher.MultiMatchCompound(m.ReportElement.Value1, rslt, ctxt);
                                    break;
                                // Kind 2 keeps its value in Value2, which is matched as an atom.
                                case 2:
                                    result = ReportElementPropMatcher.Matcher.MultiMatchAtom(m.ReportElement.Value2, rslt, ctxt);
                                    break;
                                default:
                                    break;
                            }
                        }
                        // A null result means the ReportElement alternative did not line up with
                        // the matcher.
                        if (result == null)
                        {
                            // This leaves the whole On loop, not just this iteration, so nothing
                            // more is yielded for this node; the kind check does not depend on the
                            // On binding, so later iterations would reach the same null anyway.
                            break;
                        }
                        // Each ReportElement binding opens its own branch for ReportElementAction.
                        foreach (var bs1 in result)
                        {
                            rslt = bs1;
                            // ReportElementAction is matched as a sequence, starting from the
                            // binding that the ReportElement stage produced.
                            foreach (var bs2 in ReportElementActionPropMatcher.MultiMatch(0, m.ReportElementAction, rslt, ctxt))
                            {
                                rslt = bs2;
                                // Only a binding that has passed all three property stages is
                                // yielded.
                                yield return rslt;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern text for an OrasBreakAction: the type with a _ placeholder, then
            /// one parenthesized clause per property, each naming the property as @`_.Name` and
            /// followed by its sub-matcher's own text, joined by &amp;. The properties appear in
            /// the same order that MultiMatchCompound matches them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OrasBreakAction _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.On` :");
                    OnPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ReportElement` :");
                    ReportElementPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ReportElementAction` :");
                    ReportElementActionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // Closes the property group opened by ": (", and the final Append closes the
                    // outer parenthesis.
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasBtitle node by its Text and BtitleOption sequences, both checked with
        /// sequence matchers supplied to the constructor.
        /// </summary>
        public class OrasBtitleMatcher: BaseTypeMatcher
        {
            private ISeqMatcher<OrasLiteralExpr> TextPropMatcher;
            private ISeqMatcher<OrasTitleOption> BtitleOptionPropMatcher;
            public OrasBtitleMatcher(
                ISeqMatcher<OrasLiteralExpr> TextPropMatcher,
                ISeqMatcher<OrasTitleOption> BtitleOptionPropMatcher)
            {
                this.TextPropMatcher = TextPropMatcher;
                this.BtitleOptionPropMatcher = BtitleOptionPropMatcher;
            }
            /// <summary>
            /// Checks the node in one pass without a caller binding: it starts from a fresh
            /// success, matches Text and then BtitleOption, and combines each result in. The first
            /// failing property result is returned as it is rather than as MatchResult.Fail. Any
            /// node that is not an OrasBtitle fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult rslt;
                if (compound is OrasBtitle)
                {
                    IMatchResult bs1;
                    var m = (OrasBtitle)compound;
                    // A fresh success is the neutral starting point that each property's result is
                    // combined into.
                    rslt = new MatchResult(true);
                    bs1 = TextPropMatcher.Match(0, m.Text);
                    // Returning early skips the later properties, so a failure on Text means
                    // BtitleOption is never examined.
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                    bs1 = BtitleOptionPropMatcher.Match(0, m.BtitleOption);
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                }
                else
                {
                    // A node of a different type fails with the shared MatchResult.Fail value.
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Enumerates every pairing of Text and BtitleOption bindings: for each Text binding,
            /// BtitleOption is matched starting from it. For example, if Text matches two ways and
            /// BtitleOption matches one way in each branch, the node yields two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                      IMatchResult currBs,
                                                      IMatchContext ctxt)
            {
                var rslt = currBs;
                if (compound is OrasBtitle)
                {
                    var m = (OrasBtitle)compound;
                    // Text is matched as a sequence starting from the caller's binding.
                    foreach(var bs0 in TextPropMatcher.MultiMatch(0, m.Text, rslt, ctxt))
                    {
                        rslt = bs0;
                        foreach(var bs1 in BtitleOptionPropMatcher.MultiMatch(0, m.BtitleOption, rslt, ctxt))
                        {
                            rslt = bs1;
                            yield return rslt;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces text of the form (OrasBtitle _: ((@`_.Text` :A)&amp;(@`_.BtitleOption`
            /// :B))), where A and B are whatever the two sub-matchers write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OrasBtitle _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Text` :");
                    TextPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.BtitleOption` :");
                    BtitleOptionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasChange node through its single property, Expr, which is checked as an
        /// atom.
        /// </summary>
        public class OrasChangeMatcher: BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;

            public OrasChangeMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult rslt;
                if (compound is OrasChange)
                {
                    IMatchResult bs1;
                    var m = (OrasChange)compound;
                    rslt = new MatchResult(true);
                    // Expr is checked as an atom, not as a compound node, so the supplied
                    // matcher's MatchAtom decides the result.
                    bs1 = ExprPropMatcher.MatchAtom(m.Expr);
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                      IMatchResult currBs,
                                                      IMatchContext ctxt)
            {
                var rslt = currBs;
                if (compound is OrasChange)
                {
                    var m = (OrasChange)compound;
                    // Each Expr binding is passed straight through, so this yields exactly as many
                    // results as the Expr matcher does for the caller's binding.
                    foreach(var bs0 in ExprPropMatcher.MultiMatchAtom(m.Expr, rslt, ctxt))
                    {
                        rslt = bs0;
                        yield return rslt;
                    }
                }
            }
            /// <summary>
            /// Writes (OrasChange _: ((@`_.Expr` :X))), with X coming from the Expr matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OrasChange _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasClear node by its Options sequence alone.
        /// </summary>
        public class OrasClearMatcher: BaseTypeMatcher
        {
            private ISeqMatcher<OrasClearOption> OptionsPropMatcher;
            public OrasClearMatcher(ISeqMatcher<OrasClearOption> OptionsPropMatcher)
            {
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult rslt;
                if (compound is OrasClear)
                {
                    IMatchResult bs1;
                    var m = (OrasClear)compound;
                    rslt = new MatchResult(true);
                    // Options is matched as a sequence; once the type test passes, the node fails
                    // only if this sequence match fails.
                    bs1 = OptionsPropMatcher.Match(0, m.Options);
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                      IMatchResult currBs,
                                                      IMatchContext ctxt)
            {
                var rslt = currBs;
                if (compound is OrasClear)
                {
                    var m = (OrasClear)compound;
                    // Each Options binding is yielded as it is, extending the caller's binding.
                    foreach(var bs0 in OptionsPropMatcher.MultiMatch(0, m.Options, rslt, ctxt))
                    {
                        rslt = bs0;
                        yield return rslt;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OrasClear _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Options` :");
                    OptionsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasClearClause node, which has no properties to check, so the type test
        /// alone decides the result.
        /// </summary>
        public class OrasClearClauseMatcher: BaseTypeMatcher
        {
            public OrasClearClauseMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult rslt;
                if (compound is OrasClearClause)
                {
                    // The discarded cast cannot fail after the is test, and it binds nothing.
                    _ = (OrasClearClause)compound;
                    rslt = new MatchResult(true);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                      IMatchResult currBs,
                                                      IMatchContext ctxt)
            {
                var rslt = currBs;
                if (compound is OrasClearClause)
                {
                    _ = (OrasClearClause)compound;
                    // Yields the caller's binding unchanged exactly once, so enclosing matchers
                    // continue with their current bindings.
                    yield return rslt;
                }
                else
                {
                    // Any other node type yields no results, which an enclosing loop treats as no
                    // match.
                    yield break;
                }
            }

            /// <summary>
            /// With no properties, the pattern is just (OrasClearClause _), without the ": (...)"
            /// property group that the other matchers write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OrasClearClause _");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasColumn by its ColumnName, a compound node, and by its Options sequence.
        /// </summary>
        public class OrasColumnMatcher: BaseTypeMatcher
        {
            private IMatcher ColumnNamePropMatcher;
            private ISeqMatcher<OrasColumnOption> OptionsPropMatcher;
            public OrasColumnMatcher(IMatcher ColumnNamePropMatcher, ISeqMatcher<OrasColumnOption> OptionsPropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult rslt;
                if (compound is OrasColumn)
                {
                    IMatchResult bs1;
                    var m = (OrasColumn)compound;
                    rslt = new MatchResult(true);
                    // ColumnName is a compound node, so it goes through MatchCompound rather than
                    // MatchAtom.
                    bs1 = ColumnNamePropMatcher.MatchCompound(m.ColumnName);
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                    bs1 = OptionsPropMatcher.Match(0, m.Options);
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                      IMatchResult currBs,
                                                      IMatchContext ctxt)
            {
                var rslt = currBs;
                if (compound is OrasColumn)
                {
                    var m = (OrasColumn)compound;
                    // For each ColumnName binding, Options is matched starting from that binding,
                    // so results come out grouped by ColumnName binding.
                    foreach(var bs0 in ColumnNamePropMatcher.MultiMatchCompound(m.ColumnName, rslt, ctxt))
                    {
                        rslt = bs0;
                        foreach(var bs1 in OptionsPropMatcher.MultiMatch(0, m.Options, rslt, ctxt))
                        {
                            rslt = bs1;
                            yield return rslt;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OrasColumn _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ColumnName` :");
                    ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Options` :");
                    OptionsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasCompute node whose only property, ComputeOption, is optional.
        /// </summary>
        public class OrasComputeMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Carries both whether a ComputeOption is expected (Specified) and the matcher to use
            /// when one is.
            /// </summary>
            private OptionMatcher ComputeOptionPropMatcher;

            public OrasComputeMatcher(OptionMatcher ComputeOptionPropMatcher)
            {
                this.ComputeOptionPropMatcher = ComputeOptionPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult rslt;
                if (compound is OrasCompute)
                {
                    IMatchResult bs1;
                    var m = (OrasCompute)compound;
                    rslt = new MatchResult(true);
                    // Presence must agree: a node with a ComputeOption matches only a Specified
                    // matcher, whose inner matcher then checks the value as a compound node.
                    if (m.ComputeOption.HasValue && ComputeOptionPropMatcher.Specified)
                    {
                        bs1 = ComputeOptionPropMatcher.Matcher.MatchCompound(m.ComputeOption.Value);
                    }
                    else if (!m.ComputeOption.HasValue && !ComputeOptionPropMatcher.Specified)
                    {
                        // Both absent: the property is satisfied and contributes an empty success.
                        bs1 = new MatchResult(true);
                    }
                    else
                    {
                        // Presence disagrees. For example, the node has a ComputeOption but the
                        // matcher was built without one, so the node fails.
                        bs1 = MatchResult.Fail;
                    }
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                      IMatchResult currBs,
                                                      IMatchContext ctxt)
            {
                var rslt = currBs;
                if (compound is OrasCompute)
                {
                    var m = (OrasCompute)compound;
                    IEnumerable<IMatchResult> bss1;
                    if (m.ComputeOption.HasValue && ComputeOptionPropMatcher.Specified)
                    {
                        bss1 = ComputeOptionPropMatcher.Matcher.MultiMatchCompound(m.ComputeOption.Value, rslt, ctxt);
                    }
                    else if (!m.ComputeOption.HasValue && !ComputeOptionPropMatcher.Specified)
                    {
                        // With neither side present, the current binding is passed on as a
                        // one-element sequence, so the shared loop below handles both cases alike.
                        bss1 = MatchResult.SingleElementSequence(rslt);
                    }
                    else
                    {
                        // A presence mismatch yields nothing.
                        yield break;
                    }
                    // Whichever sequence was chosen, each of its bindings becomes one result.
                    foreach(var bs1 in bss1)
                    {
                        rslt = bs1;
                        yield return rslt;
                    }
                }
            }
            /// <summary>
            /// Writes (OrasCompute _: ((@`_.ComputeOption` :X))), where X is whatever the option
            /// matcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OrasCompute _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ComputeOption` :");
                    ComputeOptionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasContinueClause by its optional ContinueArgument, using the same presence
        /// rule as OrasCompute but checking the value as an atom.
        /// </summary>
        public class OrasContinueClauseMatcher: BaseTypeMatcher
        {
            private OptionMatcher ContinueArgumentPropMatcher;
            public OrasContinueClauseMatcher(OptionMatcher ContinueArgumentPropMatcher)
            {
                this.ContinueArgumentPropMatcher = ContinueArgumentPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult rslt;
                if (compound is OrasContinueClause)
                {
                    IMatchResult bs1;
                    var m = (OrasContinueClause)compound;
                    rslt = new MatchResult(true);
                    if (m.ContinueArgument.HasValue && ContinueArgumentPropMatcher.Specified)
                    {
                        // The argument is an atom here, so the inner matcher's MatchAtom is used.
                        bs1 = ContinueArgumentPropMatcher.Matcher.MatchAtom(m.ContinueArgument.Value);
                    }
                    else if (!m.ContinueArgument.HasValue && !ContinueArgumentPropMatcher.Specified)
                    {
                        bs1 = new MatchResult(true);
                    }
                    else
                    {
                        bs1 = MatchResult.Fail;
                    }
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                      IMatchResult currBs,
                                                      IMatchContext ctxt)
            {
                var rslt = currBs;
                if (compound is OrasContinueClause)
                {
                    var m = (OrasContinueClause)compound;
                    IEnumerable<IMatchResult> bss1;
                    if (m.ContinueArgument.HasValue && ContinueArgumentPropMatcher.Specified)
                    {
                        // Each binding from the atom matcher becomes one result for this node,
                        // starting from the caller's binding.
                        bss1 = ContinueArgumentPropMatcher.Matcher.MultiMatchAtom(m.ContinueArgument.Value, rslt, ctxt);
                    }
                    else if (!m.ContinueArgument.HasValue && !ContinueArgumentPropMatcher.Specified)
                    {
                        // No argument on either side: the caller's binding passes through
                        // unchanged, once.
                        bss1 = MatchResult.SingleElementSequence(rslt);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach(var bs1 in bss1)
                    {
                        rslt = bs1;
                        yield return rslt;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OrasContinueClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ContinueArgument` :");
                    ContinueArgumentPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasDefine by its single compound property, Satement.
        /// </summary>
        public class OrasDefineMatcher: BaseTypeMatcher
        {
            private IMatcher SatementPropMatcher;
            public OrasDefineMatcher(IMatcher SatementPropMatcher)
            {
                this.SatementPropMatcher = SatementPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult rslt;
                if (compound is OrasDefine)
                {
                    IMatchResult bs1;
                    var m = (OrasDefine)compound;
                    rslt = new MatchResult(true);
                    // Satement is a compound node, so MatchCompound decides the result.
                    bs1 = SatementPropMatcher.MatchCompound(m.Satement);
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                      IMatchResult currBs,
                                                      IMatchContext ctxt)
            {
                var rslt = currBs;
                if (compound is OrasDefine)
                {
                    var m = (OrasDefine)compound;
                    // Each binding of Satement is yielded in turn, extending the caller's binding.
                    foreach(var bs0 in SatementPropMatcher.MultiMatchCompound(m.Satement, rslt, ctxt))
                    {
                        rslt = bs0;
                        yield return rslt;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OrasDefine _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Satement` :");
                    SatementPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasExitClause by three properties in a fixed order: ExitQuit as an atom, the
        /// optional ExitArgument as a compound node, and the optional CommitOrRollback as an atom.
        /// </summary>
        public class OrasExitClauseMatcher: BaseTypeMatcher
        {
            private IMatcher ExitQuitPropMatcher;
            private OptionMatcher ExitArgumentPropMatcher;
            private OptionMatcher CommitOrRollbackPropMatcher;
            public OrasExitClauseMatcher(
                IMatcher ExitQuitPropMatcher,
                OptionMatcher ExitArgumentPropMatcher,
                OptionMatcher CommitOrRollbackPropMatcher)
            {
                this.ExitQuitPropMatcher = ExitQuitPropMatcher;
                this.ExitArgumentPropMatcher = ExitArgumentPropMatcher;
                this.CommitOrRollbackPropMatcher = CommitOrRollbackPropMatcher;
            }
            /// <summary>
            /// Checks the three properties in order and returns the first failing result. Both
            /// optional properties follow the presence rule, so, for example, a clause with no
            /// ExitArgument checked against a Specified ExitArgument matcher fails before
            /// CommitOrRollback is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult rslt;
                if (compound is OrasExitClause)
                {
                    IMatchResult bs1;
                    var m = (OrasExitClause)compound;
                    rslt = new MatchResult(true);
                    // ExitQuit is required and is matched first as an atom; if it fails, neither
                    // optional property is examined.
                    bs1 = ExitQuitPropMatcher.MatchAtom(m.ExitQuit);
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                    if (m.ExitArgument.HasValue && ExitArgumentPropMatcher.Specified)
                    {
                        bs1 = ExitArgumentPropMatcher.Matcher.MatchCompound(m.ExitArgument.Value);
                    }
                    else if (!m.ExitArgument.HasValue && !ExitArgumentPropMatcher.Specified)
                    {
                        bs1 = new MatchResult(true);
                    }
                    else
                    {
                        bs1 = MatchResult.Fail;
                    }
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                    if (m.CommitOrRollback.HasValue && CommitOrRollbackPropMatcher.Specified)
                    {
                        bs1 = CommitOrRollbackPropMatcher.Matcher.MatchAtom(m.CommitOrRollback.Value);
                    }
                    else if (!m.CommitOrRollback.HasValue && !CommitOrRollbackPropMatcher.Specified)
                    {
                        bs1 = new MatchResult(true);
                    }
                    else
                    {
                        bs1 = MatchResult.Fail;
                    }
                    if (!bs1.Success) return bs1;
                    rslt = rslt.Combine(bs1);
                }
                else
                {
                    rslt = MatchResult.Fail;
                }
                return rslt;
            }
            /// <summary>
            /// Nests one loop per property so that every combination of bindings is yielded. Each
            /// optional property either delegates to its inner matcher, passes the current binding
            /// through unchanged, or ends enumeration on a presence mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                                                      IMatchResult currBs,
                                                      IMatchContext ctxt)
            {
                var rslt = currBs;
                if (compound is OrasExitClause)
                {
                    var m = (OrasExitClause)compound;
                    foreach(var bs0 in ExitQuitPropMatcher.MultiMatchAtom(m.ExitQuit, rslt, ctxt))
                    {
                        rslt = bs0;
                        IEnumerable<IMatchResult> bss1;
                        if (m.ExitArgument.HasValue && ExitArgumentPropMatcher.Specified)
                        {
                            bss1 = ExitArgumentPropMatcher.Matcher.MultiMatchCompound(m.ExitArgument.Value, rslt, ctxt);
                        }
                        else if (!m.ExitArgument.HasValue && !ExitArgumentPropMatcher.Specified)
                        {
                            bss1 = MatchResult.SingleElementSequence(rslt);
                        }
                        else
                        {
                            // Leaves the ExitQuit loop and so ends enumeration; presence does not
                            // depend on the ExitQuit binding, so every iteration would reach this
                            // same case.
                            break;
                        }
                        foreach(var bs1 in bss1)
                        {
                            rslt = bs1;
                            IEnumerable<IMatchResult> bss2;
                            if (m.CommitOrRollback.HasValue && CommitOrRollbackPropMatcher.Specified)
                            {
                                bss2 = CommitOrRollbackPropMatcher.Matcher.MultiMatchAtom(m.CommitOrRollback.Value, rslt, ctxt);
                            }
                            else if (!m.CommitOrRollback.HasValue && !CommitOrRollbackPropMatcher.Specified)
                            {
                                bss2 = MatchResult.SingleElementSequence(rslt);
                            }
                            else
                            {
                                // Ends the whole sequence at once; as with ExitArgument, the
                                // mismatch would recur for every binding, so stopping here drops
                                // no results.
                                yield break;
                            }
                            foreach(var bs2 in bss2)
                            {
                                rslt = bs2;
                                yield return rslt;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the three property clauses joined by &amp;, in the same order that Match
            /// checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("OrasExitClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ExitQuit` :");
                    ExitQuitPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ExitArgument` :");
                    ExitArgumentPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.CommitOrRollback` :");
                    CommitOrRollbackPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }

        public partial class OrasExitClauseArgumentMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Holds the ChoiceMatcher applied to the node's ArgumentOption; the constructor only
            /// stores it.
            /// </summary>
            private ChoiceMatcher ArgumentOptionPropMatcher;

            public OrasExitClauseArgumentMatcher
                (ChoiceMatcher ArgumentOptionPropMatcher)
            {
                this.ArgumentOptionPropMatcher = ArgumentOptionPropMatcher;
            }
        }
    }
}
