/*
 * Pattern matchers for script clause nodes: each nested matcher accepts a node only if it has one
 * specific AST type, then hands that node's one or two properties to child matchers given to its
 * constructor. Match returns a single result: it starts from a successful MatchResult and folds in
 * each property's result, stopping at the first failure. MultiMatchCompound streams every binding
 * state the child matchers can produce, passing the incoming state through them, so a caller can
 * go through the alternatives in turn. GenerateMatchinePattern writes a text form of the same
 * pattern by recursing into the child matchers, so the text mirrors the tree of matchers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class OrasFoldBeforeClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// No property is checked. A node of type OrasFoldBeforeClause yields the incoming
            /// state once, unchanged, and any other node yields an empty sequence. Because this is
            /// an iterator, the type test runs only when the caller enumerates the result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasFoldBeforeClause)
                    yield return cs;
            }

            /// <summary>
            /// Writes only the type part of the pattern, (OrasFoldBeforeClause _), because there is
            /// no property sub-pattern to add.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasFoldBeforeClause _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasHeadingClause by its Text property, which is checked as a compound node
        /// through the child matcher passed to the constructor.
        /// </summary>
        public class OrasHeadingClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for Text. It is set once in the constructor and used by Match,
            /// MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            private IMatcher TextPropMatcher;

            public OrasHeadingClauseMatcher(IMatcher TextPropMatcher)
            {
                this.TextPropMatcher = TextPropMatcher;
            }

            /// <summary>
            /// The type test comes first, so a node of any other type returns MatchResult.Fail
            /// without calling the child matcher. For a heading clause, a failing Text result is
            /// returned as is, so the caller gets the child's own failure object rather than
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasHeadingClause c)
                {
                    // Starting from a bare success lets each property result be folded in with
                    // Combine. Every matcher here uses this same shape, even when it has only one
                    // property.
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    m = this.TextPropMatcher.MatchCompound(c.Text);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Each binding state the child yields for Text, starting from currBs, is passed
            /// straight on. If the child yields none, or the node has another type, this yields
            /// nothing, which is how no match shows up in the multi-match path.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasHeadingClause c)
                {
                    foreach (var bs3 in this.TextPropMatcher.MultiMatchCompound(c.Text, cs, ctxt))
                    {
                        // cs is overwritten with each yielded state. In a one-property matcher
                        // nothing reads it afterwards, but the shape matches the two-property
                        // matcher below, where the next property starts from this state.
                        cs = bs3;
                        yield return cs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes (OrasHeadingClause _: ((@`_.Text` :P))). The
            /// parentheses opened before the child's text is spliced in must all be closed after
            /// it.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasHeadingClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same shape as the heading matcher, but Position is checked as an atom value through
        /// MatchAtom and MultiMatchAtom, not as a compound node.
        /// </summary>
        public class OrasJustifyClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the atom held in Position.
            /// </summary>
            private IMatcher PositionPropMatcher;

            public OrasJustifyClauseMatcher(IMatcher PositionPropMatcher)
            {
                this.PositionPropMatcher = PositionPropMatcher;
            }

            /// <summary>
            /// Nodes that are not an OrasJustifyClause fail without touching the child. Otherwise
            /// the atom matcher's failing result is returned unchanged, or its success is combined
            /// into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasJustifyClause c)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    m = this.PositionPropMatcher.MatchAtom(c.Position);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasJustifyClause c)
                {
                    // Streams every state the atom matcher accepts for Position, each one seeded
                    // from currBs.
                    foreach (var bs3 in this.PositionPropMatcher.MultiMatchAtom(c.Position, cs, ctxt))
                    {
                        cs = bs3;
                        yield return cs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes (OrasJustifyClause _: ((@`_.Position` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasJustifyClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Position` :");
                PositionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches on type alone. OrasNewLineClause has no property checked here, so the
        /// constructor takes no child matcher.
        /// </summary>
        public class OrasNewLineClauseMatcher : BaseTypeMatcher
        {
            public OrasNewLineClauseMatcher()
            {
            }

            /// <summary>
            /// Returns a new success for any OrasNewLineClause and MatchResult.Fail for anything
            /// else. There is nothing to combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasNewLineClause)
                {
                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields currBs once, unchanged, for a matching type, and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasNewLineClause)
                    yield return cs;
            }

            /// <summary>
            /// The pattern text is just (OrasNewLineClause _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasNewLineClause _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasNewValueClause by its Variable property, checked as a compound node.
        /// </summary>
        public class OrasNewValueClauseMatcher : BaseTypeMatcher
        {
            private IMatcher VariablePropMatcher;

            public OrasNewValueClauseMatcher(IMatcher VariablePropMatcher)
            {
                this.VariablePropMatcher = VariablePropMatcher;
            }

            /// <summary>
            /// The same type test is followed by a single compound property check. A failing
            /// Variable result is passed back unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasNewValueClause c)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    m = this.VariablePropMatcher.MatchCompound(c.Variable);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasNewValueClause c)
                {
                    // Each state the child yields for Variable, seeded with currBs, is yielded in
                    // order.
                    foreach (var bs3 in this.VariablePropMatcher.MultiMatchCompound(c.Variable, cs, ctxt))
                    {
                        cs = bs3;
                        yield return cs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes (OrasNewValueClause _: ((@`_.Variable` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasNewValueClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Variable` :");
                VariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasNullClause by its Text property, checked as a compound node, in the same
        /// way as the heading matcher.
        /// </summary>
        public class OrasNullClauseMatcher : BaseTypeMatcher
        {
            private IMatcher TextPropMatcher;

            public OrasNullClauseMatcher(IMatcher TextPropMatcher)
            {
                this.TextPropMatcher = TextPropMatcher;
            }

            /// <summary>
            /// Any other node type gets MatchResult.Fail. A Text mismatch returns the child's own
            /// failing result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasNullClause c)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    m = this.TextPropMatcher.MatchCompound(c.Text);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasNullClause c)
                {
                    // Yields nothing when the type differs or when the Text matcher produces no
                    // state.
                    foreach (var bs3 in this.TextPropMatcher.MultiMatchCompound(c.Text, cs, ctxt))
                    {
                        cs = bs3;
                        yield return cs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes (OrasNullClause _: ((@`_.Text` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasNullClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasOldValueClause by its Variable compound. Apart from the type tested, it
        /// mirrors the new-value matcher.
        /// </summary>
        public class OrasOldValueClauseMatcher : BaseTypeMatcher
        {
            private IMatcher VariablePropMatcher;

            public OrasOldValueClauseMatcher(IMatcher VariablePropMatcher)
            {
                this.VariablePropMatcher = VariablePropMatcher;
            }

            /// <summary>
            /// The result depends only on the node type and on the Variable matcher's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasOldValueClause c)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    m = this.VariablePropMatcher.MatchCompound(c.Variable);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasOldValueClause c)
                {
                    // Passes on every state the Variable matcher produces from currBs.
                    foreach (var bs3 in this.VariablePropMatcher.MultiMatchCompound(c.Variable, cs, ctxt))
                    {
                        cs = bs3;
                        yield return cs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes (OrasOldValueClause _: ((@`_.Variable` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasOldValueClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Variable` :");
                VariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasPrintOptionClause by its PrintOrNoPrint property, checked as an atom.
        /// </summary>
        public class OrasPrintOptionClauseMatcher : BaseTypeMatcher
        {
            private IMatcher PrintOrNoPrintPropMatcher;

            public OrasPrintOptionClauseMatcher(IMatcher PrintOrNoPrintPropMatcher)
            {
                this.PrintOrNoPrintPropMatcher = PrintOrNoPrintPropMatcher;
            }

            /// <summary>
            /// A failing atom result is returned unchanged. Otherwise it is combined into a fresh
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasPrintOptionClause c)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    m = this.PrintOrNoPrintPropMatcher.MatchAtom(c.PrintOrNoPrint);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasPrintOptionClause c)
                {
                    // Each state the atom matcher accepts for PrintOrNoPrint is yielded.
                    foreach (var bs3 in this.PrintOrNoPrintPropMatcher.MultiMatchAtom(c.PrintOrNoPrint, cs, ctxt))
                    {
                        cs = bs3;
                        yield return cs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes (OrasPrintOptionClause _: ((@`_.PrintOrNoPrint`
            /// :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasPrintOptionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PrintOrNoPrint` :");
                PrintOrNoPrintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasWrappedTruncatedClause by its WrappedOrTruncated property, checked as an
        /// atom.
        /// </summary>
        public class OrasWrappedTruncatedClauseMatcher : BaseTypeMatcher
        {
            private IMatcher WrappedOrTruncatedPropMatcher;

            public OrasWrappedTruncatedClauseMatcher(IMatcher WrappedOrTruncatedPropMatcher)
            {
                this.WrappedOrTruncatedPropMatcher = WrappedOrTruncatedPropMatcher;
            }

            /// <summary>
            /// Any other node type gets MatchResult.Fail. A mismatching atom returns the child's
            /// own failing result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasWrappedTruncatedClause c)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    m = this.WrappedOrTruncatedPropMatcher.MatchAtom(c.WrappedOrTruncated);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasWrappedTruncatedClause c)
                {
                    // Passes on every state the atom matcher produces, each seeded from currBs.
                    foreach (var bs3 in this.WrappedOrTruncatedPropMatcher.MultiMatchAtom(c.WrappedOrTruncated, cs, ctxt))
                    {
                        cs = bs3;
                        yield return cs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes (OrasWrappedTruncatedClause _:
            /// ((@`_.WrappedOrTruncated` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasWrappedTruncatedClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WrappedOrTruncated` :");
                WrappedOrTruncatedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The only two-property matcher here. Function must match as an atom, and the optional
        /// Label must agree with an OptionMatcher whose Specified flag says whether a label pattern
        /// was given at all.
        /// </summary>
        public class OrasComputeFunctionOptionMatcher : BaseTypeMatcher
        {
            private IMatcher FunctionPropMatcher;
            /// <summary>
            /// An OptionMatcher, not a plain IMatcher. Specified is checked before Matcher is used,
            /// and Matcher is called only when both the node and the pattern have a label.
            /// </summary>
            private OptionMatcher LabelPropMatcher;

            public OrasComputeFunctionOptionMatcher(IMatcher FunctionPropMatcher, OptionMatcher LabelPropMatcher)
            {
                this.FunctionPropMatcher = FunctionPropMatcher;
                this.LabelPropMatcher = LabelPropMatcher;
            }

            /// <summary>
            /// Properties are checked in order, Function then Label, and the first failing result
            /// is returned. A Function mismatch therefore never reaches the label check.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasComputeFunctionOption c)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    m = this.FunctionPropMatcher.MatchAtom(c.Function);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    // There are four cases. If the label is present and the pattern is specified,
                    // the label matcher runs. If the label is absent and the pattern is
                    // unspecified, the step succeeds. A label with no label pattern fails, and so
                    // does a label pattern with no label. For example, a node without a label,
                    // checked against a matcher built with a label pattern, gets MatchResult.Fail
                    // even if Function matched.
                    if (c.Label.HasValue && this.LabelPropMatcher.Specified)
                        m = this.LabelPropMatcher.Matcher.MatchCompound(c.Label.Value);
                    else if (!c.Label.HasValue && !this.LabelPropMatcher.Specified)
                        m = new MatchResult(true);
                    else
                        m = MatchResult.Fail;

                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Nested enumeration: for each state Function produces, the Label step starts from
            /// that state, so every yielded result carries both properties' bindings. With two
            /// Function states and one Label state for each, two results are yielded in Function
            /// order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasComputeFunctionOption c)
                {
                    foreach (var bs3 in this.FunctionPropMatcher.MultiMatchAtom(c.Function, cs, ctxt))
                    {
                        // cs is reset from the Function state on each outer pass. The inner loop
                        // overwrites cs with label states, and without this reset the next label
                        // match would start from the previous label result.
                        cs = bs3;

                        IEnumerable<IMatchResult>? items2;

                        // If both label and pattern are absent, SingleElementSequence passes the
                        // Function state through as the only label result. If they disagree, break
                        // leaves the outer loop. That disagreement does not depend on the Function
                        // state, so the sequence ends with nothing yielded.
                        if (c.Label.HasValue && this.LabelPropMatcher.Specified)
                            items2 = this.LabelPropMatcher.Matcher.MultiMatchCompound(c.Label.Value, cs, ctxt);
                        else if (!c.Label.HasValue && !this.LabelPropMatcher.Specified)
                            items2 = MatchResult.SingleElementSequence(cs);
                        else
                            break;

                        // Each label state is yielded in turn. If the label matcher yields none
                        // for this Function state, the loop moves on to the next Function state.
                        foreach (var bs5 in items2)
                        {
                            cs = bs5;
                            yield return cs;
                        }
                    }
                }
            }

            /// <summary>
            /// Properties are joined with &amp;. For sub-patterns F and L the text is
            /// (OrasComputeFunctionOption _: ((@`_.Function` :F)&amp;(@`_.Label` :L))), and how an
            /// unspecified label is written is left to OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasComputeFunctionOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Function` :");
                FunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Label` :");
                LabelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasComputeLabelClause by its Text property, checked as a compound node.
        /// </summary>
        public class OrasComputeLabelClauseMatcher : BaseTypeMatcher
        {
            private IMatcher TextPropMatcher;

            public OrasComputeLabelClauseMatcher(IMatcher TextPropMatcher)
            {
                this.TextPropMatcher = TextPropMatcher;
            }

            /// <summary>
            /// Same single-property flow: type test, then the Text result, which is returned
            /// unchanged if it fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasComputeLabelClause c)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    m = this.TextPropMatcher.MatchCompound(c.Text);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasComputeLabelClause c)
                {
                    // Yields each state the Text matcher produces from currBs. It yields nothing
                    // on a type mismatch or when no state is produced.
                    foreach (var bs3 in this.TextPropMatcher.MultiMatchCompound(c.Text, cs, ctxt))
                    {
                        cs = bs3;
                        yield return cs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes (OrasComputeLabelClause _: ((@`_.Text` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasComputeLabelClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasComputeOfOption by its Expr list of OrasLiteralExpr, using a sequence
        /// matcher instead of a single-node matcher.
        /// </summary>
        public class OrasComputeOfOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the whole Expr list. It is used through Match and MultiMatch,
            /// each called with 0 as the first argument.
            /// </summary>
            private ISeqMatcher<OrasLiteralExpr> ExprPropMatcher;

            public OrasComputeOfOptionMatcher(ISeqMatcher<OrasLiteralExpr> ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasComputeOfOption c)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    // The whole Expr list goes to the sequence matcher. As with the single-node
                    // matchers, its failing result is returned unchanged.
                    m = this.ExprPropMatcher.Match(0, c.Expr);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasComputeOfOption c)
                {
                    // Every state the sequence matcher produces for Expr, seeded with currBs, is
                    // passed on in order.
                    foreach (var bs3 in this.ExprPropMatcher.MultiMatch(0, c.Expr, cs, ctxt))
                    {
                        cs = bs3;
                        yield return cs;
                    }
                }
            }

            /// <summary>
            /// For a sequence pattern S this writes (OrasComputeOfOption _: ((@`_.Expr` :S))). The
            /// text for the list comes entirely from the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasComputeOfOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OrasComputeOnOption by its Report list of OrasComputeReportClause, through a
        /// sequence matcher.
        /// </summary>
        public class OrasComputeOnOptionMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<OrasComputeReportClause> ReportPropMatcher;

            public OrasComputeOnOptionMatcher(ISeqMatcher<OrasComputeReportClause> ReportPropMatcher)
            {
                this.ReportPropMatcher = ReportPropMatcher;
            }

            /// <summary>
            /// Any other node type gets MatchResult.Fail. Otherwise the sequence matcher's result
            /// on Report decides the outcome, and a failing result is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OrasComputeOnOption c)
                {
                    IMatchResult res = new MatchResult(true);
                    IMatchResult m;

                    m = this.ReportPropMatcher.Match(0, c.Report);
                    if (!m.Success) return m;
                    res = res.Combine(m);

                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cs = currBs;

                if (compound is OrasComputeOnOption c)
                {
                    // Streams each state the sequence matcher yields for Report. The sequence is
                    // empty when the list cannot be matched.
                    foreach (var bs3 in this.ReportPropMatcher.MultiMatch(0, c.Report, cs, ctxt))
                    {
                        cs = bs3;
                        yield return cs;
                    }
                }
            }

            /// <summary>
            /// For a sequence pattern S this writes (OrasComputeOnOption _: ((@`_.Report` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OrasComputeOnOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Report` :");
                ReportPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OrasComputeOptionMatcher : BaseTypeMatcher
        {
        }
    }
}
