/*
 * Matches nodes of a Scala syntax tree against patterns, one matcher class per node kind, and
 * prints each matcher back as pattern text. Each matcher first checks the node's runtime type,
 * then matches the node's properties in a fixed order, each with a property matcher supplied at
 * construction. `Match` returns a single combined result and stops at the first property that
 * fails. `MultiMatchCompound` lazily yields every combination of binding results by nesting one
 * loop per property and passing the current bindings into the next property's matcher.
 * `GenerateMatchinePattern` writes the same properties, in the same order, as `&`-joined terms
 * inside the node's type header.
 */
namespace Snowflake.SnowConvert.Scala.AST.AMG;

using System.Linq;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class SclTryExpr1Matcher : BaseTypeMatcher
    {
        /// <summary>
        /// Yields every binding result that matches the try clause, then the optional catch clause,
        /// then the optional finally clause, in that order. Each yielded result extends the
        /// bindings chosen for the earlier clauses. Nothing is computed until the caller
        /// enumerates, so a caller that stops after the first result never explores later
        /// alternatives.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // Holds the bindings accumulated so far; each nested loop overwrites it with its own
            // alternative before calling the next clause's matcher, so deeper matchers always
            // start from the bindings of the enclosing alternative.
            IMatchResult CurrBs = currBs;
            // A node of any other type yields an empty sequence rather than a failed result, so
            // callers see zero matches.
            if (compound is SclTryExpr1)
            {
                SclTryExpr1 compoundT = (SclTryExpr1)compound;
                // The try clause is always present and may produce several alternatives; each one
                // is carried separately through the catch and finally steps below.
                foreach (var NextBs1 in TryClausePropMatcher.MultiMatchCompound(compoundT.TryClause, CurrBs, ctxt))
                {
                    CurrBs = NextBs1;
                    IEnumerable<IMatchResult> NextBs2;
                    // An optional clause matches only when its presence agrees with the pattern.
                    // If the node has a catch clause and the pattern specifies one, the inner
                    // matcher decides. If both are absent, the current bindings pass through
                    // unchanged as a one-element sequence. Any mismatch ends the whole
                    // enumeration. This is correct because the check does not depend on the
                    // current bindings, so no other try-clause alternative could pass it either.
                    if (compoundT.CatchClause.HasValue && CatchClausePropMatcher.Specified)
                        NextBs2 = CatchClausePropMatcher.Matcher.MultiMatchCompound(compoundT.CatchClause.Value, CurrBs, ctxt);
                    else if (!compoundT.CatchClause.HasValue && !CatchClausePropMatcher.Specified)
                        NextBs2 = MatchResult.SingleElementSequence(CurrBs);
                    else
                        break;
                    // For example, two try alternatives that each give three catch alternatives
                    // reach the finally step six times.
                    foreach (var NextBs3 in NextBs2)
                    {
                        CurrBs = NextBs3;
                        IEnumerable<IMatchResult> NextBs4;
                        // Uses the same presence rule as the catch clause. Here `yield break`
                        // stops the iterator outright, and for the same reason: the outcome is
                        // identical for every alternative.
                        if (compoundT.FinallyClause.HasValue && FinallyClausePropMatcher.Specified)
                            NextBs4 = FinallyClausePropMatcher.Matcher.MultiMatchCompound(compoundT.FinallyClause.Value, CurrBs, ctxt);
                        else if (!compoundT.FinallyClause.HasValue && !FinallyClausePropMatcher.Specified)
                            NextBs4 = MatchResult.SingleElementSequence(CurrBs);
                        else
                            yield break;
                        foreach (var NextBs5 in NextBs4)
                        {
                            CurrBs = NextBs5;
                            // Only results that survive all three clauses are yielded, each one
                            // carrying the bindings from every clause.
                            yield return CurrBs;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the node type followed by the three clause sub-patterns. With sub-patterns A, B
        /// and C the text is "(SclTryExpr1 _: ((@`_.TryClause` :A)&amp;(@`_.CatchClause`
        /// :B)&amp;(@`_.FinallyClause` :C)))". The property order here mirrors the order used by
        /// the matching methods.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTryExpr1 _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.TryClause` :");
            TryClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The `&` separators join the property terms; all of them must hold for the node to
            // match.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.CatchClause` :");
            CatchClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.FinallyClause` :");
            FinallyClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a try clause whose body is a block, delegating the single `Block` property to the
    /// matcher given at construction.
    /// </summary>
    public class SclTryClauseBlockMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Matcher applied to the node's `Block`; it is set once in the constructor and not changed
        /// afterwards.
        /// </summary>
        IMatcher BlockPropMatcher;
        public SclTryClauseBlockMatcher(IMatcher BlockPropMatcher) : base()
        {
            this.BlockPropMatcher = BlockPropMatcher;
        }

        /// <summary>
        /// Single-result match: it fails for any other node type; otherwise it starts from a
        /// success and combines in the block's result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is SclTryClauseBlock)
            {
                SclTryClauseBlock compoundT = (SclTryClauseBlock)compound;
                rslt = new MatchResult(true);
                // A failing block result is returned as is, so the caller receives the inner
                // failure rather than a generic one.
                var rslt2 = BlockPropMatcher.MatchCompound(compoundT.Block);
                if (!rslt2.Success)
                    return rslt2;
                // Combining merges the block's result into the initial success, so any bindings
                // the block produced become part of the returned result.
                rslt = rslt.Combine(rslt2);
            }
            else
                rslt = MatchResult.Fail;
            return rslt;
        }

        /// <summary>
        /// Yields one result for each alternative the block matcher produces from the incoming
        /// bindings. An empty sequence means the node type differs or the block does not match.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult CurrBs = currBs;
            if (compound is SclTryClauseBlock)
            {
                SclTryClauseBlock compoundT = (SclTryClauseBlock)compound;
                // Results are passed through without further checks, because `Block` is the only
                // property.
                foreach (var NextBs in BlockPropMatcher.MultiMatchCompound(compoundT.Block, CurrBs, ctxt))
                {
                    CurrBs = NextBs;
                    yield return CurrBs;
                }
            }
        }

        /// <summary>
        /// With block sub-pattern X, the text is "(SclTryClauseBlock _: ((@`_.Block` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTryClauseBlock _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Block` :");
            BlockPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a try clause whose body is an expression. It follows the same single-property scheme
    /// as the block variant, using `Expr` in place of `Block`.
    /// </summary>
    public class SclTryClauseExprMatcher : BaseTypeMatcher
    {
        IMatcher ExprPropMatcher;
        public SclTryClauseExprMatcher(IMatcher ExprPropMatcher) : base()
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is SclTryClauseExpr)
            {
                SclTryClauseExpr compoundT = (SclTryClauseExpr)compound;
                rslt = new MatchResult(true);
                // Returns the expression matcher's failure directly; on success the result is
                // combined with the initial success below.
                var rslt2 = ExprPropMatcher.MatchCompound(compoundT.Expr);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
            }
            else
                rslt = MatchResult.Fail;
            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult CurrBs = currBs;
            if (compound is SclTryClauseExpr)
            {
                SclTryClauseExpr compoundT = (SclTryClauseExpr)compound;
                // Each alternative from the expression matcher is yielded as soon as it is
                // produced, continuing from the incoming bindings.
                foreach (var NextBs in ExprPropMatcher.MultiMatchCompound(compoundT.Expr, CurrBs, ctxt))
                {
                    CurrBs = NextBs;
                    yield return CurrBs;
                }
            }
        }

        /// <summary>
        /// With expression sub-pattern X, the text is "(SclTryClauseExpr _: ((@`_.Expr` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTryClauseExpr _");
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
    /// Matches a lambda written with bindings. Its properties are checked in order: `Bindings`,
    /// then the run of newline punctuators, then the body `Expr`.
    /// </summary>
    public class SclExprLambdaBindingsMatcher : BaseTypeMatcher
    {
        IMatcher BindingsPropMatcher;
        /// <summary>
        /// A sequence matcher, rather than a node matcher, because `NewLines` is a list of
        /// punctuators that is matched as a run.
        /// </summary>
        ISeqMatcher<SclPunctuator> NewLinesPropMatcher;
        IMatcher ExprPropMatcher;
        public SclExprLambdaBindingsMatcher(IMatcher BindingsPropMatcher, ISeqMatcher<SclPunctuator> NewLinesPropMatcher, IMatcher ExprPropMatcher) : base()
        {
            this.BindingsPropMatcher = BindingsPropMatcher;
            this.NewLinesPropMatcher = NewLinesPropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
        }

        /// <summary>
        /// Checks the three properties in order and returns the first failing result. For example,
        /// if `Bindings` matches but `NewLines` does not, the newline failure is returned and
        /// `Expr` is never examined.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is SclExprLambdaBindings)
            {
                SclExprLambdaBindings compoundT = (SclExprLambdaBindings)compound;
                rslt = new MatchResult(true);
                var rslt2 = BindingsPropMatcher.MatchCompound(compoundT.Bindings);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
                // The newline sequence is matched starting at position 0, so the pattern is
                // applied to the list from its first element.
                rslt2 = NewLinesPropMatcher.Match(0, compoundT.NewLines);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
                rslt2 = ExprPropMatcher.MatchCompound(compoundT.Expr);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
            }
            else
                rslt = MatchResult.Fail;
            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult CurrBs = currBs;
            if (compound is SclExprLambdaBindings)
            {
                SclExprLambdaBindings compoundT = (SclExprLambdaBindings)compound;
                // Three nested loops form a cross product: each bindings alternative feeds the
                // newline matcher, and each newline alternative feeds the expression matcher.
                foreach (var NextBs1 in BindingsPropMatcher.MultiMatchCompound(compoundT.Bindings, CurrBs, ctxt))
                {
                    CurrBs = NextBs1;
                    // The sequence matcher may match the same list in more than one way, and each
                    // way continues separately into `Expr`.
                    foreach (var NextBs2 in NewLinesPropMatcher.MultiMatch(0, compoundT.NewLines, CurrBs, ctxt))
                    {
                        CurrBs = NextBs2;
                        foreach (var NextBs3 in ExprPropMatcher.MultiMatchCompound(compoundT.Expr, CurrBs, ctxt))
                        {
                            CurrBs = NextBs3;
                            yield return CurrBs;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes three `&amp;`-joined property terms, `Bindings`, `NewLines` and `Expr`, in the
        /// same order the matching methods check them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclExprLambdaBindings _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Bindings` :");
            BindingsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.NewLines` :");
            NewLinesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a lambda with a single identifier parameter, which may carry an implicit marker and
    /// a type annotation. There are five properties, and two of them are optional.
    /// </summary>
    public class SclExprLambdaIdMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// This option matcher records whether the pattern expects an implicit marker (`Specified`)
        /// and, if so, which matcher checks it.
        /// </summary>
        OptionMatcher ImplicitPropMatcher;
        IMatcher IdPropMatcher;
        OptionMatcher ColonTypePropMatcher;
        ISeqMatcher<SclPunctuator> NewLinesPropMatcher;
        IMatcher ExprPropMatcher;
        public SclExprLambdaIdMatcher(OptionMatcher ImplicitPropMatcher, IMatcher IdPropMatcher, OptionMatcher ColonTypePropMatcher, ISeqMatcher<SclPunctuator> NewLinesPropMatcher, IMatcher ExprPropMatcher) : base()
        {
            this.ImplicitPropMatcher = ImplicitPropMatcher;
            this.IdPropMatcher = IdPropMatcher;
            this.ColonTypePropMatcher = ColonTypePropMatcher;
            this.NewLinesPropMatcher = NewLinesPropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is SclExprLambdaId)
            {
                SclExprLambdaId compoundT = (SclExprLambdaId)compound;
                rslt = new MatchResult(true);
                IMatchResult rslt2;
                // Both sides must agree on presence. If both have a value, the inner matcher
                // checks it. If both lack one, the step succeeds without bindings. If only one
                // side has a value, the step fails. The marker is an atom, so `MatchAtom` is used.
                if (compoundT.Implicit.HasValue && ImplicitPropMatcher.Specified)
                    rslt2 = ImplicitPropMatcher.Matcher.MatchAtom(compoundT.Implicit.Value);
                else if (!compoundT.Implicit.HasValue && !ImplicitPropMatcher.Specified)
                    rslt2 = new MatchResult(true);
                else
                    rslt2 = MatchResult.Fail;
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
                // The identifier is required and is matched as an atom, not as a compound node.
                rslt2 = IdPropMatcher.MatchAtom(compoundT.Id);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
                // The type annotation follows the same presence rule as the implicit marker but is
                // a compound, so `MatchCompound` is used.
                if (compoundT.ColonType.HasValue && ColonTypePropMatcher.Specified)
                    rslt2 = ColonTypePropMatcher.Matcher.MatchCompound(compoundT.ColonType.Value);
                else if (!compoundT.ColonType.HasValue && !ColonTypePropMatcher.Specified)
                    rslt2 = new MatchResult(true);
                else
                    rslt2 = MatchResult.Fail;
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
                // Newlines come after the parameter part and before the body, and the sequence is
                // matched from position 0.
                rslt2 = NewLinesPropMatcher.Match(0, compoundT.NewLines);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
                rslt2 = ExprPropMatcher.MatchCompound(compoundT.Expr);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
            }
            else
                rslt = MatchResult.Fail;
            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult CurrBs = currBs;
            if (compound is SclExprLambdaId)
            {
                SclExprLambdaId compoundT = (SclExprLambdaId)compound;
                IEnumerable<IMatchResult> NextBs1;
                // When presence disagrees, the iterator yields nothing at all. When both are
                // absent, the incoming bindings pass through as a one-element sequence so that the
                // nesting below stays uniform.
                if (compoundT.Implicit.HasValue && ImplicitPropMatcher.Specified)
                    NextBs1 = ImplicitPropMatcher.Matcher.MultiMatchAtom(compoundT.Implicit.Value, CurrBs, ctxt);
                else if (!compoundT.Implicit.HasValue && !ImplicitPropMatcher.Specified)
                    NextBs1 = MatchResult.SingleElementSequence(CurrBs);
                else
                    yield break;
                foreach (var NextBs2 in NextBs1)
                {
                    CurrBs = NextBs2;
                    foreach (var NextBs3 in IdPropMatcher.MultiMatchAtom(compoundT.Id, CurrBs, ctxt))
                    {
                        CurrBs = NextBs3;
                        IEnumerable<IMatchResult> NextBs4;
                        // A type-annotation mismatch ends the iterator, including any identifier
                        // alternatives not yet tried. Presence does not depend on bindings, so
                        // those alternatives would fail the same way.
                        if (compoundT.ColonType.HasValue && ColonTypePropMatcher.Specified)
                            NextBs4 = ColonTypePropMatcher.Matcher.MultiMatchCompound(compoundT.ColonType.Value, CurrBs, ctxt);
                        else if (!compoundT.ColonType.HasValue && !ColonTypePropMatcher.Specified)
                            NextBs4 = MatchResult.SingleElementSequence(CurrBs);
                        else
                            yield break;
                        // Each surviving alternative continues through newlines and then the body.
                        // A result is yielded only after all five properties have matched.
                        foreach (var NextBs5 in NextBs4)
                        {
                            CurrBs = NextBs5;
                            foreach (var NextBs6 in NewLinesPropMatcher.MultiMatch(0, compoundT.NewLines, CurrBs, ctxt))
                            {
                                CurrBs = NextBs6;
                                foreach (var NextBs7 in ExprPropMatcher.MultiMatchCompound(compoundT.Expr, CurrBs, ctxt))
                                {
                                    CurrBs = NextBs7;
                                    yield return CurrBs;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes five `&amp;`-joined terms: `Implicit`, `Id`, `ColonType`, `NewLines`, `Expr`.
        /// Optional properties delegate to the option matcher's own pattern text.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclExprLambdaId _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Implicit` :");
            ImplicitPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Id` :");
            IdPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ColonType` :");
            ColonTypePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.NewLines` :");
            NewLinesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a lambda written with an underscore. Its only properties are the newline run and the
    /// body `Expr`, checked in that order.
    /// </summary>
    public class SclExprLambdaUnderscoreMatcher : BaseTypeMatcher
    {
        ISeqMatcher<SclPunctuator> NewLinesPropMatcher;
        IMatcher ExprPropMatcher;
        public SclExprLambdaUnderscoreMatcher(ISeqMatcher<SclPunctuator> NewLinesPropMatcher, IMatcher ExprPropMatcher) : base()
        {
            this.NewLinesPropMatcher = NewLinesPropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is SclExprLambdaUnderscore)
            {
                SclExprLambdaUnderscore compoundT = (SclExprLambdaUnderscore)compound;
                rslt = new MatchResult(true);
                // Newlines are matched first, from position 0. If they fail, that result is
                // returned and the body is not examined.
                var rslt2 = NewLinesPropMatcher.Match(0, compoundT.NewLines);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
                rslt2 = ExprPropMatcher.MatchCompound(compoundT.Expr);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
            }
            else
                rslt = MatchResult.Fail;
            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult CurrBs = currBs;
            if (compound is SclExprLambdaUnderscore)
            {
                SclExprLambdaUnderscore compoundT = (SclExprLambdaUnderscore)compound;
                // Each newline alternative is extended by every body alternative, and the results
                // are yielded as they are found.
                foreach (var NextBs1 in NewLinesPropMatcher.MultiMatch(0, compoundT.NewLines, CurrBs, ctxt))
                {
                    CurrBs = NextBs1;
                    foreach (var NextBs2 in ExprPropMatcher.MultiMatchCompound(compoundT.Expr, CurrBs, ctxt))
                    {
                        CurrBs = NextBs2;
                        yield return CurrBs;
                    }
                }
            }
        }

        /// <summary>
        /// With sub-patterns N and E, the text is "(SclExprLambdaUnderscore _: ((@`_.NewLines`
        /// :N)&amp;(@`_.Expr` :E)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclExprLambdaUnderscore _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.NewLines` :");
            NewLinesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches an expression node that wraps an inner expression. It has the same two properties,
    /// handled the same way, as the underscore lambda matcher.
    /// </summary>
    public class SclExprExpr1Matcher : BaseTypeMatcher
    {
        ISeqMatcher<SclPunctuator> NewLinesPropMatcher;
        IMatcher ExprPropMatcher;
        public SclExprExpr1Matcher(ISeqMatcher<SclPunctuator> NewLinesPropMatcher, IMatcher ExprPropMatcher) : base()
        {
            this.NewLinesPropMatcher = NewLinesPropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is SclExprExpr1)
            {
                SclExprExpr1 compoundT = (SclExprExpr1)compound;
                rslt = new MatchResult(true);
                // The newline run is checked before the wrapped expression; the first failure is
                // returned unchanged.
                var rslt2 = NewLinesPropMatcher.Match(0, compoundT.NewLines);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
                rslt2 = ExprPropMatcher.MatchCompound(compoundT.Expr);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
            }
            else
                rslt = MatchResult.Fail;
            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult CurrBs = currBs;
            if (compound is SclExprExpr1)
            {
                SclExprExpr1 compoundT = (SclExprExpr1)compound;
                // This is a nested cross product of newline alternatives and expression
                // alternatives, threaded through the current bindings.
                foreach (var NextBs1 in NewLinesPropMatcher.MultiMatch(0, compoundT.NewLines, CurrBs, ctxt))
                {
                    CurrBs = NextBs1;
                    foreach (var NextBs2 in ExprPropMatcher.MultiMatchCompound(compoundT.Expr, CurrBs, ctxt))
                    {
                        CurrBs = NextBs2;
                        yield return CurrBs;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the node type with the `NewLines` and `Expr` terms joined by `&amp;`.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclExprExpr1 _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.NewLines` :");
            NewLinesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches a generator guard: an optional semicolon atom followed by the required guard
    /// compound.
    /// </summary>
    public class SclGeneratorGuardMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Option matcher for the semicolon. Its `Specified` flag must agree with whether the node
        /// has a semicolon.
        /// </summary>
        OptionMatcher SemiPropMatcher;
        IMatcher GuardPropMatcher;
        public SclGeneratorGuardMatcher(OptionMatcher SemiPropMatcher, IMatcher GuardPropMatcher) : base()
        {
            this.SemiPropMatcher = SemiPropMatcher;
            this.GuardPropMatcher = GuardPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult rslt;
            if (compound is SclGeneratorGuard)
            {
                SclGeneratorGuard compoundT = (SclGeneratorGuard)compound;
                rslt = new MatchResult(true);
                IMatchResult rslt2;
                // If both the node and the pattern have a semicolon, the atom is checked. If
                // neither has one, the step succeeds. Otherwise the result is a failure that is
                // returned before the guard is examined.
                if (compoundT.Semi.HasValue && SemiPropMatcher.Specified)
                    rslt2 = SemiPropMatcher.Matcher.MatchAtom(compoundT.Semi.Value);
                else if (!compoundT.Semi.HasValue && !SemiPropMatcher.Specified)
                    rslt2 = new MatchResult(true);
                else
                    rslt2 = MatchResult.Fail;
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
                rslt2 = GuardPropMatcher.MatchCompound(compoundT.Guard);
                if (!rslt2.Success)
                    return rslt2;
                rslt = rslt.Combine(rslt2);
            }
            else
                rslt = MatchResult.Fail;
            return rslt;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult CurrBs = currBs;
            if (compound is SclGeneratorGuard)
            {
                SclGeneratorGuard compoundT = (SclGeneratorGuard)compound;
                IEnumerable<IMatchResult> NextBs1;
                // A presence mismatch yields an empty sequence. When both are absent, the incoming
                // bindings pass through as a single element to the guard loop.
                if (compoundT.Semi.HasValue && SemiPropMatcher.Specified)
                    NextBs1 = SemiPropMatcher.Matcher.MultiMatchAtom(compoundT.Semi.Value, CurrBs, ctxt);
                else if (!compoundT.Semi.HasValue && !SemiPropMatcher.Specified)
                    NextBs1 = MatchResult.SingleElementSequence(CurrBs);
                else
                    yield break;
                foreach (var NextBs2 in NextBs1)
                {
                    CurrBs = NextBs2;
                    // The guard is matched from the bindings left by the semicolon step, and each
                    // of its alternatives is yielded.
                    foreach (var NextBs3 in GuardPropMatcher.MultiMatchCompound(compoundT.Guard, CurrBs, ctxt))
                    {
                        CurrBs = NextBs3;
                        yield return CurrBs;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the `Semi` and `Guard` terms joined by `&amp;` inside the `SclGeneratorGuard`
        /// header.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclGeneratorGuard _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Semi` :");
            SemiPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Guard` :");
            GuardPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class SclGeneratorPattern1Matcher : BaseTypeMatcher
    {
        /// <summary>
        /// Unlike the guard matcher, the semicolon is held here as a plain matcher rather than an
        /// option matcher, so no presence check is tied to this field.
        /// </summary>
        IMatcher SemiPropMatcher;
        IMatcher Pattern1PropMatcher;
        IMatcher ExprPropMatcher;
        /// <summary>
        /// Stores the three property matchers in the order `Semi`, `Pattern1`, `Expr`. The
        /// constructor does no validation, so null arguments are kept as given.
        /// </summary>
        public SclGeneratorPattern1Matcher(IMatcher SemiPropMatcher, IMatcher Pattern1PropMatcher, IMatcher ExprPropMatcher) : base()
        {
            this.SemiPropMatcher = SemiPropMatcher;
            this.Pattern1PropMatcher = Pattern1PropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
        }
    }
}
