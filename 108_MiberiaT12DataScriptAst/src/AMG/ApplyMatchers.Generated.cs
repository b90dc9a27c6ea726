/*
 * Matches syntax-tree nodes of the import-command grammar against patterns, one nested matcher
 * class per node type. Each matcher first tests the node's runtime type and then hands each
 * property of the node to the property matchers it was given, in a fixed order. Match returns one
 * combined result and stops at the first property that fails. MultiMatchCompound is a lazy
 * iterator that threads the incoming bindings through the property matchers and yields every
 * combination they produce. GenerateMatchinePattern writes the same structure as text, shaped like
 * "(Type _: ((@`_.Prop` :<sub-pattern>)&(...)))".
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Zenletia.Common;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable CS8002
#pragma warning disable IDE1006

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdsCommonImportFormatDisplayMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes "(TdsCommonImportFormatDisplay _: ((@`_.Efile` :&lt;Efile
            /// pattern&gt;)&amp;(@`_.Ddname` :&lt;Ddname pattern&gt;)))". The Efile clause always
            /// comes before the Ddname clause, and each nested matcher appends its own sub-pattern
            /// directly into the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // This outer parenthesis wraps the whole pattern and is closed by the final
                // Append, so the whole pattern can be nested safely inside a parent's clause.
                builder.Append("(");
                builder.Append("TdsCommonImportFormatDisplay _");

                // The ": (" opens the group of property clauses; the Append just before the final
                // one closes it, and both must stay paired.
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Efile` :");
                EfilePropMatcher.GenerateMatchinePattern(
                    builder);
                builder.Append(")");
                // The "&" joins the two property clauses, so both properties must match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Ddname` :");
                DdnamePropMatcher.GenerateMatchinePattern(
                    builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Accepts only TdsCommonImportFormatExpr nodes whose Expr child satisfies the compound
        /// matcher passed to the constructor.
        /// </summary>
        public class TdsCommonImportFormatExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The constructor stores this without a null check, so it must be non-null before
            /// Match, MultiMatchCompound or GenerateMatchinePattern runs.
            /// </summary>
            private IMatcher ExprPropMatcher;

            public TdsCommonImportFormatExprMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Any other node type gives MatchResult.Fail without calling the property matcher. On
            /// the right type, a failing Expr result is returned as it is, not replaced by Fail, so
            /// the caller sees the child's own result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportFormatExpr)
                {
                    TdsCommonImportFormatExpr concreteCompound =
                        (TdsCommonImportFormatExpr)compound;
                    // Starts from a successful result so that Combine has something to merge the
                    // property's result into.
                    IMatchResult resultt = new MatchResult(true);
                    IMatchResult partialt;

                    partialt = ExprPropMatcher.MatchCompound(concreteCompound.Expr);
                    // Returns at once on failure, so nothing after it is combined. This is the
                    // pattern every multi-property Match below repeats for each property.
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);

                    return resultt;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Produces nothing at all, not a failure result, when the node is of another type.
            /// Otherwise it yields each binding that the Expr matcher derives from currBs. For
            /// example, if the child yields two bindings, this method yields exactly those two, in
            /// the same order.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult>
                MultiMatchCompound(ICompound compound,
                                    IMatchResult currBs,
                                    IMatchContext ctxt)
            {
                // Holds the incoming bindings so that the child matcher extends them rather than
                // starting empty.
                IMatchResult partialt = currBs;
                if (compound is TdsCommonImportFormatExpr)
                {
                    TdsCommonImportFormatExpr concreteCompound =
                        (TdsCommonImportFormatExpr)compound;

                    // Being inside an iterator, this call and the child's work run only when the
                    // caller enumerates the result.
                    var v2 = (ExprPropMatcher
                        .MultiMatchCompound(concreteCompound.Expr,
                                            partialt,
                                            ctxt));
                    foreach (var newpartialt in v2)
                    {
                        partialt = newpartialt;
                        yield return partialt;
                    }
                }
            }

            /// <summary>
            /// Emits "(TdsCommonImportFormatExpr _: ((@`_.Expr` :&lt;Expr pattern&gt;)))", and the
            /// parentheses must balance for the enclosing pattern to stay well formed.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportFormatExpr _");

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
        /// Accepts only TdsCommonImportFormatNonVartext nodes. Its single ValueKeywords property is
        /// an atom, so the atom entry points MatchAtom and MultiMatchAtom are used, not the
        /// compound ones.
        /// </summary>
        public class TdsCommonImportFormatNonVartextMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Receives the ValueKeywords atom; it has no null guard, so it must be set before use.
            /// </summary>
            private IMatcher ValueKeywordsPropMatcher;

            public TdsCommonImportFormatNonVartextMatcher(IMatcher ValueKeywordsPropMatcher)
            {
                this.ValueKeywordsPropMatcher = ValueKeywordsPropMatcher;
            }

            /// <summary>
            /// Fails at once on any other node type. On the right type, the result of the
            /// ValueKeywords atom match decides success, and a failure is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportFormatNonVartext)
                {
                    TdsCommonImportFormatNonVartext concreteCompound =
                        (TdsCommonImportFormatNonVartext)compound;
                    IMatchResult resultt = new MatchResult(true);
                    IMatchResult partialt;

                    // Uses MatchAtom because ValueKeywords is a leaf value rather than a child
                    // node.
                    partialt = ValueKeywordsPropMatcher.MatchAtom(concreteCompound.ValueKeywords);
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);

                    return resultt;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields nothing for a foreign node type. Otherwise it yields each binding that
            /// MultiMatchAtom derives from currBs for the ValueKeywords atom.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult>
                MultiMatchCompound(ICompound compound,
                                    IMatchResult currBs,
                                    IMatchContext ctxt)
            {
                IMatchResult partialt = currBs;
                if (compound is TdsCommonImportFormatNonVartext)
                {
                    TdsCommonImportFormatNonVartext concreteCompound =
                        (TdsCommonImportFormatNonVartext)compound;

                    var v2 = (ValueKeywordsPropMatcher
                        .MultiMatchAtom(concreteCompound.ValueKeywords,
                                        partialt,
                                        ctxt));
                    foreach (var newpartialt in v2)
                    {
                        partialt = newpartialt;
                        yield return partialt;
                    }
                }
            }

            /// <summary>
            /// Emits a single clause, "@`_.ValueKeywords` :", followed by the atom matcher's own
            /// pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportFormatNonVartext _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueKeywords` :");
                ValueKeywordsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsCommonImportFormatNoStop on type alone, because that node has no properties
        /// to check.
        /// </summary>
        public class TdsCommonImportFormatNoStopMatcher : BaseTypeMatcher
        {

            public TdsCommonImportFormatNoStopMatcher()
            {
            }

            /// <summary>
            /// Succeeds for every TdsCommonImportFormatNoStop node and fails for every other type,
            /// with no property checks in between.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportFormatNoStop)
                {
                    TdsCommonImportFormatNoStop concreteCompound =
                        (TdsCommonImportFormatNoStop)compound;

                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// For a TdsCommonImportFormatNoStop node, yields currBs unchanged exactly once, so the
            /// match adds no bindings. For any other type it yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult>
                MultiMatchCompound(ICompound compound,
                                    IMatchResult currBs,
                                    IMatchContext ctxt)
            {
                IMatchResult partialt = currBs;
                if (compound is TdsCommonImportFormatNoStop)
                {
                    TdsCommonImportFormatNoStop concreteCompound =
                        (TdsCommonImportFormatNoStop)compound;

                    yield return partialt;
                }
            }

            /// <summary>
            /// With no properties, the pattern omits the ": (...)" section and is just
            /// "(TdsCommonImportFormatNoStop _)".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportFormatNoStop _");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Accepts TdsCommonImportFormatQuote nodes whose QuoteOption child node satisfies the
        /// supplied compound matcher.
        /// </summary>
        public class TdsCommonImportFormatQuoteMatcher : BaseTypeMatcher
        {
            private IMatcher QuoteOptionPropMatcher;

            public TdsCommonImportFormatQuoteMatcher(IMatcher QuoteOptionPropMatcher)
            {
                this.QuoteOptionPropMatcher = QuoteOptionPropMatcher;
            }

            /// <summary>
            /// Checks the type first and then the QuoteOption child; the first failure is returned
            /// unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportFormatQuote)
                {
                    TdsCommonImportFormatQuote concreteCompound =
                        (TdsCommonImportFormatQuote)compound;
                    IMatchResult resultt = new MatchResult(true);
                    IMatchResult partialt;

                    // QuoteOption is matched as a compound, so the supplied matcher must handle
                    // nodes rather than atoms.
                    partialt = QuoteOptionPropMatcher.MatchCompound(concreteCompound.QuoteOption);
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);

                    return resultt;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazily yields each extension of currBs produced for QuoteOption, and nothing when
            /// the node is of another type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult>
                MultiMatchCompound(ICompound compound,
                                    IMatchResult currBs,
                                    IMatchContext ctxt)
            {
                IMatchResult partialt = currBs;
                if (compound is TdsCommonImportFormatQuote)
                {
                    TdsCommonImportFormatQuote concreteCompound =
                        (TdsCommonImportFormatQuote)compound;

                    var v2 = (QuoteOptionPropMatcher
                        .MultiMatchCompound(concreteCompound.QuoteOption,
                                            partialt,
                                            ctxt));
                    foreach (var newpartialt in v2)
                    {
                        partialt = newpartialt;
                        yield return partialt;
                    }
                }
            }

            /// <summary>
            /// Emits "(TdsCommonImportFormatQuote _: ((@`_.QuoteOption` :&lt;sub-pattern&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportFormatQuote _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QuoteOption` :");
                QuoteOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Like the NoStop matcher, it tests only that the node is a TdsCommonImportFormatText,
        /// since that node carries no checked properties.
        /// </summary>
        public class TdsCommonImportFormatTextMatcher : BaseTypeMatcher
        {

            public TdsCommonImportFormatTextMatcher()
            {
            }

            /// <summary>
            /// Returns success for the right type and MatchResult.Fail otherwise.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportFormatText)
                {
                    TdsCommonImportFormatText concreteCompound =
                        (TdsCommonImportFormatText)compound;

                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Passes currBs through unchanged once for the matching type, and yields nothing
            /// otherwise.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult>
                MultiMatchCompound(ICompound compound,
                                    IMatchResult currBs,
                                    IMatchContext ctxt)
            {
                IMatchResult partialt = currBs;
                if (compound is TdsCommonImportFormatText)
                {
                    TdsCommonImportFormatText concreteCompound =
                        (TdsCommonImportFormatText)compound;

                    yield return partialt;
                }
            }

            /// <summary>
            /// The pattern is just the type clause "(TdsCommonImportFormatText _)" with no property
            /// group.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportFormatText _");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Accepts TdsCommonImportFormatTrim nodes whose TrimOption child node satisfies the
        /// supplied compound matcher.
        /// </summary>
        public class TdsCommonImportFormatTrimMatcher : BaseTypeMatcher
        {
            private IMatcher TrimOptionPropMatcher;

            public TdsCommonImportFormatTrimMatcher(IMatcher TrimOptionPropMatcher)
            {
                this.TrimOptionPropMatcher = TrimOptionPropMatcher;
            }

            /// <summary>
            /// Type test first, then the TrimOption compound match; a failing child result is
            /// returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportFormatTrim)
                {
                    TdsCommonImportFormatTrim concreteCompound =
                        (TdsCommonImportFormatTrim)compound;
                    IMatchResult resultt = new MatchResult(true);
                    IMatchResult partialt;

                    partialt = TrimOptionPropMatcher.MatchCompound(concreteCompound.TrimOption);
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);

                    return resultt;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields each binding that the TrimOption matcher derives from currBs, and none for
            /// other node types.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult>
                MultiMatchCompound(ICompound compound,
                                    IMatchResult currBs,
                                    IMatchContext ctxt)
            {
                IMatchResult partialt = currBs;
                if (compound is TdsCommonImportFormatTrim)
                {
                    TdsCommonImportFormatTrim concreteCompound =
                        (TdsCommonImportFormatTrim)compound;

                    var v2 = (TrimOptionPropMatcher
                        .MultiMatchCompound(concreteCompound.TrimOption,
                                            partialt,
                                            ctxt));
                    foreach (var newpartialt in v2)
                    {
                        partialt = newpartialt;
                        yield return partialt;
                    }
                }
            }

            /// <summary>
            /// Emits "(TdsCommonImportFormatTrim _: ((@`_.TrimOption` :&lt;sub-pattern&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportFormatTrim _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TrimOption` :");
                TrimOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Accepts TdsCommonImportFormatVartext nodes whose ValueKeywords atom and Value sequence
        /// both match, checked in that order.
        /// </summary>
        public class TdsCommonImportFormatVartextMatcher : BaseTypeMatcher
        {
            private IMatcher ValueKeywordsPropMatcher;
            /// <summary>
            /// Matches the Value collection element by element as a sequence of
            /// TdsCommonImportFormatValues, not as one node.
            /// </summary>
            private ISeqMatcher<TdsCommonImportFormatValues> ValuePropMatcher;

            public TdsCommonImportFormatVartextMatcher(IMatcher ValueKeywordsPropMatcher, ISeqMatcher<TdsCommonImportFormatValues> ValuePropMatcher)
            {
                this.ValueKeywordsPropMatcher = ValueKeywordsPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Both checks must pass. If ValueKeywords fails, the Value sequence is never examined,
            /// and that failure is the result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportFormatVartext)
                {
                    TdsCommonImportFormatVartext concreteCompound =
                        (TdsCommonImportFormatVartext)compound;
                    IMatchResult resultt = new MatchResult(true);
                    IMatchResult partialt;

                    partialt = ValueKeywordsPropMatcher.MatchAtom(concreteCompound.ValueKeywords);
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);
                    // The 0 is the start position within Value, so the sequence matcher is applied
                    // from the first element.
                    partialt = ValuePropMatcher.Match(0, concreteCompound.Value);
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);

                    return resultt;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// A nested generator: for each binding from the keyword atom, it runs the sequence
            /// matcher from that binding and yields every result. For example, two keyword bindings
            /// that each allow three sequence bindings give six results, keyword-major.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult>
                MultiMatchCompound(ICompound compound,
                                    IMatchResult currBs,
                                    IMatchContext ctxt)
            {
                IMatchResult prevt = currBs;
                if (compound is TdsCommonImportFormatVartext)
                {
                    TdsCommonImportFormatVartext concreteCompound =
                        (TdsCommonImportFormatVartext)compound;

                    var v2 = (ValueKeywordsPropMatcher
                        .MultiMatchAtom(concreteCompound.ValueKeywords,
                                        prevt,
                                        ctxt));
                    foreach (var newprevt in v2)
                    {
                        // Sets prevt from the outer loop before the inner call, so each sequence
                        // match starts from its own keyword binding. The inner loop overwrites
                        // prevt, but the next outer step resets it.
                        prevt = newprevt;
                        // The arguments, prevt included, are evaluated when MultiMatch is called
                        // here. Later changes to prevt inside the inner loop therefore do not
                        // change the starting point of this enumeration.
                        var v3 = (ValuePropMatcher
                            .MultiMatch(0,
                                        concreteCompound.Value,
                                        prevt,
                                        ctxt));
                        foreach (var newprevt1 in v3)
                        {
                            prevt = newprevt1;
                            yield return prevt;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the keyword clause and the Value clause joined by "&amp;". The Value text
            /// comes from the sequence matcher's own GenerateMatchinePattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportFormatVartext _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueKeywords` :");
                ValueKeywordsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Accepts TdsCommonImportForThru nodes whose ForThruKeyword atom and ForOrThruValue atom
        /// both match, keyword first.
        /// </summary>
        public class TdsCommonImportForThruMatcher : BaseTypeMatcher
        {
            private IMatcher ForThruKeywordPropMatcher;
            private IMatcher ForOrThruValuePropMatcher;

            public TdsCommonImportForThruMatcher(IMatcher ForThruKeywordPropMatcher, IMatcher ForOrThruValuePropMatcher)
            {
                this.ForThruKeywordPropMatcher = ForThruKeywordPropMatcher;
                this.ForOrThruValuePropMatcher = ForOrThruValuePropMatcher;
            }

            /// <summary>
            /// Checks the keyword atom and then the value atom. The first failing atom result is
            /// returned, so a keyword mismatch means the value is never tested.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportForThru)
                {
                    TdsCommonImportForThru concreteCompound =
                        (TdsCommonImportForThru)compound;
                    IMatchResult resultt = new MatchResult(true);
                    IMatchResult partialt;

                    partialt = ForThruKeywordPropMatcher.MatchAtom(concreteCompound.ForThruKeyword);
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);
                    partialt = ForOrThruValuePropMatcher.MatchAtom(concreteCompound.ForOrThruValue);
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);

                    return resultt;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields the cross product of bindings: for each keyword binding, every value binding
            /// that extends it. With one keyword binding and two value bindings, it yields two
            /// results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult>
                MultiMatchCompound(ICompound compound,
                                    IMatchResult currBs,
                                    IMatchContext ctxt)
            {
                IMatchResult prevt = currBs;
                if (compound is TdsCommonImportForThru)
                {
                    TdsCommonImportForThru concreteCompound =
                        (TdsCommonImportForThru)compound;

                    var v2 = (ForThruKeywordPropMatcher
                        .MultiMatchAtom(concreteCompound.ForThruKeyword,
                                        prevt,
                                        ctxt));
                    foreach (var newprevt in v2)
                    {
                        // Resets prevt to the current keyword binding so the value match extends
                        // it and not a binding from an earlier inner iteration.
                        prevt = newprevt;
                        var v3 = (ForOrThruValuePropMatcher
                            .MultiMatchAtom(concreteCompound.ForOrThruValue,
                                            prevt,
                                            ctxt));
                        foreach (var newprevt1 in v3)
                        {
                            prevt = newprevt1;
                            yield return prevt;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the keyword clause, then "&amp;", then the value clause, matching the order
            /// used in Match.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportForThru _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ForThruKeyword` :");
                ForThruKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ForOrThruValue` :");
                ForOrThruValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Accepts TdsCommonImportFrom nodes whose FromValue atom satisfies the supplied matcher.
        /// </summary>
        public class TdsCommonImportFromMatcher : BaseTypeMatcher
        {
            private IMatcher FromValuePropMatcher;

            public TdsCommonImportFromMatcher(IMatcher FromValuePropMatcher)
            {
                this.FromValuePropMatcher = FromValuePropMatcher;
            }

            /// <summary>
            /// Fails on other node types; otherwise the FromValue atom match is the result, and a
            /// failure is passed back unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportFrom)
                {
                    TdsCommonImportFrom concreteCompound =
                        (TdsCommonImportFrom)compound;
                    IMatchResult resultt = new MatchResult(true);
                    IMatchResult partialt;

                    partialt = FromValuePropMatcher.MatchAtom(concreteCompound.FromValue);
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);

                    return resultt;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields each binding derived from currBs by matching the FromValue atom, and none for
            /// other types.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult>
                MultiMatchCompound(ICompound compound,
                                    IMatchResult currBs,
                                    IMatchContext ctxt)
            {
                IMatchResult partialt = currBs;
                if (compound is TdsCommonImportFrom)
                {
                    TdsCommonImportFrom concreteCompound =
                        (TdsCommonImportFrom)compound;

                    var v2 = (FromValuePropMatcher
                        .MultiMatchAtom(concreteCompound.FromValue,
                                        partialt,
                                        ctxt));
                    foreach (var newpartialt in v2)
                    {
                        partialt = newpartialt;
                        yield return partialt;
                    }
                }
            }

            /// <summary>
            /// Emits "(TdsCommonImportFrom _: ((@`_.FromValue` :&lt;sub-pattern&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportFrom _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FromValue` :");
                FromValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Accepts TdsCommonImportHoldFree nodes whose HoldFree atom satisfies the supplied
        /// matcher.
        /// </summary>
        public class TdsCommonImportHoldFreeMatcher : BaseTypeMatcher
        {
            private IMatcher HoldFreePropMatcher;

            public TdsCommonImportHoldFreeMatcher(IMatcher HoldFreePropMatcher)
            {
                this.HoldFreePropMatcher = HoldFreePropMatcher;
            }

            /// <summary>
            /// Fails on other types; otherwise it returns the HoldFree atom result, whether success
            /// or failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportHoldFree)
                {
                    TdsCommonImportHoldFree concreteCompound =
                        (TdsCommonImportHoldFree)compound;
                    IMatchResult resultt = new MatchResult(true);
                    IMatchResult partialt;

                    partialt = HoldFreePropMatcher.MatchAtom(concreteCompound.HoldFree);
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);

                    return resultt;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazily yields each extension of currBs from the HoldFree atom matcher, and nothing
            /// for other node types.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult>
                MultiMatchCompound(ICompound compound,
                                    IMatchResult currBs,
                                    IMatchContext ctxt)
            {
                IMatchResult partialt = currBs;
                if (compound is TdsCommonImportHoldFree)
                {
                    TdsCommonImportHoldFree concreteCompound =
                        (TdsCommonImportHoldFree)compound;

                    var v2 = (HoldFreePropMatcher
                        .MultiMatchAtom(concreteCompound.HoldFree,
                                        partialt,
                                        ctxt));
                    foreach (var newpartialt in v2)
                    {
                        partialt = newpartialt;
                        yield return partialt;
                    }
                }
            }

            /// <summary>
            /// Emits "(TdsCommonImportHoldFree _: ((@`_.HoldFree` :&lt;sub-pattern&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsCommonImportHoldFree _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HoldFree` :");
                HoldFreePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdsCommonImportInFileMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the InfileValue child node, which is always present, so a plain matcher is
            /// used rather than an OptionMatcher.
            /// </summary>
            private IMatcher InfileValuePropMatcher;
            /// <summary>
            /// Guards the optional Axsmod atom: Specified says whether the pattern mentions it, and
            /// Matcher tests its value when both sides have one.
            /// </summary>
            private OptionMatcher AxsmodPropMatcher;
            private OptionMatcher AxsmodNamePropMatcher;
            /// <summary>
            /// Guards the optional InitString value, which is matched as a compound rather than an
            /// atom.
            /// </summary>
            private OptionMatcher InitStringPropMatcher;

            /// <summary>
            /// Stores the four matchers in the order Match checks them: InfileValue first, then
            /// Axsmod, AxsmodName and InitString.
            /// </summary>
            public TdsCommonImportInFileMatcher(
                IMatcher InfileValuePropMatcher,
                OptionMatcher AxsmodPropMatcher, OptionMatcher AxsmodNamePropMatcher,
                OptionMatcher InitStringPropMatcher)
            {
                this.InfileValuePropMatcher = InfileValuePropMatcher;
                this.AxsmodPropMatcher = AxsmodPropMatcher;
                this.AxsmodNamePropMatcher = AxsmodNamePropMatcher;
                this.InitStringPropMatcher = InitStringPropMatcher;
            }

            /// <summary>
            /// Checks InfileValue, then the three optional properties, and returns the first
            /// failing result. For each optional property, the node and the pattern must agree on
            /// whether it is present before its value is compared.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsCommonImportInFile)
                {
                    TdsCommonImportInFile concreteCompound =
                        (TdsCommonImportInFile)compound;
                    IMatchResult resultt = new MatchResult(true);
                    IMatchResult partialt;

                    // The required child is checked first, so a mismatch here skips all the
                    // optional checks.
                    partialt = InfileValuePropMatcher.MatchCompound(concreteCompound.InfileValue);
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);
                    // There are three cases. If the node has Axsmod and the pattern specifies it,
                    // the atom matcher decides. If neither has it, the check succeeds. Otherwise
                    // it fails. For example, a node with Axsmod set checked against a pattern that
                    // omits Axsmod gives Fail.
                    partialt = (
                        concreteCompound.Axsmod.HasValue && AxsmodPropMatcher.Specified ?
                        AxsmodPropMatcher.Matcher.MatchAtom(concreteCompound.Axsmod.Value) :
                        !concreteCompound.Axsmod.HasValue && !AxsmodPropMatcher.Specified ?
                        new MatchResult(true) :
                        MatchResult.Fail
                        );
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);
                    // Applies the same rule to AxsmodName: its value is compared only when both
                    // the node and the pattern have it, and a presence mismatch on either side
                    // fails.
                    partialt = (
                        concreteCompound.AxsmodName.HasValue && AxsmodNamePropMatcher.Specified ?
                        AxsmodNamePropMatcher.Matcher.MatchAtom(concreteCompound.AxsmodName.Value) :
                        !concreteCompound.AxsmodName.HasValue && !AxsmodNamePropMatcher.Specified ?
                        new MatchResult(true) :
                        MatchResult.Fail
                        );
                    if (!partialt.Success) { return partialt; }
                    resultt = resultt.Combine(partialt);
                    // Applies the same three-way rule to InitString, except that a present value
                    // is passed to MatchCompound because InitString is a node, not an atom.
                    partialt = (
                        concreteCompound.InitString.HasValue && InitStringPropMatcher.Specified ?
                        InitStringPropMatcher.Matcher.MatchCompound(concreteCompound.InitString.Value) :
                        !concreteCompound.InitString.HasValue && !InitStringPropMatcher.Specified ?
                        new MatchResult(true) :
                        MatchResult.Fail
                        );
                    if (!partialt.Success) { return partialt; }
                    // Reached only if every check passed, so the returned result carries the
                    // combined contributions of all four properties.
                    resultt = resultt.Combine(partialt);

                    return resultt;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
    }
}
