/*
 * Matches particular SQL expression AST nodes against sub-matchers. There is one nested matcher
 * class per node type, and each holds one sub-matcher per property of that type, fixed by its
 * constructor. Match tests the node's runtime type, then checks the properties in declared order,
 * returning the first failing sub-result or else all the successes combined. MultiMatchCompound
 * lists every binding set that fits by passing the running result through nested loops, one loop
 * per property, so each property is matched against the bindings left by the ones before it.
 * GenerateMatchinePattern writes the same conjunction of property patterns as text.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Matches SqlExprByQuery nodes. Keyword is checked with the atom-matching calls and Subquery
    /// with the compound-matching calls.
    /// </summary>
    public class SqlExprByQueryMatcher : BaseTypeMatcher
    {
        private IMatcher KeywordPropMatcher;
        private IMatcher SubqueryPropMatcher;

        public SqlExprByQueryMatcher(IMatcher KeywordPropMatcher, IMatcher SubqueryPropMatcher)
        {
            this.KeywordPropMatcher = KeywordPropMatcher;
            this.SubqueryPropMatcher = SubqueryPropMatcher;
        }
        /// <summary>
        /// A node of any other type gives MatchResult.Fail. A null node also fails, because the
        /// is-test is false for null.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SqlExprByQuery)
            {
                var t = (SqlExprByQuery)compound;
                // The running result starts as a plain success, so a node whose properties all
                // match returns the combination of every property result.
                IMatchResult res = new MatchResult(true);
                var resLocal = KeywordPropMatcher.MatchAtom(t.Keyword);
                // On failure the keyword matcher's own result is returned, not MatchResult.Fail,
                // so its details reach the caller and Subquery is never examined.
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                resLocal = SubqueryPropMatcher.MatchCompound(t.Subquery);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                return res;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Yields one result for each way the two properties can match together. For example, two
        /// keyword alternatives that each allow three subquery matches give six yields. Other node
        /// types yield nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // ret holds the bindings gathered so far. It starts from the caller's currBs.
            var ret = currBs;
            if (compound is SqlExprByQuery)
            {
                var t = (SqlExprByQuery)compound;
                foreach (var x1 in KeywordPropMatcher.MultiMatchAtom(t.Keyword, ret, ctxt))
                {
                    ret = x1;
                    // The subquery matcher starts from x1, the bindings the keyword match
                    // produced, so anything bound by Keyword limits how Subquery can match.
                    foreach (var x2 in SubqueryPropMatcher.MultiMatchCompound(t.Subquery, ret, ctxt))
                    {
                        ret = x2;
                        yield return ret;
                    }
                }
            }
            yield break;
        }
        /// <summary>
        /// Writes the pattern as text. With sub-patterns K and S it produces "(SqlExprByQuery _:
        /// ((@`_.Keyword` :K)&amp;(@`_.Subquery` :S)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlExprByQuery _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The '&' joins property clauses, matching the conjunction that Match and
            // MultiMatchCompound carry out.
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Subquery` :");
            SubqueryPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches SqlExprCollate nodes on Value and then Collate. Both are checked with the
    /// compound-matching calls.
    /// </summary>
    public class SqlExprCollateMatcher : BaseTypeMatcher
    {
        private IMatcher ValuePropMatcher;
        private IMatcher CollatePropMatcher;

        public SqlExprCollateMatcher(IMatcher ValuePropMatcher, IMatcher CollatePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
            this.CollatePropMatcher = CollatePropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SqlExprCollate)
            {
                var t = (SqlExprCollate)compound;
                IMatchResult res = new MatchResult(true);
                var resLocal = ValuePropMatcher.MatchCompound(t.Value);
                // If Value does not match, Collate is never tried and the Value matcher's failing
                // result is returned.
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                resLocal = CollatePropMatcher.MatchCompound(t.Collate);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                return res;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// The Value and Collate loops are nested, so the results are every Collate match found
        /// under each Value match, in Value order.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;
            if (compound is SqlExprCollate)
            {
                var t = (SqlExprCollate)compound;
                foreach (var x1 in ValuePropMatcher.MultiMatchCompound(t.Value, ret, ctxt))
                {
                    ret = x1;
                    // Collate is matched starting from the bindings that the current Value
                    // alternative produced.
                    foreach (var x2 in CollatePropMatcher.MultiMatchCompound(t.Collate, ret, ctxt))
                    {
                        ret = x2;
                        yield return ret;
                    }
                }
            }
            yield break;
        }
        /// <summary>
        /// Writes the Value clause before the Collate clause, joined by '&amp;', inside the
        /// "SqlExprCollate _" wrapper.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlExprCollate _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Collate` :");
            CollatePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches SqlExprOuterJoin nodes through their single Expression property.
    /// </summary>
    public class SqlExprOuterJoinMatcher : BaseTypeMatcher
    {
        private IMatcher ExpressionPropMatcher;

        public SqlExprOuterJoinMatcher(IMatcher ExpressionPropMatcher)
        {
            this.ExpressionPropMatcher = ExpressionPropMatcher;
        }
        /// <summary>
        /// The result is the initial success combined with the Expression result, or that result
        /// itself when it fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SqlExprOuterJoin)
            {
                var t = (SqlExprOuterJoin)compound;
                IMatchResult res = new MatchResult(true);
                var resLocal = ExpressionPropMatcher.MatchCompound(t.Expression);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                return res;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Yields exactly the results that the Expression matcher yields for the current bindings,
        /// one per alternative.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;
            if (compound is SqlExprOuterJoin)
            {
                var t = (SqlExprOuterJoin)compound;
                foreach (var x1 in ExpressionPropMatcher.MultiMatchCompound(t.Expression, ret, ctxt))
                {
                    ret = x1;
                    yield return ret;
                }
            }
            yield break;
        }
        /// <summary>
        /// With sub-pattern E this writes "(SqlExprOuterJoin _: ((@`_.Expression` :E)))". With a
        /// single property there is no '&amp;'.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlExprOuterJoin _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Expression` :");
            ExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches SqlExprS nodes through their Expr property. Unlike the Expr of the interpolation and
    /// interval matchers below, this Expr is checked with the atom-matching calls.
    /// </summary>
    public class SqlExprSMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;

        public SqlExprSMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SqlExprS)
            {
                var t = (SqlExprS)compound;
                IMatchResult res = new MatchResult(true);
                // Expr is passed to MatchAtom, so the sub-matcher is asked about an atom value
                // rather than a compound node.
                var resLocal = ExprPropMatcher.MatchAtom(t.Expr);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                return res;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;
            if (compound is SqlExprS)
            {
                var t = (SqlExprS)compound;
                // Each atom alternative for Expr becomes one yielded result.
                foreach (var x1 in ExprPropMatcher.MultiMatchAtom(t.Expr, ret, ctxt))
                {
                    ret = x1;
                    yield return ret;
                }
            }
            yield break;
        }
        /// <summary>
        /// Produces "(SqlExprS _: ((@`_.Expr` :X)))" for sub-pattern X.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlExprS _");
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
    /// Matches SqlGeneralSetFunction nodes. SetQuantifier is optional and is checked before
    /// ValueExpression.
    /// </summary>
    public class SqlGeneralSetFunctionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The option matcher says through Specified whether the pattern expects a quantifier. Its
        /// Matcher is used only when both the pattern and the node have one.
        /// </summary>
        private OptionMatcher SetQuantifierPropMatcher;
        private IMatcher ValueExpressionPropMatcher;

        public SqlGeneralSetFunctionMatcher(OptionMatcher SetQuantifierPropMatcher, IMatcher ValueExpressionPropMatcher)
        {
            this.SetQuantifierPropMatcher = SetQuantifierPropMatcher;
            this.ValueExpressionPropMatcher = ValueExpressionPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SqlGeneralSetFunction)
            {
                var t = (SqlGeneralSetFunction)compound;
                IMatchResult res = new MatchResult(true);
                IMatchResult resLocal;
                // There are four cases. If the node has a quantifier and the pattern specifies
                // one, the inner matcher decides. If neither has one, it succeeds without calling
                // anything. If only one side has it, the match fails. For example, a node with no
                // quantifier against a pattern that specifies one fails at once, and
                // ValueExpression is never looked at.
                if (t.SetQuantifier.HasValue && SetQuantifierPropMatcher.Specified)
                    resLocal = SetQuantifierPropMatcher.Matcher.MatchCompound(t.SetQuantifier.Value);
                else if (!t.SetQuantifier.HasValue && !SetQuantifierPropMatcher.Specified)
                    resLocal = new MatchResult(true);
                else
                    resLocal = MatchResult.Fail;
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                resLocal = ValueExpressionPropMatcher.MatchCompound(t.ValueExpression);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                return res;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// The same four cases as in Match decide the quantifier part lazily, and then each
        /// quantifier alternative is extended by every ValueExpression match.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;
            if (compound is SqlGeneralSetFunction)
            {
                var t = (SqlGeneralSetFunction)compound;
                IEnumerable<IMatchResult> seq;
                // If exactly one side has a quantifier, the yield break ends the iterator before
                // any result, so nothing is yielded.
                if (t.SetQuantifier.HasValue && SetQuantifierPropMatcher.Specified)
                    seq = SetQuantifierPropMatcher.Matcher.MultiMatchCompound(t.SetQuantifier.Value, ret, ctxt);
                else if (!t.SetQuantifier.HasValue && !SetQuantifierPropMatcher.Specified)
                    seq = MatchResult.SingleElementSequence(ret);
                else
                    yield break;
                foreach (var x1 in seq)
                {
                    ret = x1;
                    // ValueExpression is matched starting from the quantifier alternative x1, so
                    // bindings made there carry forward.
                    foreach (var x2 in ValueExpressionPropMatcher.MultiMatchCompound(t.ValueExpression, ret, ctxt))
                    {
                        ret = x2;
                        yield return ret;
                    }
                }
            }
            yield break;
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlGeneralSetFunction _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.SetQuantifier` :");
            // The option matcher writes its own text for the SetQuantifier clause. This method
            // calls it whether or not it is Specified.
            SetQuantifierPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ValueExpression` :");
            ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches SqlGeneralSetFunctionAnsi nodes in a fixed order: ComputationalOperation (an atom),
    /// then the optional SetQuantifier, then ValueExpression.
    /// </summary>
    public class SqlGeneralSetFunctionAnsiMatcher : BaseTypeMatcher
    {
        private IMatcher ComputationalOperationPropMatcher;
        private OptionMatcher SetQuantifierPropMatcher;
        private IMatcher ValueExpressionPropMatcher;

        public SqlGeneralSetFunctionAnsiMatcher(IMatcher ComputationalOperationPropMatcher, OptionMatcher SetQuantifierPropMatcher, IMatcher ValueExpressionPropMatcher)
        {
            this.ComputationalOperationPropMatcher = ComputationalOperationPropMatcher;
            this.SetQuantifierPropMatcher = SetQuantifierPropMatcher;
            this.ValueExpressionPropMatcher = ValueExpressionPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SqlGeneralSetFunctionAnsi)
            {
                var t = (SqlGeneralSetFunctionAnsi)compound;
                IMatchResult res = new MatchResult(true);
                // The operation is checked first. If it fails, neither the quantifier nor the
                // value expression is examined.
                var resLocal = ComputationalOperationPropMatcher.MatchAtom(t.ComputationalOperation);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                // This uses the same four quantifier cases as SqlGeneralSetFunctionMatcher,
                // applied after the operation has matched.
                if (t.SetQuantifier.HasValue && SetQuantifierPropMatcher.Specified)
                    resLocal = SetQuantifierPropMatcher.Matcher.MatchCompound(t.SetQuantifier.Value);
                else if (!t.SetQuantifier.HasValue && !SetQuantifierPropMatcher.Specified)
                    resLocal = new MatchResult(true);
                else
                    resLocal = MatchResult.Fail;
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                resLocal = ValueExpressionPropMatcher.MatchCompound(t.ValueExpression);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                return res;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// This nests three loops: operation alternatives, then quantifier alternatives, then
        /// value-expression alternatives. Each inner loop starts from the bindings yielded by the
        /// loop around it.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;
            if (compound is SqlGeneralSetFunctionAnsi)
            {
                var t = (SqlGeneralSetFunctionAnsi)compound;
                foreach (var x1 in ComputationalOperationPropMatcher.MultiMatchAtom(t.ComputationalOperation, ret, ctxt))
                {
                    ret = x1;
                    IEnumerable<IMatchResult> seq;
                    // Whether the quantifier sides agree does not depend on x1. A mismatch on the
                    // first operation alternative would recur on every one, so the yield break
                    // there ends the whole enumeration.
                    if (t.SetQuantifier.HasValue && SetQuantifierPropMatcher.Specified)
                        seq = SetQuantifierPropMatcher.Matcher.MultiMatchCompound(t.SetQuantifier.Value, ret, ctxt);
                    else if (!t.SetQuantifier.HasValue && !SetQuantifierPropMatcher.Specified)
                        seq = MatchResult.SingleElementSequence(ret);
                    else
                        yield break;
                    foreach (var x2 in seq)
                    {
                        ret = x2;
                        // Each yield is one complete binding set covering all three properties.
                        foreach (var x3 in ValueExpressionPropMatcher.MultiMatchCompound(t.ValueExpression, ret, ctxt))
                        {
                            ret = x3;
                            yield return ret;
                        }
                    }
                }
            }
            yield break;
        }
        /// <summary>
        /// Writes three clauses joined by '&amp;', in the same order as the matching:
        /// ComputationalOperation, SetQuantifier, ValueExpression.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlGeneralSetFunctionAnsi _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ComputationalOperation` :");
            ComputationalOperationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.SetQuantifier` :");
            SetQuantifierPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ValueExpression` :");
            ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches SqlInterpolationExpr nodes through their Expr property, which is checked with the
    /// compound-matching calls.
    /// </summary>
    public class SqlInterpolationExprMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;

        public SqlInterpolationExprMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SqlInterpolationExpr)
            {
                var t = (SqlInterpolationExpr)compound;
                IMatchResult res = new MatchResult(true);
                // The interpolated expression is matched as a compound node, and its result
                // decides the whole match.
                var resLocal = ExprPropMatcher.MatchCompound(t.Expr);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                return res;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;
            if (compound is SqlInterpolationExpr)
            {
                var t = (SqlInterpolationExpr)compound;
                // Yields once for each way the inner expression can match, starting from the
                // caller's bindings.
                foreach (var x1 in ExprPropMatcher.MultiMatchCompound(t.Expr, ret, ctxt))
                {
                    ret = x1;
                    yield return ret;
                }
            }
            yield break;
        }
        /// <summary>
        /// For sub-pattern X this writes "(SqlInterpolationExpr _: ((@`_.Expr` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlInterpolationExpr _");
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
    /// Matches SqlIntervalExpr nodes on Expr and then IntervalQualifier. Both are checked with the
    /// compound-matching calls.
    /// </summary>
    public class SqlIntervalExprMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;
        private IMatcher IntervalQualifierPropMatcher;

        public SqlIntervalExprMatcher(IMatcher ExprPropMatcher, IMatcher IntervalQualifierPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
            this.IntervalQualifierPropMatcher = IntervalQualifierPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SqlIntervalExpr)
            {
                var t = (SqlIntervalExpr)compound;
                IMatchResult res = new MatchResult(true);
                var resLocal = ExprPropMatcher.MatchCompound(t.Expr);
                // IntervalQualifier is only tried after Expr has matched. An Expr failure is
                // returned as it is.
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                resLocal = IntervalQualifierPropMatcher.MatchCompound(t.IntervalQualifier);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                return res;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Each IntervalQualifier match is found starting from one Expr alternative, so the results
        /// combine both properties consistently.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;
            if (compound is SqlIntervalExpr)
            {
                var t = (SqlIntervalExpr)compound;
                foreach (var x1 in ExprPropMatcher.MultiMatchCompound(t.Expr, ret, ctxt))
                {
                    ret = x1;
                    foreach (var x2 in IntervalQualifierPropMatcher.MultiMatchCompound(t.IntervalQualifier, ret, ctxt))
                    {
                        ret = x2;
                        yield return ret;
                    }
                }
            }
            yield break;
        }
        /// <summary>
        /// Writes the Expr clause and the IntervalQualifier clause joined by '&amp;', in the order
        /// they are matched.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlIntervalExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.IntervalQualifier` :");
            IntervalQualifierPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches SqlIsTrueFalsePredicate nodes on Predicand (a compound), the optional Not flag (an
    /// atom), and TrueFalse (an atom), in that order.
    /// </summary>
    public class SqlIsTrueFalsePredicateMatcher : BaseTypeMatcher
    {
        private IMatcher PredicandPropMatcher;
        /// <summary>
        /// Not is optional. When both sides have it, it is checked with the inner matcher's
        /// atom-matching calls, not the compound ones used for SetQuantifier.
        /// </summary>
        private OptionMatcher NotPropMatcher;
        private IMatcher TrueFalsePropMatcher;

        public SqlIsTrueFalsePredicateMatcher(IMatcher PredicandPropMatcher, OptionMatcher NotPropMatcher, IMatcher TrueFalsePropMatcher)
        {
            this.PredicandPropMatcher = PredicandPropMatcher;
            this.NotPropMatcher = NotPropMatcher;
            this.TrueFalsePropMatcher = TrueFalsePropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SqlIsTrueFalsePredicate)
            {
                var t = (SqlIsTrueFalsePredicate)compound;
                IMatchResult res = new MatchResult(true);
                var resLocal = PredicandPropMatcher.MatchCompound(t.Predicand);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                // Same four cases as for the optional quantifier above. For example, a node
                // without Not checked against a pattern that specifies Not fails, even if
                // TrueFalse would have matched.
                if (t.Not.HasValue && NotPropMatcher.Specified)
                    resLocal = NotPropMatcher.Matcher.MatchAtom(t.Not.Value);
                else if (!t.Not.HasValue && !NotPropMatcher.Specified)
                    resLocal = new MatchResult(true);
                else
                    resLocal = MatchResult.Fail;
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                resLocal = TrueFalsePropMatcher.MatchAtom(t.TrueFalse);
                if (!resLocal.Success) return resLocal;
                res = res.Combine(resLocal);
                return res;
            }
            return MatchResult.Fail;
        }
        /// <summary>
        /// Predicand alternatives come first, then the Not alternatives for each, then the
        /// TrueFalse alternatives for each of those. Every full combination is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var ret = currBs;
            if (compound is SqlIsTrueFalsePredicate)
            {
                var t = (SqlIsTrueFalsePredicate)compound;
                foreach (var x1 in PredicandPropMatcher.MultiMatchCompound(t.Predicand, ret, ctxt))
                {
                    ret = x1;
                    IEnumerable<IMatchResult> seq;
                    // This presence check does not depend on the Predicand bindings. A mismatch
                    // therefore ends the iterator at its first Predicand alternative with no
                    // results.
                    if (t.Not.HasValue && NotPropMatcher.Specified)
                        seq = NotPropMatcher.Matcher.MultiMatchAtom(t.Not.Value, ret, ctxt);
                    else if (!t.Not.HasValue && !NotPropMatcher.Specified)
                        seq = MatchResult.SingleElementSequence(ret);
                    else
                        yield break;
                    foreach (var x2 in seq)
                    {
                        ret = x2;
                        // TrueFalse is matched as an atom, starting from the bindings built up
                        // from Predicand and Not.
                        foreach (var x3 in TrueFalsePropMatcher.MultiMatchAtom(t.TrueFalse, ret, ctxt))
                        {
                            ret = x3;
                            yield return ret;
                        }
                    }
                }
            }
            yield break;
        }
        /// <summary>
        /// Writes three '&amp;'-joined clauses, Predicand, Not and TrueFalse, inside
        /// "(SqlIsTrueFalsePredicate _: (...))".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SqlIsTrueFalsePredicate _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Predicand` :");
            PredicandPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Not` :");
            NotPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TrueFalse` :");
            TrueFalsePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
