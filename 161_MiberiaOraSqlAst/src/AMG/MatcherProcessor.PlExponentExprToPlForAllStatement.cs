/*
 * Structural pattern matchers for several OraPl AST node types, each nested in MatcherProcessor
 * and built from one sub-matcher per node property. Each matcher first checks the node's concrete
 * class, then runs its property matchers in a fixed order. Match returns a single combined result
 * and stops at the first property that fails. MultiMatchCompound is a lazy iterator that passes
 * the bindings from each property into the next and yields every complete combination. Optional
 * properties need the node and the pattern to agree on whether the part is present, and
 * GenerateMatchinePattern writes the same structure back out as pattern text.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using AST = Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        // OraPlConditionalPredicateMatcher
        public partial class OraPlConditionalPredicateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every way the node can match, checking Keyword, Lpar, Literal and Rpar in
            /// that order. Each stage starts from the bindings produced by the stage before it, so
            /// a name bound while matching Keyword constrains the later parts. Because this is an
            /// iterator, the type test and all sub-matching run only when the caller enumerates; a
            /// node of any other type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs holds the bindings reached so far. Each loop level overwrites it with its
                // current item before building the next stage's enumerable, so deeper stages
                // always start from the enclosing loop's current result rather than from currBs.
                IMatchResult bs = currBs;
                if (compound is OraPlConditionalPredicate)
                {
                    OraPlConditionalPredicate c = (OraPlConditionalPredicate)compound;
                    foreach (IMatchResult res1 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                    {
                        bs = res1;
                        IEnumerable<IMatchResult> rbs1;

                        // Optional Lpar: when the node has it and the pattern specifies it, the
                        // wrapped matcher decides. When both lack it, the current bindings pass
                        // through unchanged as a one-item sequence. A mismatch in presence rejects
                        // the node.
                        if (c.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            rbs1 = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, bs, ctxt);
                        }
                        else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            rbs1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // The presence test depends only on the node and the pattern, not on
                            // bs, so it would fail for every keyword alternative. Leaving the loop
                            // therefore ends the method with nothing more yielded.
                            break;
                        }
                        foreach (IMatchResult res2 in rbs1)
                        {
                            bs = res2;
                            IEnumerable<IMatchResult> rbs2;

                            // Literal follows the same three-way presence rule as Lpar, starting
                            // from the bindings left by the current Lpar result.
                            if (c.Literal.HasValue && LiteralPropMatcher.Specified)
                            {
                                rbs2 = LiteralPropMatcher.Matcher.MultiMatchAtom(c.Literal.Value, bs, ctxt);
                            }
                            else if (!c.Literal.HasValue && !LiteralPropMatcher.Specified)
                            {
                                rbs2 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // yield break ends the whole enumeration, not just this branch.
                                // This gives the same outcome as retrying, because the Literal
                                // presence test gives the same answer for every earlier
                                // alternative.
                                yield break;
                            }
                            foreach (IMatchResult res3 in rbs2)
                            {
                                bs = res3;
                                IEnumerable<IMatchResult> rbs3;

                                // Rpar follows the same presence rule, and a mismatch again ends
                                // the enumeration for the same reason as Literal.
                                if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                {
                                    rbs3 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, bs, ctxt);
                                }
                                else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                {
                                    rbs3 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult res4 in rbs3)
                                {
                                    bs = res4;
                                    // Each Rpar result is a complete match of all four properties.
                                    // For example, two Keyword results with one result at each
                                    // later stage yield two matches.
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (OraPlConditionalPredicate _: ((@`_.Keyword` :K)&amp;(@`_.Lpar`
            /// :L)&amp;(@`_.Literal` :T)&amp;(@`_.Rpar` :R))). Each property's sub-matcher appends
            /// its own text in place of the letter, and the parts are joined with &amp; in the
            /// order the matcher checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlConditionalPredicate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        // OraPlExponentExprMatcher
        public class OraPlExponentExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matchers for the node's two operands; both are used as compound matchers on
            /// FirstExpr and SecondExpr.
            /// </summary>
            private IMatcher FirstExprPropMatcher;
            private IMatcher SecondExprPropMatcher;

            public OraPlExponentExprMatcher(
                IMatcher FirstExprPropMatcher,
                IMatcher SecondExprPropMatcher
                )
            {
                this.FirstExprPropMatcher = FirstExprPropMatcher;
                this.SecondExprPropMatcher = SecondExprPropMatcher;
            }

            /// <summary>
            /// Returns one result: starts from an empty success, then combines in the FirstExpr
            /// result and then the SecondExpr result. If FirstExpr fails, that failing result is
            /// returned as it stands and SecondExpr is never tried. Any other node type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraPlExponentExpr)
                {
                    IMatchResult nextRes;
                    OraPlExponentExpr concreteCompound = (OraPlExponentExpr)compound;
                    // The empty success is the seed that each property result is combined into, so
                    // a fully matching node returns the merge of all its property results.
                    res = new MatchResult(true);
                    nextRes = FirstExprPropMatcher.MatchCompound(concreteCompound.FirstExpr);
                    // A failing result is returned directly, without what was combined before it.
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                    nextRes = SecondExprPropMatcher.MatchCompound(concreteCompound.SecondExpr);
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Backtracking form: for each way FirstExpr matches starting from currBs, every way
            /// SecondExpr then matches from that result is yielded. Three first-operand results
            /// with two second-operand results each give six matches. Nothing is yielded for other
            /// node types or when either operand has no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraPlExponentExpr)
                {
                    OraPlExponentExpr c = (OraPlExponentExpr)compound;
                    foreach (IMatchResult res1 in FirstExprPropMatcher.MultiMatchCompound(c.FirstExpr, bs, ctxt))
                    {
                        bs = res1;
                        // Passing res1 rather than currBs makes names bound in FirstExpr constrain
                        // the SecondExpr match.
                        foreach (IMatchResult res2 in SecondExprPropMatcher.MultiMatchCompound(c.SecondExpr, bs, ctxt))
                        {
                            bs = res2;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (OraPlExponentExpr _: ((@`_.FirstExpr` :A)&amp;(@`_.SecondExpr` :B))), with
            /// A and B written by the operand matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlExponentExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FirstExpr` :");
                FirstExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SecondExpr` :");
                SecondExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        // OraPlNamedCursorPercentBooleanMatcher
        public class OraPlNamedCursorPercentBooleanMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// NamedCursor is matched as a compound and Keyword as an atom, as the calls in Match
            /// and MultiMatchCompound show.
            /// </summary>
            private IMatcher NamedCursorPropMatcher;
            private IMatcher KeywordPropMatcher;

            public OraPlNamedCursorPercentBooleanMatcher(
                IMatcher NamedCursorPropMatcher,
                IMatcher KeywordPropMatcher
                )
            {
                this.NamedCursorPropMatcher = NamedCursorPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// Checks NamedCursor first and then Keyword. A NamedCursor failure returns before
            /// Keyword is looked at, and success combines both results into an empty seed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraPlNamedCursorPercentBoolean)
                {
                    IMatchResult nextRes;
                    OraPlNamedCursorPercentBoolean concreteCompound = (OraPlNamedCursorPercentBoolean)compound;
                    res = new MatchResult(true);
                    nextRes = NamedCursorPropMatcher.MatchCompound(concreteCompound.NamedCursor);
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                    nextRes = KeywordPropMatcher.MatchAtom(concreteCompound.Keyword);
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// For each NamedCursor result, every Keyword alternative is tried with that result's
            /// bindings, so the cursor match can constrain the keyword.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraPlNamedCursorPercentBoolean)
                {
                    OraPlNamedCursorPercentBoolean c = (OraPlNamedCursorPercentBoolean)compound;
                    foreach (IMatchResult res1 in NamedCursorPropMatcher.MultiMatchCompound(c.NamedCursor, bs, ctxt))
                    {
                        bs = res1;
                        foreach (IMatchResult res2 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                        {
                            bs = res2;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Same pattern layout as the other matchers, with NamedCursor and Keyword joined by
            /// &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlNamedCursorPercentBoolean _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamedCursor` :");
                NamedCursorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        // OraPlNamedCursorPercentNumericMatcher
        public class OraPlNamedCursorPercentNumericMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The only property matcher; the node is matched purely on its NamedCursor.
            /// </summary>
            private IMatcher NamedCursorPropMatcher;

            public OraPlNamedCursorPercentNumericMatcher(
                IMatcher NamedCursorPropMatcher
                )
            {
                this.NamedCursorPropMatcher = NamedCursorPropMatcher;
            }

            /// <summary>
            /// With one property, the result is either NamedCursor's own failure or its result
            /// combined into an empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraPlNamedCursorPercentNumeric)
                {
                    IMatchResult nextRes;
                    OraPlNamedCursorPercentNumeric concreteCompound = (OraPlNamedCursorPercentNumeric)compound;
                    res = new MatchResult(true);
                    nextRes = NamedCursorPropMatcher.MatchCompound(concreteCompound.NamedCursor);
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// For a node of this type, yields exactly the NamedCursor matcher's results; it adds
            /// no filtering of its own.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraPlNamedCursorPercentNumeric)
                {
                    OraPlNamedCursorPercentNumeric c = (OraPlNamedCursorPercentNumeric)compound;
                    foreach (IMatchResult res1 in NamedCursorPropMatcher.MultiMatchCompound(c.NamedCursor, bs, ctxt))
                    {
                        bs = res1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// One property, so the pattern text has no &amp; separator.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlNamedCursorPercentNumeric _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamedCursor` :");
                NamedCursorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        // OraPlPlaceHolderExprMatcher
        public class OraPlPlaceHolderExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sole sub-matcher, applied to the PlaceHolder property as a compound.
            /// </summary>
            private IMatcher PlaceHolderPropMatcher;

            public OraPlPlaceHolderExprMatcher(
                IMatcher PlaceHolderPropMatcher
                )
            {
                this.PlaceHolderPropMatcher = PlaceHolderPropMatcher;
            }

            /// <summary>
            /// Succeeds only for OraPlPlaceHolderExpr nodes whose PlaceHolder matches; any other
            /// node type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraPlPlaceHolderExpr)
                {
                    IMatchResult nextRes;
                    OraPlPlaceHolderExpr concreteCompound = (OraPlPlaceHolderExpr)compound;
                    res = new MatchResult(true);
                    nextRes = PlaceHolderPropMatcher.MatchCompound(concreteCompound.PlaceHolder);
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Passes currBs straight to the PlaceHolder matcher and re-yields each of its results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraPlPlaceHolderExpr)
                {
                    OraPlPlaceHolderExpr c = (OraPlPlaceHolderExpr)compound;
                    foreach (IMatchResult res1 in PlaceHolderPropMatcher.MultiMatchCompound(c.PlaceHolder, bs, ctxt))
                    {
                        bs = res1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes (OraPlPlaceHolderExpr _: ((@`_.PlaceHolder` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlPlaceHolderExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PlaceHolder` :");
                PlaceHolderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        // OraPlSqlPercentBooleanMatcher
        public class OraPlSqlPercentBooleanMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the Keyword property as an atom, not a compound.
            /// </summary>
            private IMatcher KeywordPropMatcher;

            public OraPlSqlPercentBooleanMatcher(
                IMatcher KeywordPropMatcher
                )
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// The node matches when its Keyword atom matches; the result is that match combined
            /// into an empty success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraPlSqlPercentBoolean)
                {
                    IMatchResult nextRes;
                    OraPlSqlPercentBoolean concreteCompound = (OraPlSqlPercentBoolean)compound;
                    res = new MatchResult(true);
                    nextRes = KeywordPropMatcher.MatchAtom(concreteCompound.Keyword);
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Yields every Keyword alternative for a node of this type and nothing for others.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraPlSqlPercentBoolean)
                {
                    OraPlSqlPercentBoolean c = (OraPlSqlPercentBoolean)compound;
                    foreach (IMatchResult res1 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                    {
                        bs = res1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes (OraPlSqlPercentBoolean _: ((@`_.Keyword` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlSqlPercentBoolean _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        // OraPlSqlPercentNumericMatcher
        public class OraPlSqlPercentNumericMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Keyword is required. Lpar, Index and Rpar are optional, each wrapped in an
            /// OptionMatcher whose Specified flag says whether the pattern expects that part.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            private OptionMatcher LparPropMatcher;
            private OptionMatcher IndexPropMatcher;
            private OptionMatcher RparPropMatcher;

            public OraPlSqlPercentNumericMatcher(
                IMatcher KeywordPropMatcher, OptionMatcher LparPropMatcher,
                OptionMatcher IndexPropMatcher,
                OptionMatcher RparPropMatcher
                )
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.IndexPropMatcher = IndexPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Checks Keyword, then Lpar, Index and Rpar in order. For each optional part, a node
            /// value present and a specified pattern runs the wrapped matcher, with Index as a
            /// compound and the parentheses as atoms. Both absent counts as an empty success, while
            /// presence on one side only gives MatchResult.Fail. For example, a node with an Index
            /// against a pattern whose IndexPropMatcher is not specified fails at Index, even
            /// though Keyword matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraPlSqlPercentNumeric)
                {
                    IMatchResult nextRes;
                    OraPlSqlPercentNumeric concreteCompound = (OraPlSqlPercentNumeric)compound;
                    res = new MatchResult(true);
                    nextRes = KeywordPropMatcher.MatchAtom(concreteCompound.Keyword);
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                    if (concreteCompound.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        nextRes = LparPropMatcher.Matcher.MatchAtom(concreteCompound.Lpar.Value);
                    }
                    else if (!concreteCompound.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        // An absent part that the pattern also leaves out adds an empty success,
                        // so combining it changes nothing.
                        nextRes = new MatchResult(true);
                    }
                    else
                    {
                        nextRes = MatchResult.Fail;
                    }
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                    if (concreteCompound.Index.HasValue && IndexPropMatcher.Specified)
                    {
                        nextRes = IndexPropMatcher.Matcher.MatchCompound(concreteCompound.Index.Value);
                    }
                    else if (!concreteCompound.Index.HasValue && !IndexPropMatcher.Specified)
                    {
                        nextRes = new MatchResult(true);
                    }
                    else
                    {
                        nextRes = MatchResult.Fail;
                    }
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                    if (concreteCompound.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        nextRes = RparPropMatcher.Matcher.MatchAtom(concreteCompound.Rpar.Value);
                    }
                    else if (!concreteCompound.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        nextRes = new MatchResult(true);
                    }
                    else
                    {
                        nextRes = MatchResult.Fail;
                    }
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Backtracking over Keyword, Lpar, Index and Rpar in that order, with each stage
            /// seeded by the bindings of the previous stage's current result. Presence mismatches
            /// follow the same rule as in Match but end the enumeration instead of returning Fail.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraPlSqlPercentNumeric)
                {
                    OraPlSqlPercentNumeric c = (OraPlSqlPercentNumeric)compound;
                    foreach (IMatchResult res1 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                    {
                        bs = res1;
                        IEnumerable<IMatchResult> rbs1;

                        if (c.Lpar.HasValue && LparPropMatcher.Specified)
                        {
                            rbs1 = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, bs, ctxt);
                        }
                        else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            rbs1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // The Lpar presence test ignores bs, so it would fail for every
                            // keyword alternative; leaving the loop ends the method.
                            break;
                        }
                        foreach (IMatchResult res2 in rbs1)
                        {
                            bs = res2;
                            IEnumerable<IMatchResult> rbs2;

                            if (c.Index.HasValue && IndexPropMatcher.Specified)
                            {
                                rbs2 = IndexPropMatcher.Matcher.MultiMatchCompound(c.Index.Value, bs, ctxt);
                            }
                            else if (!c.Index.HasValue && !IndexPropMatcher.Specified)
                            {
                                rbs2 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // Ends the whole enumeration; the Index presence test gives the
                                // same answer for every earlier alternative.
                                yield break;
                            }
                            foreach (IMatchResult res3 in rbs2)
                            {
                                bs = res3;
                                IEnumerable<IMatchResult> rbs3;

                                if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                {
                                    rbs3 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, bs, ctxt);
                                }
                                else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                {
                                    rbs3 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    yield break;
                                }
                                // Each Rpar result is a full match of Keyword, Lpar, Index and
                                // Rpar and is yielded as it arrives.
                                foreach (IMatchResult res4 in rbs3)
                                {
                                    bs = res4;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the four properties in checking order, each as (@`_.Name` :sub) joined by
            /// &amp;, with the OptionMatcher wrappers writing their own text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlSqlPercentNumeric _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Index` :");
                IndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        // OraPlExpressionTargetMatcher
        public class OraPlExpressionTargetMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sole sub-matcher, applied to the Expr property as a compound.
            /// </summary>
            private IMatcher ExprPropMatcher;

            public OraPlExpressionTargetMatcher(
                IMatcher ExprPropMatcher
                )
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Matches OraPlExpressionTarget nodes by their Expr alone; a failing Expr result is
            /// returned as it stands.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult res;
                if (compound is OraPlExpressionTarget)
                {
                    IMatchResult nextRes;
                    OraPlExpressionTarget concreteCompound = (OraPlExpressionTarget)compound;
                    res = new MatchResult(true);
                    nextRes = ExprPropMatcher.MatchCompound(concreteCompound.Expr);
                    if (!nextRes.Success) { return nextRes; }
                    res = res.Combine(nextRes);
                }
                else
                {
                    res = MatchResult.Fail;
                }
                return res;
            }

            /// <summary>
            /// Re-yields every Expr match for a node of this type, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraPlExpressionTarget)
                {
                    OraPlExpressionTarget c = (OraPlExpressionTarget)compound;
                    foreach (IMatchResult res1 in ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt))
                    {
                        bs = res1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes (OraPlExpressionTarget _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlExpressionTarget _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        // OraPlForAllStatementMatcher
        public partial class OraPlForAllStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Index, BoundsClause and DmlStatement use plain matchers; Save and Exceptions use
            /// OptionMatcher wrappers whose Specified flag says whether the pattern expects that
            /// part.
            /// </summary>
            private IMatcher IndexPropMatcher;
            private IMatcher BoundsClausePropMatcher;
            private OptionMatcher SavePropMatcher;
            private OptionMatcher ExceptionsPropMatcher;
            private IMatcher DmlStatementPropMatcher;

            /// <summary>
            /// Stores the five sub-matchers as given; their order follows the property order Index,
            /// BoundsClause, Save, Exceptions, DmlStatement.
            /// </summary>
            public OraPlForAllStatementMatcher(
                IMatcher IndexPropMatcher,
                IMatcher BoundsClausePropMatcher,
                OptionMatcher SavePropMatcher,
                OptionMatcher ExceptionsPropMatcher,
                IMatcher DmlStatementPropMatcher
                )
            {
                this.IndexPropMatcher = IndexPropMatcher;
                this.BoundsClausePropMatcher = BoundsClausePropMatcher;
                this.SavePropMatcher = SavePropMatcher;
                this.ExceptionsPropMatcher = ExceptionsPropMatcher;
                this.DmlStatementPropMatcher = DmlStatementPropMatcher;
            }
        }


    }
}
