/*
 * Matches Python syntax-tree nodes against structural patterns and writes those patterns out as
 * text, with one matcher class per node kind. Each matcher first checks the node's runtime type,
 * then tests the node's properties in a fixed order with the sub-matchers it holds. It folds each
 * success into one accumulated result and stops at the first failure. MultiMatchCompound threads
 * an incoming result through the same properties as nested lazy loops, yielding every combination
 * the sub-matchers allow. Optional properties pass only when the node value and the pattern's
 * Specified flag agree.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Text;

namespace Snowflake.SnowConvert.Python.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class PyUnaryExprMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Tests the node in four steps, each of which can stop the match: BackSlash1, Operator,
        /// BackSlash2, then Expr. It returns the first failing sub-result unchanged, or the
        /// combination of all four.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyUnaryExpr casted)
            {
                // A successful empty result serves as the seed that each passing property is
                // combined into.
                IMatchResult result = new MatchResult(true);
                IMatchResult currBs;

                // Optional properties use three cases. A value on the node and a specified pattern
                // are matched. Both absent counts as success. Any mismatch, such as a backslash on
                // the node while the pattern leaves it unspecified, fails.
                if (casted.BackSlash1.HasValue && BackSlash1PropMatcher.Specified)
                {
                    currBs = BackSlash1PropMatcher.Matcher.MatchAtom(casted.BackSlash1.Value);
                }
                else if (!casted.BackSlash1.HasValue && !BackSlash1PropMatcher.Specified)
                {
                    currBs = new MatchResult(true);
                }
                else
                {
                    // Covers both mismatches: the node has the optional value but the pattern does
                    // not ask for it, or the pattern asks for it but the node lacks it.
                    currBs = MatchResult.Fail;
                }

                // The failing result itself is returned rather than MatchResult.Fail, so the
                // caller sees whatever the sub-matcher reported.
                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                // Operator is not optional, so it is always matched, as an atom rather than a
                // compound.
                currBs = OperatorPropMatcher.MatchAtom(casted.Operator);

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                if (casted.BackSlash2.HasValue && BackSlash2PropMatcher.Specified)
                {
                    currBs = BackSlash2PropMatcher.Matcher.MatchAtom(casted.BackSlash2.Value);
                }
                else if (!casted.BackSlash2.HasValue && !BackSlash2PropMatcher.Specified)
                {
                    currBs = new MatchResult(true);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                // Expr is matched as a whole sub-tree, which recurses into whichever matcher
                // ExprPropMatcher holds.
                currBs = ExprPropMatcher.MatchCompound(casted.Expr);

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                return result;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Lazy counterpart of Match that keeps every alternative. Each property matcher receives
        /// the result built so far and yields extended results, so the output is every path through
        /// all four properties. A node of any other type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is PyUnaryExpr casted)
            {
                var result = currBs;
                IEnumerable<IMatchResult> currResults;

                if (casted.BackSlash1.HasValue && BackSlash1PropMatcher.Specified)
                {
                    currResults = BackSlash1PropMatcher.Matcher.MultiMatchAtom(casted.BackSlash1.Value, result, ctxt);
                }
                else if (!casted.BackSlash1.HasValue && !BackSlash1PropMatcher.Specified)
                {
                    // An absent-and-unspecified property adds nothing and passes the incoming
                    // result through as a one-item sequence, so the loops below still run exactly
                    // once.
                    currResults = MatchResult.SingleElementSequence(result);
                }
                else
                {
                    // An optional-property mismatch ends the enumeration before anything is
                    // yielded, which is the lazy form of Match returning Fail.
                    yield break;
                }

                foreach (var item in currResults)
                {
                    // The assignment must come first in the loop body: the inner loops overwrite
                    // result, so without it the next outer item would start from a stale inner
                    // value.
                    result = item;

                    foreach (var operatorResult in OperatorPropMatcher.MultiMatchAtom(casted.Operator, result, ctxt))
                    {
                        result = operatorResult;

                        if (casted.BackSlash2.HasValue && BackSlash2PropMatcher.Specified)
                        {
                            // Reusing currResults here does not disturb the outer loop at
                            // BackSlash1, because that foreach already holds its own enumerator.
                            currResults = BackSlash2PropMatcher.Matcher.MultiMatchAtom(casted.BackSlash2.Value, result, ctxt);
                        }
                        else if (!casted.BackSlash2.HasValue && !BackSlash2PropMatcher.Specified)
                        {
                            currResults = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // This check depends only on the node and the pattern, so any mismatch
                            // already happens on the first pass. The yield break then ends the
                            // whole enumeration, not just this branch.
                            yield break;
                        }

                        foreach (var backslash2Result in currResults)
                        {
                            result = backslash2Result;

                            // The number of yielded results is the product of each stage's count.
                            // For example, one BackSlash1 result, one Operator result, one
                            // BackSlash2 result and two Expr results give 1×1×1×2 = 2 results.
                            foreach (var exprResult in ExprPropMatcher.MultiMatchCompound(casted.Expr, result, ctxt))
                            {
                                result = exprResult;

                                yield return result;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each property as a labelled group joined by "&amp;". With sub-patterns B1, O, B2
        /// and E the output is "(PyUnaryExpr _: ((@`_.BackSlash1` :B1)&amp;(@`_.Operator`
        /// :O)&amp;(@`_.BackSlash2` :B2)&amp;(@`_.Expr` :E)))". The sub-matchers append their own
        /// text in place.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyUnaryExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.BackSlash1` :");
            BackSlash1PropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Operator` :");
            OperatorPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.BackSlash2` :");
            BackSlash2PropMatcher.GenerateMatchinePattern(builder);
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
    /// Matches on node type alone: the class holds no property matchers, and its constructor stores
    /// nothing.
    /// </summary>
    public class PyUnsupportedExprMatcher : BaseTypeMatcher
    {
        public PyUnsupportedExprMatcher()
        {
        }

        /// <summary>
        /// Any PyUnsupportedExpr succeeds with a fresh successful result, and every other node
        /// fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyUnsupportedExpr casted)
            {
                var result = new MatchResult(true);

                return result;
            }

            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // Yields the incoming result unchanged exactly once for a matching node, and nothing
            // otherwise.
            if (compound is PyUnsupportedExpr casted)
            {
                var result = currBs;

                yield return result;
            }
        }

        /// <summary>
        /// Writes only the type name with no property section, giving "(PyUnsupportedExpr _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyUnsupportedExpr _");
            builder.Append(")");
        }

    }

    /// <summary>
    /// Matches a node whose single required property, Expr, is checked by the matcher passed to the
    /// constructor.
    /// </summary>
    public class PyStarExprExprMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;

        public PyStarExprExprMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }

        /// <summary>
        /// With only one property, the result is either the Expr sub-matcher's failure or the seed
        /// combined with its success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyStarExprExpr casted)
            {
                IMatchResult result = new MatchResult(true);
                var currBs = ExprPropMatcher.MatchCompound(casted.Expr);

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                return result;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields one result for each result the Expr sub-matcher produces from the incoming one.
        /// Zero Expr results therefore means zero results here.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is PyStarExprExpr casted)
            {
                var result = currBs;

                foreach (var exprResult in ExprPropMatcher.MultiMatchCompound(casted.Expr, result, ctxt))
                {
                    result = exprResult;

                    yield return result;
                }
            }
        }

        /// <summary>
        /// For an Expr sub-pattern E this writes "(PyStarExprExpr _: ((@`_.Expr` :E)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyStarExprExpr _");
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
    /// Same shape as the Expr variant, except that the single required property is StarBitwiseOr.
    /// </summary>
    public class PyStarExprStarMatcher : BaseTypeMatcher
    {
        private IMatcher StarBitwiseOrPropMatcher;

        public PyStarExprStarMatcher(IMatcher StarBitwiseOrPropMatcher)
        {
            this.StarBitwiseOrPropMatcher = StarBitwiseOrPropMatcher;
        }

        /// <summary>
        /// Returns the StarBitwiseOr sub-matcher's failure as is, or the seed combined with its
        /// success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyStarExprStar casted)
            {
                IMatchResult result = new MatchResult(true);
                var currBs = StarBitwiseOrPropMatcher.MatchCompound(casted.StarBitwiseOr);

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                return result;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Passes each result from the StarBitwiseOr sub-matcher straight through, so this yields
        /// exactly as many results as that sub-matcher does.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is PyStarExprStar casted)
            {
                var result = currBs;

                foreach (var starBitwiseOrResult in StarBitwiseOrPropMatcher.MultiMatchCompound(casted.StarBitwiseOr, result, ctxt))
                {
                    result = starBitwiseOrResult;

                    yield return result;
                }
            }
        }

        /// <summary>
        /// Gives "(PyStarExprStar _: ((@`_.StarBitwiseOr` :S)))" for a sub-pattern S.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyStarExprStar _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.StarBitwiseOr` :");
            StarBitwiseOrPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }

    /// <summary>
    /// Matches a node holding a sequence of items plus an optional Comma and an optional BackSlash,
    /// checked in that order.
    /// </summary>
    public class PyStarNamedExprsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher applied to the whole StarNamedExpr list rather than to one compound.
        /// </summary>
        private ISeqMatcher<PyStarNamedExpr> StarNamedExprPropMatcher;
        /// <summary>
        /// Comma and BackSlash both use the three-case optional rule: both present means match,
        /// both absent means pass, and anything else fails.
        /// </summary>
        private OptionMatcher CommaPropMatcher;
        private OptionMatcher BackSlashPropMatcher;

        public PyStarNamedExprsMatcher(ISeqMatcher<PyStarNamedExpr> StarNamedExprPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher BackSlashPropMatcher)
        {
            this.StarNamedExprPropMatcher = StarNamedExprPropMatcher;
            this.CommaPropMatcher = CommaPropMatcher;
            this.BackSlashPropMatcher = BackSlashPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyStarNamedExprs casted)
            {
                IMatchResult result = new MatchResult(true);
                // The sequence matcher receives 0 together with the entire StarNamedExpr list. Its
                // failure returns at once, so Comma and BackSlash are never examined.
                IMatchResult currBs = StarNamedExprPropMatcher.Match(0, casted.StarNamedExpr);

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                // Comma is checked only after the sequence has succeeded, and its result is
                // combined with the sequence result.
                if (casted.Comma.HasValue && CommaPropMatcher.Specified)
                {
                    currBs = CommaPropMatcher.Matcher.MatchAtom(casted.Comma.Value);
                }
                else if (!casted.Comma.HasValue && !CommaPropMatcher.Specified)
                {
                    currBs = new MatchResult(true);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                // BackSlash comes last, so a node can pass the sequence and Comma checks and still
                // fail here.
                if (casted.BackSlash.HasValue && BackSlashPropMatcher.Specified)
                {
                    currBs = BackSlashPropMatcher.Matcher.MatchAtom(casted.BackSlash.Value);
                }
                else if (!casted.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
                {
                    currBs = new MatchResult(true);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                return result;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Enumerates every sequence result, then every Comma result for it, then every BackSlash
        /// result. A result is yielded only from the innermost loop.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is PyStarNamedExprs casted)
            {
                var result = currBs;

                // The sequence matcher receives 0, the list, the accumulated result and the
                // context, and may yield several alternatives.
                foreach (var starNamedExprResult in StarNamedExprPropMatcher.MultiMatch(0, casted.StarNamedExpr, result, ctxt))
                {
                    result = starNamedExprResult;

                    IEnumerable<IMatchResult> currResults;

                    if (casted.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        currResults = CommaPropMatcher.Matcher.MultiMatchAtom(casted.Comma.Value, result, ctxt);
                    }
                    else if (!casted.Comma.HasValue && !CommaPropMatcher.Specified)
                    {
                        currResults = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // Leaving the outer loop here ends the method with nothing yielded, the
                        // same as yield break. The Comma check depends only on the node and the
                        // pattern, so it fails on the first pass if it fails at all.
                        break;
                    }

                    foreach (var commaResult in currResults)
                    {
                        result = commaResult;

                        // A separate variable is used for BackSlash results so the Comma
                        // enumeration in progress is not replaced.
                        IEnumerable<IMatchResult> backSlashResults;

                        if (casted.BackSlash.HasValue && BackSlashPropMatcher.Specified)
                        {
                            backSlashResults = BackSlashPropMatcher.Matcher.MultiMatchAtom(casted.BackSlash.Value, result, ctxt);
                        }
                        else if (!casted.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
                        {
                            backSlashResults = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // An optional BackSlash mismatch ends the whole enumeration, including
                            // any remaining sequence and Comma alternatives.
                            yield break;
                        }

                        foreach (var backSlashResult in backSlashResults)
                        {
                            result = backSlashResult;

                            yield return result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the sequence, Comma and BackSlash groups joined by "&amp;" in the same order that
        /// Match checks them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyStarNamedExprs _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.StarNamedExpr` :");
            StarNamedExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Comma` :");
            CommaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.BackSlash` :");
            BackSlashPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }

    /// <summary>
    /// Matches a node by its single required NamedExpr property, using the matcher supplied at
    /// construction.
    /// </summary>
    public class PyStarNameExprNamedMatcher : BaseTypeMatcher
    {
        private IMatcher NamedExprPropMatcher;

        public PyStarNameExprNamedMatcher(IMatcher NamedExprPropMatcher)
        {
            this.NamedExprPropMatcher = NamedExprPropMatcher;
        }

        /// <summary>
        /// Fails for other node types. Otherwise it returns the NamedExpr sub-matcher's failure or
        /// the seed combined with its success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyStarNameExprNamed casted)
            {
                IMatchResult result = new MatchResult(true);
                var currBs = NamedExprPropMatcher.MatchCompound(casted.NamedExpr);

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                return result;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields, in order, every result the NamedExpr sub-matcher derives from the incoming
        /// result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is PyStarNameExprNamed casted)
            {
                var result = currBs;

                foreach (var namedExprResult in NamedExprPropMatcher.MultiMatchCompound(casted.NamedExpr, result, ctxt))
                {
                    result = namedExprResult;

                    yield return result;
                }
            }
        }

        /// <summary>
        /// Gives "(PyStarNameExprNamed _: ((@`_.NamedExpr` :N)))" for a sub-pattern N.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyStarNameExprNamed _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.NamedExpr` :");
            NamedExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }

    /// <summary>
    /// Matches a node by its single required StarBitwiseOr property.
    /// </summary>
    public class PyStarNameExprStarMatcher : BaseTypeMatcher
    {
        private IMatcher StarBitwiseOrPropMatcher;

        public PyStarNameExprStarMatcher(IMatcher StarBitwiseOrPropMatcher)
        {
            this.StarBitwiseOrPropMatcher = StarBitwiseOrPropMatcher;
        }

        /// <summary>
        /// A wrong node type returns Fail. A failing StarBitwiseOr returns that sub-result itself.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyStarNameExprStar casted)
            {
                IMatchResult result = new MatchResult(true);
                var currBs = StarBitwiseOrPropMatcher.MatchCompound(casted.StarBitwiseOr);

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                return result;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// One output per StarBitwiseOr alternative, each built on the incoming result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is PyStarNameExprStar casted)
            {
                var result = currBs;

                foreach (var starBitwiseOrResult in StarBitwiseOrPropMatcher.MultiMatchCompound(casted.StarBitwiseOr, result, ctxt))
                {
                    result = starBitwiseOrResult;

                    yield return result;
                }
            }
        }

        /// <summary>
        /// Gives "(PyStarNameExprStar _: ((@`_.StarBitwiseOr` :S)))" for a sub-pattern S.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyStarNameExprStar _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.StarBitwiseOr` :");
            StarBitwiseOrPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }

    /// <summary>
    /// Matches a node by its single required Expr property, using the matcher supplied at
    /// construction.
    /// </summary>
    public class PyYieldExprFromMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;

        public PyYieldExprFromMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }

        /// <summary>
        /// Returns the Expr failure unchanged, or the seed combined with the Expr success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyYieldExprFrom casted)
            {
                IMatchResult result = new MatchResult(true);
                var currBs = ExprPropMatcher.MatchCompound(casted.Expr);

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                return result;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Lazily forwards each Expr alternative, so callers that stop early never force the rest.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is PyYieldExprFrom casted)
            {
                var result = currBs;

                foreach (var exprResult in ExprPropMatcher.MultiMatchCompound(casted.Expr, result, ctxt))
                {
                    result = exprResult;

                    yield return result;
                }
            }
        }

        /// <summary>
        /// Gives "(PyYieldExprFrom _: ((@`_.Expr` :E)))" for a sub-pattern E.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyYieldExprFrom _");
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
    /// Matches a node whose only property, StarExprs, is optional. That property is a whole
    /// sub-tree, not an atom.
    /// </summary>
    public class PyYieldExprStarMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Specified says whether the pattern expects StarExprs, and Matcher is used only when both
        /// sides have a value.
        /// </summary>
        private OptionMatcher StarExprsPropMatcher;

        public PyYieldExprStarMatcher(OptionMatcher StarExprsPropMatcher)
        {
            this.StarExprsPropMatcher = StarExprsPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyYieldExprStar casted)
            {
                IMatchResult result = new MatchResult(true);
                IMatchResult currBs;

                // Both present: the wrapped sub-tree is unwrapped with Value and matched as a
                // compound.
                if (casted.StarExprs.HasValue && StarExprsPropMatcher.Specified)
                {
                    currBs = StarExprsPropMatcher.Matcher.MatchCompound(casted.StarExprs.Value);
                }
                else if (!casted.StarExprs.HasValue && !StarExprsPropMatcher.Specified)
                {
                    currBs = new MatchResult(true);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                return result;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields every StarExprs alternative when both sides have a value, the incoming result
        /// once when both lack it, and nothing on a mismatch.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is PyYieldExprStar casted)
            {
                var result = currBs;
                IEnumerable<IMatchResult> currResults;

                if (casted.StarExprs.HasValue && StarExprsPropMatcher.Specified)
                {
                    currResults = StarExprsPropMatcher.Matcher.MultiMatchCompound(casted.StarExprs.Value, result, ctxt);
                }
                else if (!casted.StarExprs.HasValue && !StarExprsPropMatcher.Specified)
                {
                    currResults = MatchResult.SingleElementSequence(result);
                }
                else
                {
                    yield break;
                }

                foreach (var starExprsResult in currResults)
                {
                    result = starExprsResult;

                    yield return result;
                }
            }
        }

        /// <summary>
        /// Writes "(PyYieldExprStar _: ((@`_.StarExprs` :X)))", where X is the text the option
        /// matcher writes for itself.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyYieldExprStar _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.StarExprs` :");
            StarExprsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }

    public partial class PyDictCompMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Both properties are required. Kvpair is always checked before ForIfClauses.
        /// </summary>
        private IMatcher KvpairPropMatcher;
        private IMatcher ForIfClausesPropMatcher;

        public PyDictCompMatcher(IMatcher KvpairPropMatcher, IMatcher ForIfClausesPropMatcher)
        {
            this.KvpairPropMatcher = KvpairPropMatcher;
            this.ForIfClausesPropMatcher = ForIfClausesPropMatcher;
        }

        /// <summary>
        /// A Kvpair failure returns before ForIfClauses is looked at. Both must succeed for the
        /// combined result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is PyDictComp casted)
            {
                IMatchResult result = new MatchResult(true);
                var currBs = KvpairPropMatcher.MatchCompound(casted.Kvpair);

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                // Checked only after Kvpair has succeeded, and then combined into the running
                // result.
                currBs = ForIfClausesPropMatcher.MatchCompound(casted.ForIfClauses);

                if (!currBs.Success)
                    return currBs;

                result = result.Combine(currBs);

                return result;
            }

            return MatchResult.Fail;
        }

        /// <summary>
        /// For each Kvpair alternative it enumerates every ForIfClauses alternative built on it.
        /// For example, two Kvpair results and three ForIfClauses results each give 2×3 = 6 yielded
        /// results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            if (compound is PyDictComp casted)
            {
                var result = currBs;

                foreach (var kvpairResult in KvpairPropMatcher.MultiMatchCompound(casted.Kvpair, result, ctxt))
                {
                    result = kvpairResult;

                    foreach (var forIfClausesResult in ForIfClausesPropMatcher.MultiMatchCompound(casted.ForIfClauses, result, ctxt))
                    {
                        // The assignment here is repeated on each inner pass, and the outer loop
                        // resets result before starting the next Kvpair alternative.
                        result = forIfClausesResult;

                        yield return result;
                    }
                }
            }
        }
    }
}
