/*
 * Structural matchers for Scala syntax nodes. Each class first checks that a compound node is one
 * exact node type. It then checks that node's properties, in a fixed order, against sub-matchers
 * passed to its constructor. Match returns one combined result or the first failing sub-result.
 * MultiMatchCompound lazily lists every way the sub-matchers can succeed together, passing the
 * binding state from one property into the next so later properties build on earlier bindings.
 * GenerateMatchinePattern writes the same structure as a textual pattern, and an optional property
 * matches only when the node's value and the option matcher agree on presence.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

    /// <summary>
    /// Matches an SclDotIdTailExprDotId node by its NewLine punctuator sequence first and then its
    /// Id atom; both must succeed for the node to match.
    /// </summary>
    public class SclDotIdTailExprDotIdMatcher: BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher applied from index 0 to the node's whole NewLine sequence of
        /// punctuators.
        /// </summary>
        private ISeqMatcher<SclPunctuator> NewLinePropMatcher;
        private IMatcher IdPropMatcher;
        public SclDotIdTailExprDotIdMatcher(ISeqMatcher<SclPunctuator> NewLinePropMatcher, IMatcher IdPropMatcher):base()
        {
            this.NewLinePropMatcher = NewLinePropMatcher;
            this.IdPropMatcher = IdPropMatcher;
        }
        /// <summary>
        /// Single-result match: checks properties in declaration order and stops at the first
        /// failure, so later sub-matchers do not run once an earlier one has failed.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclDotIdTailExprDotId _n)
            {
                var result = new MatchResult(true);
                IMatchResult currentResult;
                currentResult = NewLinePropMatcher.Match(0, _n.NewLine);
                // The failing sub-result is returned as is rather than MatchResult.Fail, so what
                // that sub-matcher reported reaches the caller unchanged.
                if (!currentResult.Success) return currentResult;
                // Combine folds this sub-result into the accumulated result, which starts as new
                // MatchResult(true), so the final result carries the contributions of both
                // properties.
                result = result.Combine(currentResult);
                currentResult = IdPropMatcher.MatchAtom(_n.Id);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                return result;
            }
            // A node of any other type fails without consulting either sub-matcher.
            return MatchResult.Fail;
        }
        /// <summary>
        /// Backtracking enumeration: for each result the NewLine matcher yields from the incoming
        /// bindings, the Id matcher is tried with those bindings, and every Id success is yielded.
        /// With 2 NewLine results and 3 Id results for each, 6 results come out, and the first 3
        /// share the first NewLine binding. Because it uses yield, nothing is matched until the
        /// caller iterates, and a node of another type gives an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // curBs carries bindings forward; each loop level overwrites it with its current item
            // before descending, and the next outer iteration resets it, so leftover inner values
            // do not leak into a sibling branch.
            var curBs = currBs;
            if (compound is SclDotIdTailExprDotId _n){
                foreach(var item_1 in NewLinePropMatcher.MultiMatch(0, _n.NewLine, curBs, ctxt))
                {
                    curBs = item_1;
                    // This call reads curBs after it was set to item_1, so Id matching builds on
                    // that NewLine binding; it must stay after the assignment.
                    foreach(var item_2 in IdPropMatcher.MultiMatchAtom(_n.Id, curBs, ctxt))
                    {
                        curBs = item_2;
                        yield return curBs;
                    }
                }
            }
        }
        /// <summary>
        /// Appends a pattern of the form (SclDotIdTailExprDotId _: ((@`_.NewLine` :P1)&amp;(@`_.Id`
        /// :P2))), where P1 and P2 are whatever the two sub-matchers write; the surrounding
        /// parentheses must stay balanced around the inserted sub-patterns.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append($"SclDotIdTailExprDotId _");
            builder.Append(": (");
            builder.Append($"(");
            builder.Append($"@`_.NewLine` :");
            this.NewLinePropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            // & joins the property clauses, one clause per checked property, in the same order
            // Match checks them.
            builder.Append($"&");
            builder.Append($"(");
            builder.Append($"@`_.Id` :");
            this.IdPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($")");
            builder.Append($")");
        }
    }
    /// <summary>
    /// Matches an SclEnumeratorClauseBrace node through its single Enumerators property, matched as
    /// a compound; the node matches exactly when that property does.
    /// </summary>
    public class SclEnumeratorClauseBraceMatcher: BaseTypeMatcher
    {
        private IMatcher EnumeratorsPropMatcher;
        public SclEnumeratorClauseBraceMatcher(IMatcher EnumeratorsPropMatcher):base()
        {
            this.EnumeratorsPropMatcher = EnumeratorsPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclEnumeratorClauseBrace _n)
            {
                var result = new MatchResult(true);
                IMatchResult currentResult;
                // On success the sub-result is combined into the initial success, so whatever
                // Enumerators contributes is kept in the returned result.
                currentResult = EnumeratorsPropMatcher.MatchCompound(_n.Enumerators);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var curBs = currBs;
            if (compound is SclEnumeratorClauseBrace _n){
                // Each result from the Enumerators matcher is passed straight through, so this
                // yields as many results as that matcher, in its order.
                foreach(var item_1 in EnumeratorsPropMatcher.MultiMatchCompound(_n.Enumerators, curBs, ctxt))
                {
                    curBs = item_1;
                    yield return curBs;
                }
            }
        }
        /// <summary>
        /// Writes (SclEnumeratorClauseBrace _: ((@`_.Enumerators` :P))), with P supplied by the
        /// Enumerators matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append($"SclEnumeratorClauseBrace _");
            builder.Append(": (");
            builder.Append($"(");
            builder.Append($"@`_.Enumerators` :");
            this.EnumeratorsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($")");
            builder.Append($")");
        }
    }
    /// <summary>
    /// Same structure as the brace variant, but the type test accepts only SclEnumeratorClausePar,
    /// so a brace clause node fails here even if its enumerators are identical.
    /// </summary>
    public class SclEnumeratorClauseParMatcher: BaseTypeMatcher
    {
        private IMatcher EnumeratorsPropMatcher;
        public SclEnumeratorClauseParMatcher(IMatcher EnumeratorsPropMatcher):base()
        {
            this.EnumeratorsPropMatcher = EnumeratorsPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclEnumeratorClausePar _n)
            {
                var result = new MatchResult(true);
                IMatchResult currentResult;
                currentResult = EnumeratorsPropMatcher.MatchCompound(_n.Enumerators);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var curBs = currBs;
            if (compound is SclEnumeratorClausePar _n){
                // Pass-through enumeration: one output per result of the Enumerators matcher,
                // seeded with the incoming bindings.
                foreach(var item_1 in EnumeratorsPropMatcher.MultiMatchCompound(_n.Enumerators, curBs, ctxt))
                {
                    curBs = item_1;
                    yield return curBs;
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append($"SclEnumeratorClausePar _");
            builder.Append(": (");
            builder.Append($"(");
            builder.Append($"@`_.Enumerators` :");
            this.EnumeratorsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($")");
            builder.Append($")");
        }
    }
    /// <summary>
    /// Matches an SclForExpr1 node in three steps: EnumeratorClause as a compound, then the
    /// optional Yield as an atom, then Expr as a compound.
    /// </summary>
    public class SclForExpr1Matcher: BaseTypeMatcher
    {
        private IMatcher EnumeratorClausePropMatcher;
        /// <summary>
        /// Option wrapper for Yield: Specified says whether the pattern expects a Yield, and its
        /// Matcher is used only when both the pattern and the node have one.
        /// </summary>
        private OptionMatcher YieldPropMatcher;
        private IMatcher ExprPropMatcher;
        public SclForExpr1Matcher(IMatcher EnumeratorClausePropMatcher, OptionMatcher YieldPropMatcher, IMatcher ExprPropMatcher):base()
        {
            this.EnumeratorClausePropMatcher = EnumeratorClausePropMatcher;
            this.YieldPropMatcher = YieldPropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclForExpr1 _n)
            {
                var result = new MatchResult(true);
                IMatchResult currentResult;
                currentResult = EnumeratorClausePropMatcher.MatchCompound(_n.EnumeratorClause);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                // Presence rule for Yield: if the node has a value and the pattern is specified,
                // the inner matcher runs on the value; if both are absent, the step is a plain
                // success; if only one side is present, it fails. For example, a node with a Yield
                // checked against a pattern that leaves Yield unspecified fails here, even though
                // EnumeratorClause already matched.
                if (_n.Yield.HasValue && YieldPropMatcher.Specified)
                {
                    currentResult = YieldPropMatcher.Matcher.MatchAtom(_n.Yield.Value);
                }
                else if (!_n.Yield.HasValue && !YieldPropMatcher.Specified)
                {
                    currentResult = new MatchResult(true);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                currentResult = ExprPropMatcher.MatchCompound(_n.Expr);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var curBs = currBs;
            if (compound is SclForExpr1 _n){
                foreach(var item_1 in EnumeratorClausePropMatcher.MultiMatchCompound(_n.EnumeratorClause, curBs, ctxt))
                {
                    curBs = item_1;
                    // matchList holds the ways the Yield step can succeed under the current
                    // bindings; one of the three presence cases below fills it before Expr is
                    // tried.
                    IEnumerable<IMatchResult> matchList = null;
                    if (_n.Yield.HasValue && YieldPropMatcher.Specified)
                    {
                        matchList = YieldPropMatcher.Matcher.MultiMatchAtom(_n.Yield.Value, curBs, ctxt);
                    }
                    else if (!_n.Yield.HasValue && !YieldPropMatcher.Specified)
                    {
                        // When both Yield sides are absent, the current bindings pass through as a
                        // one-element sequence, so Expr still runs once per EnumeratorClause
                        // result.
                        matchList = MatchResult.SingleElementSequence(curBs);
                    }
                    else
                    {
                        // On a presence mismatch, break leaves the EnumeratorClause loop and the
                        // method ends. The mismatch does not depend on bindings, so it occurs on
                        // the first EnumeratorClause result and nothing is yielded.
                        break;
                    }
                    // Each Yield outcome then feeds the Expr matcher, giving one output per
                    // combination of EnumeratorClause, Yield and Expr results.
                    foreach(var item_2 in matchList)
                    {
                        curBs = item_2;
                        foreach(var item_3 in ExprPropMatcher.MultiMatchCompound(_n.Expr, curBs, ctxt))
                        {
                            curBs = item_3;
                            yield return curBs;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes three &amp;-joined clauses, for EnumeratorClause, Yield and Expr, inside
        /// (SclForExpr1 _: ( ... )).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append($"SclForExpr1 _");
            builder.Append(": (");
            builder.Append($"(");
            builder.Append($"@`_.EnumeratorClause` :");
            this.EnumeratorClausePropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($"&");
            builder.Append($"(");
            builder.Append($"@`_.Yield` :");
            // The Yield clause is written through the OptionMatcher whether or not the pattern
            // specifies it.
            this.YieldPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($"&");
            builder.Append($"(");
            builder.Append($"@`_.Expr` :");
            this.ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($")");
            builder.Append($")");
        }
    }
    /// <summary>
    /// Matches an SclElseClause node by its Semi atom first and then its Expr compound.
    /// </summary>
    public class SclElseClauseMatcher: BaseTypeMatcher
    {
        private IMatcher SemiPropMatcher;
        private IMatcher ExprPropMatcher;
        public SclElseClauseMatcher(IMatcher SemiPropMatcher, IMatcher ExprPropMatcher):base()
        {
            this.SemiPropMatcher = SemiPropMatcher;
            this.ExprPropMatcher = ExprPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclElseClause _n)
            {
                var result = new MatchResult(true);
                IMatchResult currentResult;
                // Semi is matched as an atom, not a compound, so the Semi sub-matcher is used
                // through its atom entry point.
                currentResult = SemiPropMatcher.MatchAtom(_n.Semi);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                currentResult = ExprPropMatcher.MatchCompound(_n.Expr);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var curBs = currBs;
            if (compound is SclElseClause _n){
                foreach(var item_1 in SemiPropMatcher.MultiMatchAtom(_n.Semi, curBs, ctxt))
                {
                    curBs = item_1;
                    // The Expr matcher runs once per Semi result and is seeded with that result's
                    // bindings.
                    foreach(var item_2 in ExprPropMatcher.MultiMatchCompound(_n.Expr, curBs, ctxt))
                    {
                        curBs = item_2;
                        yield return curBs;
                    }
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append($"SclElseClause _");
            builder.Append(": (");
            builder.Append($"(");
            builder.Append($"@`_.Semi` :");
            this.SemiPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($"&");
            builder.Append($"(");
            builder.Append($"@`_.Expr` :");
            this.ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($")");
            builder.Append($")");
        }
    }
    /// <summary>
    /// Matches an SclIfExpr1 node on four properties in order: ConditionExpr, ThenExpr, the
    /// optional Else and the TailExprs sequence. It is the only matcher here that combines an
    /// option property with a sequence property.
    /// </summary>
    public class SclIfExpr1Matcher: BaseTypeMatcher
    {
        private IMatcher ConditionExprPropMatcher;
        private IMatcher ThenExprPropMatcher;
        /// <summary>
        /// Else is optional on the node, and unlike Yield in the for matcher, its value is matched
        /// as a compound.
        /// </summary>
        private OptionMatcher ElsePropMatcher;
        /// <summary>
        /// Sequence matcher over the node's SclTailExpr list, started at index 0.
        /// </summary>
        private ISeqMatcher<SclTailExpr> TailExprsPropMatcher;
        public SclIfExpr1Matcher(IMatcher ConditionExprPropMatcher, IMatcher ThenExprPropMatcher, OptionMatcher ElsePropMatcher, ISeqMatcher<SclTailExpr> TailExprsPropMatcher):base()
        {
            this.ConditionExprPropMatcher = ConditionExprPropMatcher;
            this.ThenExprPropMatcher = ThenExprPropMatcher;
            this.ElsePropMatcher = ElsePropMatcher;
            this.TailExprsPropMatcher = TailExprsPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclIfExpr1 _n)
            {
                var result = new MatchResult(true);
                IMatchResult currentResult;
                currentResult = ConditionExprPropMatcher.MatchCompound(_n.ConditionExpr);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                currentResult = ThenExprPropMatcher.MatchCompound(_n.ThenExpr);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                // Same presence rule as for Yield: both present delegates to the inner matcher,
                // both absent succeeds, and any mismatch fails before TailExprs is examined.
                if (_n.Else.HasValue && ElsePropMatcher.Specified)
                {
                    currentResult = ElsePropMatcher.Matcher.MatchCompound(_n.Else.Value);
                }
                else if (!_n.Else.HasValue && !ElsePropMatcher.Specified)
                {
                    currentResult = new MatchResult(true);
                }
                else
                {
                    currentResult = MatchResult.Fail;
                }
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                // TailExprs is checked last, so a failure here is reported only after condition,
                // then-branch and Else have all matched.
                currentResult = TailExprsPropMatcher.Match(0, _n.TailExprs);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var curBs = currBs;
            if (compound is SclIfExpr1 _n){
                foreach(var item_1 in ConditionExprPropMatcher.MultiMatchCompound(_n.ConditionExpr, curBs, ctxt))
                {
                    curBs = item_1;
                    foreach(var item_2 in ThenExprPropMatcher.MultiMatchCompound(_n.ThenExpr, curBs, ctxt))
                    {
                        curBs = item_2;
                        // matchList gathers Else outcomes for the current ThenExpr bindings; when
                        // Else is absent on both sides, it holds just those bindings.
                        IEnumerable<IMatchResult> matchList = null;
                        if (_n.Else.HasValue && ElsePropMatcher.Specified)
                        {
                            matchList = ElsePropMatcher.Matcher.MultiMatchCompound(_n.Else.Value, curBs, ctxt);
                        }
                        else if (!_n.Else.HasValue && !ElsePropMatcher.Specified)
                        {
                            matchList = MatchResult.SingleElementSequence(curBs);
                        }
                        else
                        {
                            // yield break ends the whole enumeration on a presence mismatch.
                            // Because the mismatch ignores bindings, it happens on the first
                            // ThenExpr result and the sequence is empty.
                            yield break;
                        }
                        foreach(var item_3 in matchList)
                        {
                            curBs = item_3;
                            // The innermost level matches TailExprs from index 0 with bindings
                            // built up from all three earlier properties, and each success is
                            // yielded. For example, 1 condition result, 2 then results, 1 Else
                            // result and 2 tail results give 4 outputs.
                            foreach(var item_4 in TailExprsPropMatcher.MultiMatch(0, _n.TailExprs, curBs, ctxt))
                            {
                                curBs = item_4;
                                yield return curBs;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes four &amp;-joined clauses, for ConditionExpr, ThenExpr, Else and TailExprs,
        /// inside (SclIfExpr1 _: ( ... )), in the order Match uses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append($"SclIfExpr1 _");
            builder.Append(": (");
            builder.Append($"(");
            builder.Append($"@`_.ConditionExpr` :");
            this.ConditionExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($"&");
            builder.Append($"(");
            builder.Append($"@`_.ThenExpr` :");
            this.ThenExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($"&");
            builder.Append($"(");
            // The Else clause is written through the OptionMatcher whether or not the pattern
            // specifies it.
            builder.Append($"@`_.Else` :");
            this.ElsePropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($"&");
            builder.Append($"(");
            builder.Append($"@`_.TailExprs` :");
            this.TailExprsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($")");
            builder.Append($")");
        }
    }
    /// <summary>
    /// Matches an SclExpr1PostfixAscription node by PostfixExpr first and then Ascription, both as
    /// compounds; a plain SclExpr1PostfixExpr node fails the type test here.
    /// </summary>
    public class SclExpr1PostfixAscriptionMatcher: BaseTypeMatcher
    {
        private IMatcher PostfixExprPropMatcher;
        private IMatcher AscriptionPropMatcher;
        public SclExpr1PostfixAscriptionMatcher(IMatcher PostfixExprPropMatcher, IMatcher AscriptionPropMatcher):base()
        {
            this.PostfixExprPropMatcher = PostfixExprPropMatcher;
            this.AscriptionPropMatcher = AscriptionPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclExpr1PostfixAscription _n)
            {
                var result = new MatchResult(true);
                IMatchResult currentResult;
                currentResult = PostfixExprPropMatcher.MatchCompound(_n.PostfixExpr);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                currentResult = AscriptionPropMatcher.MatchCompound(_n.Ascription);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var curBs = currBs;
            if (compound is SclExpr1PostfixAscription _n){
                foreach(var item_1 in PostfixExprPropMatcher.MultiMatchCompound(_n.PostfixExpr, curBs, ctxt))
                {
                    curBs = item_1;
                    // Ascription is tried once per PostfixExpr result, so its bindings build on
                    // those of the expression.
                    foreach(var item_2 in AscriptionPropMatcher.MultiMatchCompound(_n.Ascription, curBs, ctxt))
                    {
                        curBs = item_2;
                        yield return curBs;
                    }
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append($"SclExpr1PostfixAscription _");
            builder.Append(": (");
            builder.Append($"(");
            builder.Append($"@`_.PostfixExpr` :");
            this.PostfixExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($"&");
            builder.Append($"(");
            builder.Append($"@`_.Ascription` :");
            this.AscriptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($")");
            builder.Append($")");
        }
    }
    /// <summary>
    /// Matches an SclExpr1PostfixExpr node by its PostfixExpr alone; the outcome is the PostfixExpr
    /// matcher's result combined into a fresh success.
    /// </summary>
    public class SclExpr1PostfixExprMatcher: BaseTypeMatcher
    {
        private IMatcher PostfixExprPropMatcher;
        public SclExpr1PostfixExprMatcher(IMatcher PostfixExprPropMatcher):base()
        {
            this.PostfixExprPropMatcher = PostfixExprPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclExpr1PostfixExpr _n)
            {
                var result = new MatchResult(true);
                IMatchResult currentResult;
                currentResult = PostfixExprPropMatcher.MatchCompound(_n.PostfixExpr);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var curBs = currBs;
            if (compound is SclExpr1PostfixExpr _n){
                // One output per PostfixExpr result, in that matcher's order.
                foreach(var item_1 in PostfixExprPropMatcher.MultiMatchCompound(_n.PostfixExpr, curBs, ctxt))
                {
                    curBs = item_1;
                    yield return curBs;
                }
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append($"SclExpr1PostfixExpr _");
            builder.Append(": (");
            builder.Append($"(");
            builder.Append($"@`_.PostfixExpr` :");
            this.PostfixExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($")");
            builder.Append($")");
        }
    }
    /// <summary>
    /// Matches an SclExpr1PostfixMatch node by PostfixExpr and then CaseClauses, both as compounds.
    /// </summary>
    public class SclExpr1PostfixMatchMatcher: BaseTypeMatcher
    {
        private IMatcher PostfixExprPropMatcher;
        private IMatcher CaseClausesPropMatcher;
        public SclExpr1PostfixMatchMatcher(IMatcher PostfixExprPropMatcher, IMatcher CaseClausesPropMatcher):base()
        {
            this.PostfixExprPropMatcher = PostfixExprPropMatcher;
            this.CaseClausesPropMatcher = CaseClausesPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is SclExpr1PostfixMatch _n)
            {
                var result = new MatchResult(true);
                IMatchResult currentResult;
                currentResult = PostfixExprPropMatcher.MatchCompound(_n.PostfixExpr);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                // CaseClauses is matched as a single compound rather than through a sequence
                // matcher, so any per-clause matching is left to the supplied matcher.
                currentResult = CaseClausesPropMatcher.MatchCompound(_n.CaseClauses);
                if (!currentResult.Success) return currentResult;
                result = result.Combine(currentResult);
                return result;
            }
            return MatchResult.Fail;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var curBs = currBs;
            if (compound is SclExpr1PostfixMatch _n){
                foreach(var item_1 in PostfixExprPropMatcher.MultiMatchCompound(_n.PostfixExpr, curBs, ctxt))
                {
                    curBs = item_1;
                    // CaseClauses is enumerated under the bindings of each PostfixExpr result.
                    foreach(var item_2 in CaseClausesPropMatcher.MultiMatchCompound(_n.CaseClauses, curBs, ctxt))
                    {
                        curBs = item_2;
                        yield return curBs;
                    }
                }
            }
        }
        /// <summary>
        /// Writes (SclExpr1PostfixMatch _: ((@`_.PostfixExpr` :P1)&amp;(@`_.CaseClauses` :P2))),
        /// keeping the property order that Match uses.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append($"SclExpr1PostfixMatch _");
            builder.Append(": (");
            builder.Append($"(");
            builder.Append($"@`_.PostfixExpr` :");
            this.PostfixExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($"&");
            builder.Append($"(");
            builder.Append($"@`_.CaseClauses` :");
            this.CaseClausesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append($")");
            builder.Append($")");
            builder.Append($")");
        }
    }
    }
}
