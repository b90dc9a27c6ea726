/*
 * Matches syntax-tree compounds for keyword arguments, starred expressions and del targets against
 * sub-patterns, with one nested matcher class per node type. Each class holds matchers for one or
 * two node properties, supplied through its constructor. Match type-tests a compound and builds a
 * single result from its property matchers. MultiMatchCompound lazily enumerates every way those
 * property matchers can succeed, threading a running result and a context through them in property
 * order. GenerateMatchinePattern writes the same structure into a StringBuilder as pattern text,
 * and the last class here shows only Match.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
public partial class PyKwargOrDoubleStarKwargMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Stores the matcher applied to the node's Kwarg property. Match, MultiMatchCompound and
        /// GenerateMatchinePattern all call it without a null check, so it has to be a real matcher
        /// before any of them runs.
        /// </summary>
        public PyKwargOrDoubleStarKwargMatcher(IMatcher KwargPropMatcher)
        {
            this.KwargPropMatcher = KwargPropMatcher;
        }
        /// <summary>
        /// Single-shot match that succeeds only when the compound is a PyKwargOrDoubleStarKwarg and
        /// its Kwarg property matches. Unlike MultiMatchCompound it takes no starting result and no
        /// context, so whatever it returns is built only from the Kwarg matcher's own result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            // The is test is false for null as well as for any other node type, so both cases fall
            // through to MatchResult.Fail at the end.
            if (compound is PyKwargOrDoubleStarKwarg)
            {
                        PyKwargOrDoubleStarKwarg casted = (PyKwargOrDoubleStarKwarg)compound;
                // Seeds the result with a success, so a node whose property checks all pass
                // reports a match; each property's result is then folded into this seed with
                // Combine.
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                partialResult = this.KwargPropMatcher.MatchCompound(casted.Kwarg);
                // A failing child result is returned as it stands rather than swapped for
                // MatchResult.Fail, so the caller sees exactly what the Kwarg matcher produced.
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Lazy enumeration of every way this node can match. currBs is the result accumulated so
        /// far; it is passed to the child matcher together with ctxt, and each result the child
        /// yields is yielded here unchanged. Nothing runs until the caller starts iterating.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            // A wrong-typed or null compound ends the iterator without yielding anything, which
            // callers see as zero alternatives rather than as a failure result.
            if (compound is PyKwargOrDoubleStarKwarg)
            {
                        PyKwargOrDoubleStarKwarg casted = (PyKwargOrDoubleStarKwarg)compound;
                    // Yields exactly what the Kwarg matcher yields, in the same order: if it
                    // offers three alternatives, this method offers the same three.
                    foreach (IMatchResult KwargMatchResult in this.KwargPropMatcher.MultiMatchCompound(casted.Kwarg, currentResult, ctxt))
        {
                currentResult = KwargMatchResult;
                            yield return currentResult;
                        }
                
            }
        }

        /// <summary>
        /// Writes this matcher as pattern text: the node type bound to _, then the property path
        /// and the child's own pattern. If the child writes X, the output is
        /// (PyKwargOrDoubleStarKwarg _: ((@`_.Kwarg` :X))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyKwargOrDoubleStarKwarg _");
                        builder.Append(": (");
            builder.Append("(");
                    builder.Append("@`_.Kwarg` :");
                    this.KwargPropMatcher.GenerateMatchinePattern(builder);
                    // The three closing parentheses balance, in order, the one around the property
                    // clause, the one after the colon and the opening one; changing one side
                    // without the other leaves the pattern text unbalanced.
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

/// <summary>
/// Same structure as the previous matcher, but it accepts only PyKwargOrStarKwarg compounds and
/// delegates their Kwarg property to the matcher given in the constructor.
/// </summary>
public class PyKwargOrStarKwargMatcher : BaseTypeMatcher
    {
        private IMatcher KwargPropMatcher;
        public PyKwargOrStarKwargMatcher(IMatcher KwargPropMatcher)
        {
            this.KwargPropMatcher = KwargPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            // A PyKwargOrDoubleStarKwarg node does not pass this test, because each matcher checks
            // for its own node type.
            if (compound is PyKwargOrStarKwarg)
            {
                        PyKwargOrStarKwarg casted = (PyKwargOrStarKwarg)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                partialResult = this.KwargPropMatcher.MatchCompound(casted.Kwarg);
                // The first failing property ends the match at once, and its result is passed back
                // to the caller unchanged.
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if (compound is PyKwargOrStarKwarg)
            {
                        PyKwargOrStarKwarg casted = (PyKwargOrStarKwarg)compound;
                    // Each alternative produced for Kwarg is both stored as the current result and
                    // yielded, so the caller can stop after any one of them.
                    foreach (IMatchResult KwargMatchResult in this.KwargPropMatcher.MultiMatchCompound(casted.Kwarg, currentResult, ctxt))
        {
                currentResult = KwargMatchResult;
                            yield return currentResult;
                        }
                
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            // The type name written here has to agree with the type tested in Match and
            // MultiMatchCompound, or the pattern text would describe a different node from the one
            // this matcher accepts.
            builder.Append("PyKwargOrStarKwarg _");
                        builder.Append(": (");
            builder.Append("(");
                    builder.Append("@`_.Kwarg` :");
                    this.KwargPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

/// <summary>
/// Matches PyKwargOrStarStar compounds by their StarredExpr property alone. The node carries no
/// other property that this class checks.
/// </summary>
public class PyKwargOrStarStarMatcher : BaseTypeMatcher
    {
        private IMatcher StarredExprPropMatcher;
        public PyKwargOrStarStarMatcher(IMatcher StarredExprPropMatcher)
        {
            this.StarredExprPropMatcher = StarredExprPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyKwargOrStarStar)
            {
                        PyKwargOrStarStar casted = (PyKwargOrStarStar)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                // The StarredExpr property is handed to the child as a compound; what counts as a
                // match for it is decided entirely by that child, which may itself be a
                // PyStarredExprMatcher or any other matcher.
                partialResult = this.StarredExprPropMatcher.MatchCompound(casted.StarredExpr);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if (compound is PyKwargOrStarStar)
            {
                        PyKwargOrStarStar casted = (PyKwargOrStarStar)compound;
                    // The starting result and the context pass straight through to the StarredExpr
                    // matcher; this method adds nothing of its own to either.
                    foreach (IMatchResult StarredExprMatchResult in this.StarredExprPropMatcher.MultiMatchCompound(casted.StarredExpr, currentResult, ctxt))
        {
                currentResult = StarredExprMatchResult;
                            yield return currentResult;
                        }
                
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyKwargOrStarStar _");
                        builder.Append(": (");
            builder.Append("(");
                    builder.Append("@`_.StarredExpr` :");
                    this.StarredExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

/// <summary>
/// Matches PyKwargsDoubleStar compounds through their KwargsDoubleStarSeq property. That property
/// is matched as a single compound, while PyKwargsDoubleStarSeqMatcher below works on the list
/// inside it.
/// </summary>
public class PyKwargsDoubleStarMatcher : BaseTypeMatcher
    {
        private IMatcher KwargsDoubleStarSeqPropMatcher;
        public PyKwargsDoubleStarMatcher(IMatcher KwargsDoubleStarSeqPropMatcher)
        {
            this.KwargsDoubleStarSeqPropMatcher = KwargsDoubleStarSeqPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyKwargsDoubleStar)
            {
                        PyKwargsDoubleStar casted = (PyKwargsDoubleStar)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                // A failure here means the whole node fails; there is no second property to try.
                partialResult = this.KwargsDoubleStarSeqPropMatcher.MatchCompound(casted.KwargsDoubleStarSeq);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if (compound is PyKwargsDoubleStar)
            {
                        PyKwargsDoubleStar casted = (PyKwargsDoubleStar)compound;
                    // Alternatives found for KwargsDoubleStarSeq become this node's alternatives
                    // one for one.
                    foreach (IMatchResult KwargsDoubleStarSeqMatchResult in this.KwargsDoubleStarSeqPropMatcher.MultiMatchCompound(casted.KwargsDoubleStarSeq, currentResult, ctxt))
        {
                currentResult = KwargsDoubleStarSeqMatchResult;
                            yield return currentResult;
                        }
                
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyKwargsDoubleStar _");
                        builder.Append(": (");
            builder.Append("(");
                    builder.Append("@`_.KwargsDoubleStarSeq` :");
                    this.KwargsDoubleStarSeqPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

/// <summary>
/// Matches PyKwargsDoubleStarSeq compounds by running a sequence matcher over their
/// KwargOrDoubleStars list. It does not use a single-compound matcher.
/// </summary>
public class PyKwargsDoubleStarSeqMatcher : BaseTypeMatcher
    {
        private ISeqMatcher<PyKwargOrDoubleStar> KwargOrDoubleStarsPropMatcher;
        public PyKwargsDoubleStarSeqMatcher(ISeqMatcher<PyKwargOrDoubleStar> KwargOrDoubleStarsPropMatcher)
        {
            this.KwargOrDoubleStarsPropMatcher = KwargOrDoubleStarsPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyKwargsDoubleStarSeq)
            {
                        PyKwargsDoubleStarSeq casted = (PyKwargsDoubleStarSeq)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                // The sequence matcher starts at index 0, so the list is considered from its first
                // element. The code shown does not look at the list length, so an empty list is
                // handled however the sequence matcher handles it.
                partialResult = this.KwargOrDoubleStarsPropMatcher.Match(0, casted.KwargOrDoubleStars);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if (compound is PyKwargsDoubleStarSeq)
            {
                        PyKwargsDoubleStarSeq casted = (PyKwargsDoubleStarSeq)compound;
                    // MultiMatch also starts at index 0. One list can satisfy a sequence pattern
                    // in several ways, and each way appears here as a separate yielded result
                    // built on currentResult.
                    foreach (IMatchResult KwargOrDoubleStarsMatchResult in this.KwargOrDoubleStarsPropMatcher.MultiMatch(0, casted.KwargOrDoubleStars, currentResult, ctxt))
        {
                currentResult = KwargOrDoubleStarsMatchResult;
                            yield return currentResult;
                        }
                
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyKwargsDoubleStarSeq _");
                        builder.Append(": (");
            builder.Append("(");
                    builder.Append("@`_.KwargOrDoubleStars` :");
                    // The sequence matcher writes its own pattern text for the list, so this
                    // method only wraps it in the node clause and the property clause.
                    this.KwargOrDoubleStarsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

/// <summary>
/// Matches PyKwargsStar compounds through their KwargsStarSeq property. It is the star-only form of
/// PyKwargsStarDoubleStarMatcher below, which checks one more property.
/// </summary>
public class PyKwargsStarMatcher : BaseTypeMatcher
    {
        private IMatcher KwargsStarSeqPropMatcher;
        public PyKwargsStarMatcher(IMatcher KwargsStarSeqPropMatcher)
        {
            this.KwargsStarSeqPropMatcher = KwargsStarSeqPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyKwargsStar)
            {
                        PyKwargsStar casted = (PyKwargsStar)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                // Only the KwargsStarSeq property is checked. A successful result therefore holds
                // just that property's contribution on top of the success seed.
                partialResult = this.KwargsStarSeqPropMatcher.MatchCompound(casted.KwargsStarSeq);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if (compound is PyKwargsStar)
            {
                        PyKwargsStar casted = (PyKwargsStar)compound;
                    // The outcome depends only on the KwargsStarSeq matcher: if it yields no
                    // alternatives, this method yields none either.
                    foreach (IMatchResult KwargsStarSeqMatchResult in this.KwargsStarSeqPropMatcher.MultiMatchCompound(casted.KwargsStarSeq, currentResult, ctxt))
        {
                currentResult = KwargsStarSeqMatchResult;
                            yield return currentResult;
                        }
                
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyKwargsStar _");
                        builder.Append(": (");
            builder.Append("(");
                    builder.Append("@`_.KwargsStarSeq` :");
                    this.KwargsStarSeqPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

/// <summary>
/// Matches PyKwargsStarDoubleStar compounds, which have two properties. Both must match, and they
/// are always tried in the order KwargsStarSeq, then KwargsDoubleStarSeq.
/// </summary>
public class PyKwargsStarDoubleStarMatcher : BaseTypeMatcher
    {
        private IMatcher KwargsStarSeqPropMatcher;
        private IMatcher KwargsDoubleStarSeqPropMatcher;
        public PyKwargsStarDoubleStarMatcher(IMatcher KwargsStarSeqPropMatcher, IMatcher KwargsDoubleStarSeqPropMatcher)
        {
            this.KwargsStarSeqPropMatcher = KwargsStarSeqPropMatcher;
            this.KwargsDoubleStarSeqPropMatcher = KwargsDoubleStarSeqPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyKwargsStarDoubleStar)
            {
                        PyKwargsStarDoubleStar casted = (PyKwargsStarDoubleStar)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                // KwargsStarSeq is checked first. If it fails, KwargsDoubleStarSeq is never
                // evaluated and the first failing result is returned.
                partialResult = this.KwargsStarSeqPropMatcher.MatchCompound(casted.KwargsStarSeq);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                // partialResult is reused for the second property. result already holds the first
                // property's contribution, so after the next Combine it carries both.
                partialResult = this.KwargsDoubleStarSeqPropMatcher.MatchCompound(casted.KwargsDoubleStarSeq);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if (compound is PyKwargsStarDoubleStar)
            {
                        PyKwargsStarDoubleStar casted = (PyKwargsStarDoubleStar)compound;
                    // Each alternative from the first property becomes the starting result for a
                    // full enumeration of the second, so the output is their product. Two
                    // KwargsStarSeq alternatives, each allowing three KwargsDoubleStarSeq
                    // alternatives, give six yielded results.
                    foreach (IMatchResult KwargsStarSeqMatchResult in this.KwargsStarSeqPropMatcher.MultiMatchCompound(casted.KwargsStarSeq, currentResult, ctxt))
        {
                // Reset at the top of every outer iteration, which discards the value the inner
                // loop left behind. Without it, the next inner enumeration would start from the
                // last inner result instead of the current outer one.
                currentResult = KwargsStarSeqMatchResult;
                        foreach (IMatchResult KwargsDoubleStarSeqMatchResult in this.KwargsDoubleStarSeqPropMatcher.MultiMatchCompound(casted.KwargsDoubleStarSeq, currentResult, ctxt))
        {
                currentResult = KwargsDoubleStarSeqMatchResult;
                            yield return currentResult;
                        }
                }
                
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyKwargsStarDoubleStar _");
                        builder.Append(": (");
            builder.Append("(");
                    builder.Append("@`_.KwargsStarSeq` :");
                    this.KwargsStarSeqPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // The & joins the two property clauses, so both must hold. With children that
                    // write A and B, the output is (PyKwargsStarDoubleStar _: ((@`_.KwargsStarSeq`
                    // :A)&(@`_.KwargsDoubleStarSeq` :B))).
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.KwargsDoubleStarSeq` :");
                    this.KwargsDoubleStarSeqPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

/// <summary>
/// Matches PyKwargsStarSeq compounds by running a sequence matcher over their KwargOrStars list. It
/// mirrors PyKwargsDoubleStarSeqMatcher but uses elements of type PyKwargOrStar.
/// </summary>
public class PyKwargsStarSeqMatcher : BaseTypeMatcher
    {
        private ISeqMatcher<PyKwargOrStar> KwargOrStarsPropMatcher;
        public PyKwargsStarSeqMatcher(ISeqMatcher<PyKwargOrStar> KwargOrStarsPropMatcher)
        {
            this.KwargOrStarsPropMatcher = KwargOrStarsPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyKwargsStarSeq)
            {
                        PyKwargsStarSeq casted = (PyKwargsStarSeq)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                // Starting at index 0 means the sequence matcher decides how much of the list,
                // from its first element on, its pattern must cover.
                partialResult = this.KwargOrStarsPropMatcher.Match(0, casted.KwargOrStars);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if (compound is PyKwargsStarSeq)
            {
                        PyKwargsStarSeq casted = (PyKwargsStarSeq)compound;
                    // Every way the sequence pattern can match KwargOrStars is passed on in turn,
                    // each extending the result that was handed in.
                    foreach (IMatchResult KwargOrStarsMatchResult in this.KwargOrStarsPropMatcher.MultiMatch(0, casted.KwargOrStars, currentResult, ctxt))
        {
                currentResult = KwargOrStarsMatchResult;
                            yield return currentResult;
                        }
                
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyKwargsStarSeq _");
                        builder.Append(": (");
            builder.Append("(");
                    builder.Append("@`_.KwargOrStars` :");
                    this.KwargOrStarsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

/// <summary>
/// Matches PyStarredExpr compounds by their Expr property. It is the node that
/// PyKwargOrStarStarMatcher's StarredExpr child may be asked to match.
/// </summary>
public class PyStarredExprMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;
        public PyStarredExprMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyStarredExpr)
            {
                        PyStarredExpr casted = (PyStarredExpr)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                // The Expr property goes to a general matcher. It may be another type matcher, so
                // matching can descend any number of levels into the tree.
                partialResult = this.ExprPropMatcher.MatchCompound(casted.Expr);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if (compound is PyStarredExpr)
            {
                        PyStarredExpr casted = (PyStarredExpr)compound;
                    // Whatever nested matching the Expr matcher performs, its alternatives come
                    // back here one by one and are yielded without change.
                    foreach (IMatchResult ExprMatchResult in this.ExprPropMatcher.MultiMatchCompound(casted.Expr, currentResult, ctxt))
        {
                currentResult = ExprMatchResult;
                            yield return currentResult;
                        }
                
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyStarredExpr _");
                        builder.Append(": (");
            builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    this.ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

/// <summary>
/// Matches PyDelTPrimaryBracedSlices compounds through their TPrimaryBSlices property, using the
/// same single-property structure as the classes above.
/// </summary>
public class PyDelTPrimaryBracedSlicesMatcher : BaseTypeMatcher
    {
        private IMatcher TPrimaryBSlicesPropMatcher;
        public PyDelTPrimaryBracedSlicesMatcher(IMatcher TPrimaryBSlicesPropMatcher)
        {
            this.TPrimaryBSlicesPropMatcher = TPrimaryBSlicesPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyDelTPrimaryBracedSlices)
            {
                        PyDelTPrimaryBracedSlices casted = (PyDelTPrimaryBracedSlices)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                // A success seed followed by one Combine means a successful result carries exactly
                // what the TPrimaryBSlices matcher reported.
                partialResult = this.TPrimaryBSlicesPropMatcher.MatchCompound(casted.TPrimaryBSlices);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if (compound is PyDelTPrimaryBracedSlices)
            {
                        PyDelTPrimaryBracedSlices casted = (PyDelTPrimaryBracedSlices)compound;
                    // If the TPrimaryBSlices matcher yields nothing, the caller's foreach over
                    // this method does not run at all.
                    foreach (IMatchResult TPrimaryBSlicesMatchResult in this.TPrimaryBSlicesPropMatcher.MultiMatchCompound(casted.TPrimaryBSlices, currentResult, ctxt))
        {
                currentResult = TPrimaryBSlicesMatchResult;
                            yield return currentResult;
                        }
                
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyDelTPrimaryBracedSlices _");
                        builder.Append(": (");
            builder.Append("(");
                    // The property path is written as it appears on the node, inside backquotes
                    // after @`_., just like the paths in every other pattern this file writes.
                    builder.Append("@`_.TPrimaryBSlices` :");
                    this.TPrimaryBSlicesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

/// <summary>
/// Matches PyDelTPrimaryDotName compounds through their TPrimaryDotName property, with the same
/// structure as the braced-slices matcher just above.
/// </summary>
public class PyDelTPrimaryDotNameMatcher : BaseTypeMatcher
    {
        private IMatcher TPrimaryDotNamePropMatcher;
        public PyDelTPrimaryDotNameMatcher(IMatcher TPrimaryDotNamePropMatcher)
        {
            this.TPrimaryDotNamePropMatcher = TPrimaryDotNamePropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyDelTPrimaryDotName)
            {
                        PyDelTPrimaryDotName casted = (PyDelTPrimaryDotName)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                // The property is read only after the cast, which the preceding type test ensures
                // cannot throw.
                partialResult = this.TPrimaryDotNamePropMatcher.MatchCompound(casted.TPrimaryDotName);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if (compound is PyDelTPrimaryDotName)
            {
                        PyDelTPrimaryDotName casted = (PyDelTPrimaryDotName)compound;
                    // The starting result and the context are passed unchanged to the
                    // TPrimaryDotName matcher for each enumeration.
                    foreach (IMatchResult TPrimaryDotNameMatchResult in this.TPrimaryDotNamePropMatcher.MultiMatchCompound(casted.TPrimaryDotName, currentResult, ctxt))
        {
                currentResult = TPrimaryDotNameMatchResult;
                            yield return currentResult;
                        }
                
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyDelTPrimaryDotName _");
                        builder.Append(": (");
            builder.Append("(");
                    // With a child that writes X, this gives (PyDelTPrimaryDotName _:
                    // ((@`_.TPrimaryDotName` :X))).
                    builder.Append("@`_.TPrimaryDotName` :");
                    this.TPrimaryDotNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
            builder.Append(")");
        }
    }

public partial class PyDelTAtomTargetMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Matcher for the node's Target property. It is set once in the constructor and read by
        /// Match.
        /// </summary>
        private IMatcher TargetPropMatcher;
        public PyDelTAtomTargetMatcher(IMatcher TargetPropMatcher)
        {
            this.TargetPropMatcher = TargetPropMatcher;
        }
        /// <summary>
        /// Succeeds when the compound is a PyDelTAtomTarget and its Target property matches. It
        /// uses the same seed-and-combine steps as the other Match methods.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyDelTAtomTarget)
            {
                        PyDelTAtomTarget casted = (PyDelTAtomTarget)compound;
                IMatchResult result = new MatchResult(true);
                IMatchResult partialResult = null;
                // Target is the only property checked, so its matcher alone decides the outcome
                // for a correctly typed node.
                partialResult = this.TargetPropMatcher.MatchCompound(casted.Target);
                if (!partialResult.Success)
                {
                    return partialResult;
                }
                result = result.Combine(partialResult);
                
                return result;
            }
            // Reached for null or for any compound that is not a PyDelTAtomTarget; the Target
            // matcher is never called in that case.
            return MatchResult.Fail;
        }
    }
    }
}
