/*
 * Builds structural matchers for Python comparison, boolean-expression and conditional-expression
 * AST nodes, plus the single-match half of the primary-expression matcher. Each nested matcher
 * first checks the node's runtime type, then hands each child property to a sub-matcher supplied
 * at construction, in declaration order. Match stops at the first failing child and returns that
 * child's result; otherwise it merges every child's result into a success seed with Combine.
 * MultiMatchCompound threads one running result through nested enumerations, so each child's
 * alternatives are tried on top of the previous child's bindings, and it yields every consistent
 * combination lazily. GenerateMatchinePattern writes a parenthesized textual pattern by recursing
 * into the same sub-matchers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        
        
        
        /// <summary>
        /// Matches a PyCompareOp node by its Operator token. The token is a leaf, so it goes
        /// through MatchAtom and MultiMatchAtom rather than the compound entry points.
        /// </summary>
        public class PyCompareOpMatcher: BaseTypeMatcher
        {
            
            /// <summary>
            /// Sub-matcher for the Operator token. It alone decides which operators are accepted
            /// and what gets bound.
            /// </summary>
            private IMatcher OperatorPropMatcher;
            
            public PyCompareOpMatcher(IMatcher OperatorPropMatcher)
            {
                this.OperatorPropMatcher = OperatorPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                // The type test comes first, so a node of any other kind fails without touching
                // the sub-matcher.
                if (compound is PyCompareOp)
                {
                    var c = ((PyCompareOp)(compound));
                    // Seed result that each successful child result is merged into. Before any
                    // child is checked, it stands as a success.
                    var returnResult = new MatchResult(true);
                    IMatchResult matchResult = null;
                    //  Get the Operator AST child and match it.
                    matchResult = this.OperatorPropMatcher.MatchAtom(c.Operator);
                    if (!matchResult.Success)
                    {
                        // The child's own failing result is returned rather than MatchResult.Fail,
                        // so whatever the sub-matcher reports about its failure reaches the caller
                        // unchanged.
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    return returnResult;
                }
                else
                {
                    // Wrong node type gives a plain failure with no child consulted.
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs carries the bindings gathered so far by enclosing matchers, and each
                // alternative below is built on top of it.
                var currentResult = currBs;
                if (compound is PyCompareOp)
                {
                    var c = ((PyCompareOp)(compound));
                    // Each alternative from the Operator sub-matcher is passed straight through.
                    // The caller sees exactly as many results as that sub-matcher produces,
                    // possibly none.
                    foreach (var OperatorMatchResult in this.OperatorPropMatcher.MultiMatchAtom(c.Operator, currentResult, ctxt))
                    {
                        currentResult = OperatorMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                    // A node of another type ends the enumeration with no results rather than a
                    // failure value; an empty sequence is how the multi-match path reports no
                    // match.
                    yield break;
                }
            }
            
            /// <summary>
            /// Writes the textual form of this matcher. With a sub-matcher that writes X, the
            /// output is (PyCompareOp _: ((@`_.Operator` :X))), with three parentheses opened and
            /// closed around the child pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyCompareOp _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Operator` :");
                // The sub-matcher appends its own pattern into the same builder, so nested
                // matchers compose into one string in child order.
                OperatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches one comparison operator paired with its right-hand operand. Both children must
        /// match for the pair to match.
        /// </summary>
        public class PyCompareOpBitwiseOrPairMatcher: BaseTypeMatcher
        {
            
            /// <summary>
            /// Sub-matcher for the CompareOp child. Both match paths try it before
            /// BitwiseOrPropMatcher.
            /// </summary>
            private IMatcher CompareOpPropMatcher;
            
            private IMatcher BitwiseOrPropMatcher;
            
            public PyCompareOpBitwiseOrPairMatcher(IMatcher CompareOpPropMatcher, IMatcher BitwiseOrPropMatcher)
            {
                this.CompareOpPropMatcher = CompareOpPropMatcher;
                this.BitwiseOrPropMatcher = BitwiseOrPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyCompareOpBitwiseOrPair)
                {
                    var c = ((PyCompareOpBitwiseOrPair)(compound));
                    var returnResult = new MatchResult(true);
                    IMatchResult matchResult = null;
                    //  Get the CompareOp AST child and match it.
                    matchResult = this.CompareOpPropMatcher.MatchCompound(c.CompareOp);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    //  Get the BitwiseOr AST child and match it.
                    matchResult = this.BitwiseOrPropMatcher.MatchCompound(c.BitwiseOr);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    // By this point both child results have been merged into the seed, in child
                    // order.
                    returnResult = returnResult.Combine(matchResult);
                    return returnResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyCompareOpBitwiseOrPair)
                {
                    var c = ((PyCompareOpBitwiseOrPair)(compound));
                    // The outer enumerable is created once, from currBs. Reassigning currentResult
                    // inside the loop only changes the seed handed to the inner BitwiseOr matcher,
                    // not the CompareOp alternatives already being enumerated.
                    foreach (var CompareOpMatchResult in this.CompareOpPropMatcher.MultiMatchCompound(c.CompareOp, currentResult, ctxt))
                    {
                        currentResult = CompareOpMatchResult;
                        // For each CompareOp alternative, every BitwiseOr alternative is tried on
                        // top of its bindings, as a depth-first product. If CompareOp yields 2
                        // results and BitwiseOr yields 3 for each, 6 results come out, and the
                        // first three share the first CompareOp result.
                        foreach (var BitwiseOrMatchResult in this.BitwiseOrPropMatcher.MultiMatchCompound(c.BitwiseOr, currentResult, ctxt))
                        {
                            currentResult = BitwiseOrMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// The two children are joined with &amp; inside the outer group. For sub-patterns A
            /// and B this gives (PyCompareOpBitwiseOrPair _: ((@`_.CompareOp`
            /// :A)&amp;(@`_.BitwiseOr` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyCompareOpBitwiseOrPair _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CompareOp` :");
                CompareOpPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BitwiseOr` :");
                BitwiseOrPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a chained comparison: a leading BitwiseOr operand followed by a sequence of
        /// operator-and-operand pairs.
        /// </summary>
        public class PyComparisonMatcher: BaseTypeMatcher
        {
            
            private IMatcher BitwiseOrPropMatcher;
            
            /// <summary>
            /// Sequence matcher for the pair list. It decides how many pairs are accepted and in
            /// what arrangement, so an empty pair list is judged by it, not here.
            /// </summary>
            private ISeqMatcher<PyCompareOpBitwiseOrPair> CompareOpBitwiseOrPairsPropMatcher;
            
            public PyComparisonMatcher(IMatcher BitwiseOrPropMatcher, ISeqMatcher<PyCompareOpBitwiseOrPair> CompareOpBitwiseOrPairsPropMatcher)
            {
                this.BitwiseOrPropMatcher = BitwiseOrPropMatcher;
                this.CompareOpBitwiseOrPairsPropMatcher = CompareOpBitwiseOrPairsPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyComparison)
                {
                    var c = ((PyComparison)(compound));
                    var returnResult = new MatchResult(true);
                    IMatchResult matchResult = null;
                    //  Get the BitwiseOr AST child and match it.
                    matchResult = this.BitwiseOrPropMatcher.MatchCompound(c.BitwiseOr);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    // The leading operand is checked before the pairs, so a failing first operand
                    // skips sequence matching entirely.
                    returnResult = returnResult.Combine(matchResult);
                    //  Get the CompareOpBitwiseOrPairs Sequence and match it.
                    matchResult = this.CompareOpBitwiseOrPairsPropMatcher.Match(0, c.CompareOpBitwiseOrPairs);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    return returnResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyComparison)
                {
                    var c = ((PyComparison)(compound));
                    foreach (var BitwiseOrMatchResult in this.BitwiseOrPropMatcher.MultiMatchCompound(c.BitwiseOr, currentResult, ctxt))
                    {
                        currentResult = BitwiseOrMatchResult;
                        // Sequence alternatives are enumerated once per BitwiseOr alternative,
                        // using the same start index 0 as the single-match path, so both paths
                        // agree on which pairs are considered.
                        foreach (var CompareOpBitwiseOrPairsMatchResult in this.CompareOpBitwiseOrPairsPropMatcher.MultiMatch(0, c.CompareOpBitwiseOrPairs, currentResult, ctxt))
                        {
                            currentResult = CompareOpBitwiseOrPairsMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break;
                }
            }
            
            /// <summary>
            /// Output has the same shape as the pair matcher's, with the sequence matcher's own
            /// pattern in the second slot.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyComparison _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BitwiseOr` :");
                BitwiseOrPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CompareOpBitwiseOrPairs` :");
                CompareOpBitwiseOrPairsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a conjunction through its list of inversion operands alone. The node type check
        /// plus the sequence matcher's verdict are the whole test.
        /// </summary>
        public class PyConjunctionMatcher: BaseTypeMatcher
        {
            
            private ISeqMatcher<PyInversion> InversionsPropMatcher;
            
            public PyConjunctionMatcher(ISeqMatcher<PyInversion> InversionsPropMatcher)
            {
                this.InversionsPropMatcher = InversionsPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyConjunction)
                {
                    var c = ((PyConjunction)(compound));
                    var returnResult = new MatchResult(true);
                    IMatchResult matchResult = null;
                    //  Get the Inversions Sequence and match it.
                    matchResult = this.InversionsPropMatcher.Match(0, c.Inversions);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    return returnResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyConjunction)
                {
                    var c = ((PyConjunction)(compound));
                    // Each sequence alternative is yielded as is, so this matcher adds only the
                    // type check on top of the sequence matcher.
                    foreach (var InversionsMatchResult in this.InversionsPropMatcher.MultiMatch(0, c.Inversions, currentResult, ctxt))
                    {
                        currentResult = InversionsMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyConjunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Inversions` :");
                InversionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Same shape as the conjunction matcher, one level up: a disjunction is matched only
        /// through its Conjunctions list.
        /// </summary>
        public class PyDisjunctionMatcher: BaseTypeMatcher
        {
            
            private ISeqMatcher<PyConjunction> ConjunctionsPropMatcher;
            
            public PyDisjunctionMatcher(ISeqMatcher<PyConjunction> ConjunctionsPropMatcher)
            {
                this.ConjunctionsPropMatcher = ConjunctionsPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyDisjunction)
                {
                    var c = ((PyDisjunction)(compound));
                    var returnResult = new MatchResult(true);
                    IMatchResult matchResult = null;
                    //  Get the Conjunctions Sequence and match it.
                    matchResult = this.ConjunctionsPropMatcher.Match(0, c.Conjunctions);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    return returnResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyDisjunction)
                {
                    var c = ((PyDisjunction)(compound));
                    // Because the method is an iterator, the sequence matcher runs only as far as
                    // the caller pulls results.
                    foreach (var ConjunctionsMatchResult in this.ConjunctionsPropMatcher.MultiMatch(0, c.Conjunctions, currentResult, ctxt))
                    {
                        currentResult = ConjunctionsMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDisjunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Conjunctions` :");
                ConjunctionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an expression built from a disjunction plus an optional conditional part. The
        /// pattern states whether that part must be present.
        /// </summary>
        public class PyExprDisjunctionMatcher: BaseTypeMatcher
        {
            
            private IMatcher DisjunctionPropMatcher;
            
            /// <summary>
            /// Wraps an optional sub-matcher. Specified tells whether the pattern expects the
            /// IfDisjunction part, and Matcher is consulted only when it does.
            /// </summary>
            private OptionMatcher IfDisjunctionPropMatcher;
            
            public PyExprDisjunctionMatcher(IMatcher DisjunctionPropMatcher, OptionMatcher IfDisjunctionPropMatcher)
            {
                this.DisjunctionPropMatcher = DisjunctionPropMatcher;
                this.IfDisjunctionPropMatcher = IfDisjunctionPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyExprDisjunction)
                {
                    var c = ((PyExprDisjunction)(compound));
                    var returnResult = new MatchResult(true);
                    IMatchResult matchResult = null;
                    //  Get the Disjunction AST child and match it.
                    matchResult = this.DisjunctionPropMatcher.MatchCompound(c.Disjunction);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    //  Get the IfDisjunction AST option child and match it.
                    if (c.IfDisjunction.HasValue && this.IfDisjunctionPropMatcher.Specified)
                    {
                        // Reached only when the node has an if-part and the pattern specifies one,
                        // so the part itself is matched.
                        matchResult = this.IfDisjunctionPropMatcher.Matcher.MatchCompound(c.IfDisjunction.Value);
                    }
                    else if (!c.IfDisjunction.HasValue && !this.IfDisjunctionPropMatcher.Specified)
                    {
                        // Neither the node nor the pattern has the part, which counts as a success
                        // with nothing to add.
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        // Exactly one side has the part, so the whole match fails without
                        // consulting any sub-matcher. For example, a node with an if-part fails
                        // against a pattern that leaves it unspecified.
                        return MatchResult.Fail;
                    }
                    // Only the two agreeing cases reach this check, and the absent-and-unspecified
                    // case always passes it.
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    return returnResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyExprDisjunction)
                {
                    var c = ((PyExprDisjunction)(compound));
                    foreach (var DisjunctionMatchResult in this.DisjunctionPropMatcher.MultiMatchCompound(c.Disjunction, currentResult, ctxt))
                    {
                        currentResult = DisjunctionMatchResult;
                        IEnumerable<IMatchResult> IfDisjunctionpropMatchResult;
                        // The option case is decided once per Disjunction alternative. It depends
                        // only on the node and the pattern, so every iteration takes the same
                        // branch.
                        if (c.IfDisjunction.HasValue && this.IfDisjunctionPropMatcher.Specified)
                        {
                            IfDisjunctionpropMatchResult = this.IfDisjunctionPropMatcher.Matcher.MultiMatchCompound(c.IfDisjunction.Value, currentResult, ctxt);
                        }
                        else if (!c.IfDisjunction.HasValue && !this.IfDisjunctionPropMatcher.Specified)
                        {
                            // With the part absent on both sides, the running result passes
                            // through as a single alternative, keeping the Disjunction bindings.
                            IfDisjunctionpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                        {
                            // A presence mismatch ends the whole enumeration. The same mismatch
                            // would recur for every later Disjunction alternative, so stopping at
                            // the first loses no result.
                            yield break;
                        }
                        foreach (var IfDisjunctionMatchResult in IfDisjunctionpropMatchResult)
                        {
                            currentResult = IfDisjunctionMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyExprDisjunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Disjunction` :");
                DisjunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfDisjunction` :");
                // The option wrapper appends its own pattern, so this method needs no branch on
                // Specified.
                IfDisjunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches the conditional part of an expression: a Disjunction condition and an Expr
        /// alternative, both required.
        /// </summary>
        public class PyIfDisjunctionMatcher: BaseTypeMatcher
        {
            
            private IMatcher DisjunctionPropMatcher;
            
            private IMatcher ExprPropMatcher;
            
            public PyIfDisjunctionMatcher(IMatcher DisjunctionPropMatcher, IMatcher ExprPropMatcher)
            {
                this.DisjunctionPropMatcher = DisjunctionPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyIfDisjunction)
                {
                    var c = ((PyIfDisjunction)(compound));
                    var returnResult = new MatchResult(true);
                    IMatchResult matchResult = null;
                    //  Get the Disjunction AST child and match it.
                    matchResult = this.DisjunctionPropMatcher.MatchCompound(c.Disjunction);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    //  Get the Expr AST child and match it.
                    matchResult = this.ExprPropMatcher.MatchCompound(c.Expr);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    return returnResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyIfDisjunction)
                {
                    var c = ((PyIfDisjunction)(compound));
                    foreach (var DisjunctionMatchResult in this.DisjunctionPropMatcher.MultiMatchCompound(c.Disjunction, currentResult, ctxt))
                    {
                        currentResult = DisjunctionMatchResult;
                        // Expr alternatives are tried on top of each Disjunction alternative's
                        // bindings, giving the same depth-first product as the other two-child
                        // matchers.
                        foreach (var ExprMatchResult in this.ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt))
                        {
                            currentResult = ExprMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyIfDisjunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Disjunction` :");
                DisjunctionPropMatcher.GenerateMatchinePattern(builder);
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
        /// Matches the plain comparison form of an inversion, delegating entirely to the Comparison
        /// sub-matcher after the type check.
        /// </summary>
        public class PyInversionComparisonMatcher: BaseTypeMatcher
        {
            
            private IMatcher ComparisonPropMatcher;
            
            public PyInversionComparisonMatcher(IMatcher ComparisonPropMatcher)
            {
                this.ComparisonPropMatcher = ComparisonPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                // A PyInversionNot node fails this type test even if its inner parts would match,
                // so the negated and plain forms are told apart by node type alone.
                if (compound is PyInversionComparison)
                {
                    var c = ((PyInversionComparison)(compound));
                    var returnResult = new MatchResult(true);
                    IMatchResult matchResult = null;
                    //  Get the Comparison AST child and match it.
                    matchResult = this.ComparisonPropMatcher.MatchCompound(c.Comparison);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    return returnResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyInversionComparison)
                {
                    var c = ((PyInversionComparison)(compound));
                    // Each Comparison alternative is yielded unchanged, one result out per result
                    // in.
                    foreach (var ComparisonMatchResult in this.ComparisonPropMatcher.MultiMatchCompound(c.Comparison, currentResult, ctxt))
                    {
                        currentResult = ComparisonMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyInversionComparison _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Comparison` :");
                ComparisonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches the negated form of an inversion. Its single child is another inversion node,
        /// matched by InversionPropMatcher.
        /// </summary>
        public class PyInversionNotMatcher: BaseTypeMatcher
        {
            
            private IMatcher InversionPropMatcher;
            
            public PyInversionNotMatcher(IMatcher InversionPropMatcher)
            {
                this.InversionPropMatcher = InversionPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyInversionNot)
                {
                    var c = ((PyInversionNot)(compound));
                    var returnResult = new MatchResult(true);
                    IMatchResult matchResult = null;
                    //  Get the Inversion AST child and match it.
                    matchResult = this.InversionPropMatcher.MatchCompound(c.Inversion);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    return returnResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyInversionNot)
                {
                    var c = ((PyInversionNot)(compound));
                    // Alternatives come only from the inner inversion's matcher. Nothing here adds
                    // bindings for the negation itself.
                    foreach (var InversionMatchResult in this.InversionPropMatcher.MultiMatchCompound(c.Inversion, currentResult, ctxt))
                    {
                        currentResult = InversionMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                    yield break;
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With a sub-pattern X, the text written is (PyInversionNot _: ((@`_.Inversion`
                // :X))).
                builder.Append("(");
                builder.Append("PyInversionNot _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Inversion` :");
                InversionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class PyPrimaryMatcher: BaseTypeMatcher
        {
            
            /// <summary>
            /// Optional matcher for the Await token. As with the conditional part of
            /// PyExprDisjunction, the node and the pattern must agree on whether the token is
            /// present.
            /// </summary>
            private OptionMatcher AwaitPropMatcher;
            
            /// <summary>
            /// Matcher for the required AtomElem child, which is a node and so goes through
            /// MatchCompound.
            /// </summary>
            private IMatcher AtomElemPropMatcher;
            
            /// <summary>
            /// Sequence matcher for the Tail list, started at index 0.
            /// </summary>
            private ISeqMatcher<PyTail> TailPropMatcher;
            
            public PyPrimaryMatcher(OptionMatcher AwaitPropMatcher, IMatcher AtomElemPropMatcher, ISeqMatcher<PyTail> TailPropMatcher)
            {
                this.AwaitPropMatcher = AwaitPropMatcher;
                this.AtomElemPropMatcher = AtomElemPropMatcher;
                this.TailPropMatcher = TailPropMatcher;
            }
            
            /// <summary>
            /// Checks Await, then AtomElem, then Tail, stopping at the first failure, so an Await
            /// mismatch skips all later work.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyPrimary)
                {
                    var c = ((PyPrimary)(compound));
                    var returnResult = new MatchResult(true);
                    IMatchResult matchResult = null;
                    //  Get the Await AST option child and match it.
                    if (c.Await.HasValue && this.AwaitPropMatcher.Specified)
                    {
                        // Await is a token rather than a node, so it goes through MatchAtom.
                        matchResult = this.AwaitPropMatcher.Matcher.MatchAtom(c.Await.Value);
                    }
                    else if (!c.Await.HasValue && !this.AwaitPropMatcher.Specified)
                    {
                        matchResult = new MatchResult(true);
                    }
                    else
                    {
                        // A presence mismatch fails here. For example, an awaited node fails
                        // against a pattern with no await part.
                        return MatchResult.Fail;
                    }
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    //  Get the AtomElem AST child and match it.
                    matchResult = this.AtomElemPropMatcher.MatchCompound(c.AtomElem);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    //  Get the Tail Sequence and match it.
                    matchResult = this.TailPropMatcher.Match(0, c.Tail);
                    if (!matchResult.Success)
                    {
                        return matchResult;
                    }
                    returnResult = returnResult.Combine(matchResult);
                    // All three child results have now been merged, in the order Await, AtomElem,
                    // Tail.
                    return returnResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
    }
}
