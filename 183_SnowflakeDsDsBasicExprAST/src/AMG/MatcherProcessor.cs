/*
 * Builds matchers for the expression-language syntax tree from a sample node, then uses them to
 * test other nodes against that sample. The constructor fills the inherited functions table with
 * one Prepare method per node kind. Each Prepare method casts the pattern node, asks base-class
 * helpers for matchers of its properties, and passes those to the shared Factory, which creates
 * one of the nested matcher classes. Each nested matcher has three methods. Match returns a single
 * result and stops at the first failing property. MultiMatchCompound lazily lists every
 * combination of bindings, property by property. GenerateMatchinePattern writes the matcher out as
 * pattern text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.Ds.DsBasicExpr.AST.AMG;

/// <summary>
/// The class is abstract, so it is used through a subclass. Its Prepare methods are virtual, so a
/// subclass can change how one node kind becomes a matcher while the others stay as they are.
/// Code-coverage tools skip this class.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class MatcherProcessor : BaseMatcherProcessor
{
    /// <summary>
    /// Every matcher returned by the Prepare methods is created through this factory. It is a
    /// public field that can be reassigned, so a different factory can supply other matcher types.
    /// Assign it before preparing anything, because matchers already built keep what the old
    /// factory produced.
    /// </summary>
    public ASTMatcherFactory Factory = new ASTMatcherFactory();

    public MatcherProcessor()
    {
        // The table has 21 slots, indexed by the DsBasicExprConstants node-kind values. Each
        // constant used below must be less than 21, or building the processor throws
        // IndexOutOfRangeException. The constructor makes 15 assignments; any slot it does not
        // assign stays null.
        functions = new Func<ICompound, IPrepareContext, IMatcher>[21];
        // Each method group becomes a delegate bound to this instance. Because the methods are
        // virtual, the stored delegate calls a subclass override when one exists.
        functions[DsBasicExprConstants.Prog] = PrepareProgMatcher;
        functions[DsBasicExprConstants.AtVariable] = PrepareAtVariableMatcher;
        functions[DsBasicExprConstants.BinaryExpr] = PrepareBinaryExprMatcher;
        functions[DsBasicExprConstants.Call] = PrepareCallMatcher;
        functions[DsBasicExprConstants.DynArrayAccess] = PrepareDynArrayAccessMatcher;
        functions[DsBasicExprConstants.IdentRef] = PrepareIdentRefMatcher;
        functions[DsBasicExprConstants.IfExpression] = PrepareIfExpressionMatcher;
        functions[DsBasicExprConstants.KeywordBinaryExpr] = PrepareKeywordBinaryExprMatcher;
        functions[DsBasicExprConstants.LiteralExpr] = PrepareLiteralExprMatcher;
        functions[DsBasicExprConstants.MatchExpr] = PrepareMatchExprMatcher;
        functions[DsBasicExprConstants.NestedExpr] = PrepareNestedExprMatcher;
        functions[DsBasicExprConstants.Not] = PrepareNotMatcher;
        functions[DsBasicExprConstants.NullPredicate] = PrepareNullPredicateMatcher;
        functions[DsBasicExprConstants.SubstringAccess] = PrepareSubstringAccessMatcher;
        functions[DsBasicExprConstants.UnaryExpr] = PrepareUnaryExprMatcher;
    }

    /// <summary>
    /// The pattern node is cast to a program node, and a node of any other type throws
    /// InvalidCastException. The table must therefore send only program nodes here. The Exprs list
    /// becomes a sequence matcher, which the factory wraps.
    /// </summary>
    public virtual IMatcher PrepareProgMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprProg)xP;
        return Factory.CreateDsBasicExprProgMatcher(
            PrepareCompoundSequenceTypeMatcher(p.Exprs, ctxt)
        );
    }

    /// <summary>
    /// Matches a program node by its Exprs list alone, using the sequence matcher built from the
    /// pattern's own list.
    /// </summary>
    public class DsBasicExprProgMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The sequence matcher for the Exprs list, fixed at construction.
        /// </summary>
        private ISeqMatcher<DsBasicExprExpression> ExprsPropMatcher;

        public DsBasicExprProgMatcher(ISeqMatcher<DsBasicExprExpression> ExprsPropMatcher)
        {
            this.ExprsPropMatcher = ExprsPropMatcher;
        }

        /// <summary>
        /// A node of another type returns MatchResult.Fail. Otherwise the result starts as an empty
        /// success and absorbs the list's result through Combine. A failing list result is returned
        /// as it is, not replaced by Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprProg)
            {
                var p = new MatchResult(true);
                // Index 0 makes the sequence matcher start at the first element of the list.
                var r = ExprsPropMatcher.Match(0, ((DsBasicExprProg)compound).Exprs);
                if (!r.Success) return r;
                p = p.Combine(r);
                return p;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// This is a lazy iterator, so nothing runs until the caller enumerates it. Starting from
        /// the bindings in currBs, it yields one result for each way the Exprs list can match. A
        /// node of another type yields an empty sequence rather than a failure value.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprProg)
            {
                foreach (var item0 in ExprsPropMatcher.MultiMatch(0, ((DsBasicExprProg)compound).Exprs, mbs, ctxt))
                {
                    mbs = item0;
                    yield return mbs;
                }
            }
        }

        /// <summary>
        /// Writes the matcher as text. If the list matcher prints L, the output is (DsBasicExprProg
        /// _: ((@`_.Exprs` :L))). The three closing parentheses balance the three opened before the
        /// property.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprProg _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Exprs` :");
            ExprsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Name is an atom, so it gets an atom-value matcher rather than a type matcher.
    /// PrepareAtomValueMatcher decides how values are compared.
    /// </summary>
    public virtual IMatcher PrepareAtVariableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprAtVariable)xP;
        return Factory.CreateDsBasicExprAtVariableMatcher(
            PrepareAtomValueMatcher(p.Name, ctxt)
        );
    }

    /// <summary>
    /// Matches an at-variable node by its Name atom only.
    /// </summary>
    public class DsBasicExprAtVariableMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The atom matcher for Name, fixed at construction.
        /// </summary>
        private IMatcher NamePropMatcher;

        public DsBasicExprAtVariableMatcher(IMatcher NamePropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
        }

        /// <summary>
        /// Type test first, then the atom check. The atom matcher's failure result is passed
        /// straight back to the caller.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprAtVariable)
            {
                var p = new MatchResult(true);
                // MatchAtom is used, not MatchCompound, because Name is a plain value and not a
                // child node.
                var r = NamePropMatcher.MatchAtom(((DsBasicExprAtVariable)compound).Name);
                if (!r.Success) return r;
                p = p.Combine(r);
                return p;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields nothing for a node of another type. Otherwise it yields each binding set the name
        /// matcher produces from currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprAtVariable)
            {
                // No further property follows, so each binding set from the name matcher is
                // yielded unchanged.
                foreach (var item0 in NamePropMatcher.MultiMatchAtom(((DsBasicExprAtVariable)compound).Name, mbs, ctxt))
                {
                    mbs = item0;
                    yield return mbs;
                }
            }
        }

        /// <summary>
        /// The output has the form (DsBasicExprAtVariable _: ((@`_.Name` :N))), where N is the name
        /// matcher's own text.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprAtVariable _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Both operands are child nodes, so each gets a type matcher that dispatches on the child's
    /// own node kind. Only Left and Right are checked; any other property of a binary expression
    /// plays no part in matching.
    /// </summary>
    public virtual IMatcher PrepareBinaryExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprBinaryExpr)xP;
        return Factory.CreateDsBasicExprBinaryExprMatcher(
            PrepareTypeMatcher(p.Left, ctxt),
            PrepareTypeMatcher(p.Right, ctxt)
        );
    }

    public class DsBasicExprBinaryExprMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// The matcher for the left operand, tried before RightPropMatcher in every method.
        /// </summary>
        private IMatcher LeftPropMatcher;

        private IMatcher RightPropMatcher;

        public DsBasicExprBinaryExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }

        /// <summary>
        /// Left is matched before Right. If Left fails, its result is returned and Right is never
        /// tried. On success, p holds the combined bindings of both sides.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprBinaryExpr)
            {
                var p = new MatchResult(true);
                var r0 = LeftPropMatcher.MatchCompound(((DsBasicExprBinaryExpr)compound).Left);
                if (!r0.Success) return r0;
                p = p.Combine(r0);
                var r1 = RightPropMatcher.MatchCompound(((DsBasicExprBinaryExpr)compound).Right);
                if (!r1.Success) return r1;
                p = p.Combine(r1);
                return p;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields nothing for a node of another type, so the caller sees no match instead of an
        /// error.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprBinaryExpr)
            {
                // The nested loops form a backtracking search. For each way Left matches, Right is
                // matched starting from the bindings Left produced, so a variable bound on the
                // left also constrains the right. With 2 left results and 3 right results for
                // each, 6 results are yielded.
                foreach (var item0 in LeftPropMatcher.MultiMatchCompound(((DsBasicExprBinaryExpr)compound).Left, mbs, ctxt))
                {
                    mbs = item0;
                    foreach (var item1 in RightPropMatcher.MultiMatchCompound(((DsBasicExprBinaryExpr)compound).Right, mbs, ctxt))
                    {
                        // mbs is overwritten inside the inner loop. The next outer pass resets it
                        // from item0, and the inner call already took its input when it started,
                        // so each Right search begins from its own Left binding.
                        mbs = item1;
                        yield return mbs;
                    }
                }
            }
        }

        /// <summary>
        /// Child patterns are joined with &amp;. If the child matchers print L and R, the output is
        /// (DsBasicExprBinaryExpr _: ((@`_.Left` :L)&amp;(@`_.Right` :R))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprBinaryExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// FunctionName is matched as an atom, and Args as a sequence of expressions starting at index
    /// 0.
    /// </summary>
    public virtual IMatcher PrepareCallMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprCall)xP;
        return Factory.CreateDsBasicExprCallMatcher(
            PrepareAtomValueMatcher(p.FunctionName, ctxt),
            PrepareCompoundSequenceTypeMatcher(p.Args, ctxt)
        );
    }

    /// <summary>
    /// Matches a call node by its name and its argument list, in that order.
    /// </summary>
    public class DsBasicExprCallMatcher : BaseTypeMatcher
    {
        private IMatcher FunctionNamePropMatcher;

        /// <summary>
        /// The sequence matcher for the argument list, built from the pattern's Args.
        /// </summary>
        private ISeqMatcher<DsBasicExprExpression> ArgsPropMatcher;

        public DsBasicExprCallMatcher(IMatcher FunctionNamePropMatcher, ISeqMatcher<DsBasicExprExpression> ArgsPropMatcher)
        {
            this.FunctionNamePropMatcher = FunctionNamePropMatcher;
            this.ArgsPropMatcher = ArgsPropMatcher;
        }

        /// <summary>
        /// The name is checked before the arguments, so a wrong name fails without walking the
        /// argument list. A failing list result is returned unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprCall)
            {
                var p = new MatchResult(true);
                var r0 = FunctionNamePropMatcher.MatchAtom(((DsBasicExprCall)compound).FunctionName);
                if (!r0.Success) return r0;
                p = p.Combine(r0);
                var r1 = ArgsPropMatcher.Match(0, ((DsBasicExprCall)compound).Args);
                if (!r1.Success) return r1;
                p = p.Combine(r1);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprCall)
            {
                // For every binding from the name, every way the argument list matches from that
                // binding is yielded. The count is the sum, over name bindings, of the list
                // matches for each.
                foreach (var item0 in FunctionNamePropMatcher.MultiMatchAtom(((DsBasicExprCall)compound).FunctionName, mbs, ctxt))
                {
                    mbs = item0;
                    foreach (var item1 in ArgsPropMatcher.MultiMatch(0, ((DsBasicExprCall)compound).Args, mbs, ctxt))
                    {
                        mbs = item1;
                        yield return mbs;
                    }
                }
            }
        }

        /// <summary>
        /// Same layout as the binary matcher, with FunctionName in the first part and Args after
        /// the &amp;.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprCall _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.FunctionName` :");
            FunctionNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Args` :");
            ArgsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Array is a single child node and Indices is a list. The list matcher starts at index 0 in
    /// both Match and MultiMatchCompound.
    /// </summary>
    public virtual IMatcher PrepareDynArrayAccessMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprDynArrayAccess)xP;
        return Factory.CreateDsBasicExprDynArrayAccessMatcher(
            PrepareTypeMatcher(p.Array, ctxt),
            PrepareCompoundSequenceTypeMatcher(p.Indices, ctxt)
        );
    }

    /// <summary>
    /// Matches a dynamic array access node by its Array child and its Indices list.
    /// </summary>
    public class DsBasicExprDynArrayAccessMatcher : BaseTypeMatcher
    {
        private IMatcher ArrayPropMatcher;

        private ISeqMatcher<DsBasicExprExpression> IndicesPropMatcher;

        public DsBasicExprDynArrayAccessMatcher(IMatcher ArrayPropMatcher, ISeqMatcher<DsBasicExprExpression> IndicesPropMatcher)
        {
            this.ArrayPropMatcher = ArrayPropMatcher;
            this.IndicesPropMatcher = IndicesPropMatcher;
        }

        /// <summary>
        /// Returns the first failing property result, or a success that combines the results for
        /// Array and Indices.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprDynArrayAccess)
            {
                var p = new MatchResult(true);
                var r0 = ArrayPropMatcher.MatchCompound(((DsBasicExprDynArrayAccess)compound).Array);
                if (!r0.Success) return r0;
                p = p.Combine(r0);
                var r1 = IndicesPropMatcher.Match(0, ((DsBasicExprDynArrayAccess)compound).Indices);
                if (!r1.Success) return r1;
                p = p.Combine(r1);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprDynArrayAccess)
            {
                // Each binding from the Array child becomes the starting point for matching the
                // Indices list, so the results follow the same nested, backtracking order as in
                // the call matcher.
                foreach (var item0 in ArrayPropMatcher.MultiMatchCompound(((DsBasicExprDynArrayAccess)compound).Array, mbs, ctxt))
                {
                    mbs = item0;
                    foreach (var item1 in IndicesPropMatcher.MultiMatch(0, ((DsBasicExprDynArrayAccess)compound).Indices, mbs, ctxt))
                    {
                        mbs = item1;
                        yield return mbs;
                    }
                }
            }
        }

        /// <summary>
        /// The output has the form (DsBasicExprDynArrayAccess _: ((@`_.Array` :A)&amp;(@`_.Indices`
        /// :I))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprDynArrayAccess _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Array` :");
            ArrayPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Indices` :");
            IndicesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// As with the at-variable case, an identifier reference is matched only by its atom Id.
    /// </summary>
    public virtual IMatcher PrepareIdentRefMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprIdentRef)xP;
        return Factory.CreateDsBasicExprIdentRefMatcher(
            PrepareAtomValueMatcher(p.Id, ctxt)
        );
    }

    /// <summary>
    /// Matches an identifier reference node by its Id atom.
    /// </summary>
    public class DsBasicExprIdentRefMatcher : BaseTypeMatcher
    {
        private IMatcher IdPropMatcher;

        public DsBasicExprIdentRefMatcher(IMatcher IdPropMatcher)
        {
            this.IdPropMatcher = IdPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprIdentRef)
            {
                var p = new MatchResult(true);
                // On a mismatch the atom matcher's own result is returned, so callers see that
                // result rather than MatchResult.Fail.
                var r = IdPropMatcher.MatchAtom(((DsBasicExprIdentRef)compound).Id);
                if (!r.Success) return r;
                p = p.Combine(r);
                return p;
            }
            return MatchResult.Fail;
        }

        /// <summary>
        /// Yields the bindings from the Id matcher, starting at currBs. A node of another type
        /// yields an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprIdentRef)
            {
                foreach (var item0 in IdPropMatcher.MultiMatchAtom(((DsBasicExprIdentRef)compound).Id, mbs, ctxt))
                {
                    mbs = item0;
                    yield return mbs;
                }
            }
        }

        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprIdentRef _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Id` :");
            IdPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// All three parts are child nodes, each given a type matcher. Every method checks them in the
    /// order Condition, ThenExpr, ElseExpr.
    /// </summary>
    public virtual IMatcher PrepareIfExpressionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprIfExpression)xP;
        return Factory.CreateDsBasicExprIfExpressionMatcher(
            PrepareTypeMatcher(p.Condition, ctxt),
            PrepareTypeMatcher(p.ThenExpr, ctxt),
            PrepareTypeMatcher(p.ElseExpr, ctxt)
        );
    }

    /// <summary>
    /// Matches an if-expression node by its condition and both branches.
    /// </summary>
    public class DsBasicExprIfExpressionMatcher : BaseTypeMatcher
    {
        private IMatcher ConditionPropMatcher;

        private IMatcher ThenExprPropMatcher;

        private IMatcher ElseExprPropMatcher;

        public DsBasicExprIfExpressionMatcher(IMatcher ConditionPropMatcher, IMatcher ThenExprPropMatcher, IMatcher ElseExprPropMatcher)
        {
            this.ConditionPropMatcher = ConditionPropMatcher;
            this.ThenExprPropMatcher = ThenExprPropMatcher;
            this.ElseExprPropMatcher = ElseExprPropMatcher;
        }

        /// <summary>
        /// Matching stops at the first failing part, so ElseExpr is examined only when Condition
        /// and ThenExpr both match.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprIfExpression)
            {
                var p = new MatchResult(true);
                var r0 = ConditionPropMatcher.MatchCompound(((DsBasicExprIfExpression)compound).Condition);
                if (!r0.Success) return r0;
                p = p.Combine(r0);
                var r1 = ThenExprPropMatcher.MatchCompound(((DsBasicExprIfExpression)compound).ThenExpr);
                if (!r1.Success) return r1;
                p = p.Combine(r1);
                var r2 = ElseExprPropMatcher.MatchCompound(((DsBasicExprIfExpression)compound).ElseExpr);
                if (!r2.Success) return r2;
                p = p.Combine(r2);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprIfExpression)
            {
                // Three nested loops. For each Condition binding and each ThenExpr binding built
                // on it, every ElseExpr match from there is yielded. Example: 1 condition result,
                // 2 then results, and 1 else result for each gives 2 results. A part with no match
                // on a path adds nothing, and the search returns to the enclosing loop.
                foreach (var item0 in ConditionPropMatcher.MultiMatchCompound(((DsBasicExprIfExpression)compound).Condition, mbs, ctxt))
                {
                    mbs = item0;
                    foreach (var item1 in ThenExprPropMatcher.MultiMatchCompound(((DsBasicExprIfExpression)compound).ThenExpr, mbs, ctxt))
                    {
                        mbs = item1;
                        foreach (var item2 in ElseExprPropMatcher.MultiMatchCompound(((DsBasicExprIfExpression)compound).ElseExpr, mbs, ctxt))
                        {
                            mbs = item2;
                            yield return mbs;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Three parts joined by &amp;: (DsBasicExprIfExpression _: ((@`_.Condition`
        /// :C)&amp;(@`_.ThenExpr` :T)&amp;(@`_.ElseExpr` :E))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprIfExpression _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Condition` :");
            ConditionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ThenExpr` :");
            ThenExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ElseExpr` :");
            ElseExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Built the same way as the binary-expression matcher, but the factory produces a separate
    /// matcher class whose type test accepts keyword binary nodes.
    /// </summary>
    public virtual IMatcher PrepareKeywordBinaryExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprKeywordBinaryExpr)xP;
        return Factory.CreateDsBasicExprKeywordBinaryExprMatcher(
            PrepareTypeMatcher(p.Left, ctxt),
            PrepareTypeMatcher(p.Right, ctxt)
        );
    }

    /// <summary>
    /// Matches a keyword binary node by its Left and Right operands only.
    /// </summary>
    public class DsBasicExprKeywordBinaryExprMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;

        private IMatcher RightPropMatcher;

        public DsBasicExprKeywordBinaryExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }

        /// <summary>
        /// A node that fails the is test fails before its operands are looked at. Otherwise Left is
        /// checked before Right, and the first failing result is returned.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprKeywordBinaryExpr)
            {
                var p = new MatchResult(true);
                var r0 = LeftPropMatcher.MatchCompound(((DsBasicExprKeywordBinaryExpr)compound).Left);
                if (!r0.Success) return r0;
                p = p.Combine(r0);
                var r1 = RightPropMatcher.MatchCompound(((DsBasicExprKeywordBinaryExpr)compound).Right);
                if (!r1.Success) return r1;
                p = p.Combine(r1);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprKeywordBinaryExpr)
            {
                // For each way Left matches, every way Right matches from the bindings Left
                // produced is yielded.
                foreach (var item0 in LeftPropMatcher.MultiMatchCompound(((DsBasicExprKeywordBinaryExpr)compound).Left, mbs, ctxt))
                {
                    mbs = item0;
                    foreach (var item1 in RightPropMatcher.MultiMatchCompound(((DsBasicExprKeywordBinaryExpr)compound).Right, mbs, ctxt))
                    {
                        mbs = item1;
                        yield return mbs;
                    }
                }
            }
        }

        /// <summary>
        /// The output has the form (DsBasicExprKeywordBinaryExpr _: ((@`_.Left` :L)&amp;(@`_.Right`
        /// :R))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprKeywordBinaryExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// The literal's Value is compared as an atom, using the matcher prepared from the pattern's
    /// own value.
    /// </summary>
    public virtual IMatcher PrepareLiteralExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprLiteralExpr)xP;
        return Factory.CreateDsBasicExprLiteralExprMatcher(
            PrepareAtomValueMatcher(p.Value, ctxt)
        );
    }

    /// <summary>
    /// Matches a literal node by its Value atom.
    /// </summary>
    public class DsBasicExprLiteralExprMatcher : BaseTypeMatcher
    {
        private IMatcher ValuePropMatcher;

        public DsBasicExprLiteralExprMatcher(IMatcher ValuePropMatcher)
        {
            this.ValuePropMatcher = ValuePropMatcher;
        }

        /// <summary>
        /// Fails for other node types. Otherwise it returns the atom result, combined into an empty
        /// success when it matched.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprLiteralExpr)
            {
                var p = new MatchResult(true);
                var r = ValuePropMatcher.MatchAtom(((DsBasicExprLiteralExpr)compound).Value);
                if (!r.Success) return r;
                p = p.Combine(r);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprLiteralExpr)
            {
                // Each binding the value matcher yields from currBs is passed on unchanged.
                foreach (var item0 in ValuePropMatcher.MultiMatchAtom(((DsBasicExprLiteralExpr)compound).Value, mbs, ctxt))
                {
                    mbs = item0;
                    yield return mbs;
                }
            }
        }

        /// <summary>
        /// The output has the form (DsBasicExprLiteralExpr _: ((@`_.Value` :V))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprLiteralExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Value` :");
            ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Pattern is prepared with PrepareTypeMatcher, the same as Left, so it is matched as an
    /// ordinary child node.
    /// </summary>
    public virtual IMatcher PrepareMatchExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprMatchExpr)xP;
        return Factory.CreateDsBasicExprMatchExprMatcher(
            PrepareTypeMatcher(p.Left, ctxt),
            PrepareTypeMatcher(p.Pattern, ctxt)
        );
    }

    /// <summary>
    /// Matches a match-expression node by its Left child and its Pattern child.
    /// </summary>
    public class DsBasicExprMatchExprMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;

        private IMatcher PatternPropMatcher;

        public DsBasicExprMatchExprMatcher(IMatcher LeftPropMatcher, IMatcher PatternPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.PatternPropMatcher = PatternPropMatcher;
        }

        /// <summary>
        /// Left is checked first. If it fails, Pattern is never examined and Left's failure result
        /// is returned.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprMatchExpr)
            {
                var p = new MatchResult(true);
                var r0 = LeftPropMatcher.MatchCompound(((DsBasicExprMatchExpr)compound).Left);
                if (!r0.Success) return r0;
                p = p.Combine(r0);
                var r1 = PatternPropMatcher.MatchCompound(((DsBasicExprMatchExpr)compound).Pattern);
                if (!r1.Success) return r1;
                p = p.Combine(r1);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprMatchExpr)
            {
                // Pattern is matched from each binding Left yields, so bindings from Left carry
                // over into Pattern.
                foreach (var item0 in LeftPropMatcher.MultiMatchCompound(((DsBasicExprMatchExpr)compound).Left, mbs, ctxt))
                {
                    mbs = item0;
                    foreach (var item1 in PatternPropMatcher.MultiMatchCompound(((DsBasicExprMatchExpr)compound).Pattern, mbs, ctxt))
                    {
                        mbs = item1;
                        yield return mbs;
                    }
                }
            }
        }

        /// <summary>
        /// The output has the form (DsBasicExprMatchExpr _: ((@`_.Left` :L)&amp;(@`_.Pattern`
        /// :P))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprMatchExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Pattern` :");
            PatternPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// The single Expr child gets a type matcher. A target must itself be a nested-expression node
    /// to match; a bare child of another kind fails the type test.
    /// </summary>
    public virtual IMatcher PrepareNestedExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprNestedExpr)xP;
        return Factory.CreateDsBasicExprNestedExprMatcher(
            PrepareTypeMatcher(p.Expr, ctxt)
        );
    }

    /// <summary>
    /// Matches a nested-expression node through its one child, Expr.
    /// </summary>
    public class DsBasicExprNestedExprMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;

        public DsBasicExprNestedExprMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }

        /// <summary>
        /// Returns the child's own failure result, or a success that combines the child's bindings.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprNestedExpr)
            {
                var p = new MatchResult(true);
                var r = ExprPropMatcher.MatchCompound(((DsBasicExprNestedExpr)compound).Expr);
                if (!r.Success) return r;
                p = p.Combine(r);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprNestedExpr)
            {
                // Yields the child matcher's bindings, starting from currBs.
                foreach (var item0 in ExprPropMatcher.MultiMatchCompound(((DsBasicExprNestedExpr)compound).Expr, mbs, ctxt))
                {
                    mbs = item0;
                    yield return mbs;
                }
            }
        }

        /// <summary>
        /// The output has the form (DsBasicExprNestedExpr _: ((@`_.Expr` :E))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprNestedExpr _");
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
    /// As with the nested expression, only the Expr child is passed to a type matcher.
    /// </summary>
    public virtual IMatcher PrepareNotMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprNot)xP;
        return Factory.CreateDsBasicExprNotMatcher(
            PrepareTypeMatcher(p.Expr, ctxt)
        );
    }

    /// <summary>
    /// Matches a not node through its single Expr child.
    /// </summary>
    public class DsBasicExprNotMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;

        public DsBasicExprNotMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }

        /// <summary>
        /// A node that is not a not node returns MatchResult.Fail. Otherwise the child's result is
        /// returned, combined into an empty success when it matched.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprNot)
            {
                var p = new MatchResult(true);
                var r = ExprPropMatcher.MatchCompound(((DsBasicExprNot)compound).Expr);
                if (!r.Success) return r;
                p = p.Combine(r);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprNot)
            {
                // Yields each binding set the child matcher produces, starting from currBs.
                foreach (var item0 in ExprPropMatcher.MultiMatchCompound(((DsBasicExprNot)compound).Expr, mbs, ctxt))
                {
                    mbs = item0;
                    yield return mbs;
                }
            }
        }

        /// <summary>
        /// The output has the form (DsBasicExprNot _: ((@`_.Expr` :E))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprNot _");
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
    /// Not is a nullable value. If the pattern has a value, the option is built around an atom
    /// matcher for it; if not, null is passed as the inner matcher. Match and MultiMatchCompound
    /// read the inner matcher only when Specified is true.
    /// </summary>
    public virtual IMatcher PrepareNullPredicateMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprNullPredicate)xP;
        return Factory.CreateDsBasicExprNullPredicateMatcher(
            PrepareTypeMatcher(p.Expr, ctxt),
            PrepareOptionTypeMatcher(
                false,
                p.Not.HasValue ?
                    PrepareAtomValueMatcher(p.Not.Value, ctxt) :
                    null
            )
        );
    }

    /// <summary>
    /// Matches a null-predicate node by its Expr child and its optional Not value.
    /// </summary>
    public class DsBasicExprNullPredicateMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;

        /// <summary>
        /// The option matcher for Not. Its Matcher is used only when Specified is true.
        /// </summary>
        private OptionMatcher NotPropMatcher;

        public DsBasicExprNullPredicateMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
            this.NotPropMatcher = NotPropMatcher;
        }

        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprNullPredicate)
            {
                var p = new MatchResult(true);
                var r0 = ExprPropMatcher.MatchCompound(((DsBasicExprNullPredicate)compound).Expr);
                if (!r0.Success) return r0;
                p = p.Combine(r0);
                IMatchResult r1;
                // There are four cases. If the target has Not and the option is specified, the
                // value is compared with the atom matcher. If neither has it, the result is a
                // success with no new bindings. If only one has it, the match fails. Example: a
                // target with Not set, checked against an option whose Specified is false, fails
                // here even though Expr matched.
                if (((DsBasicExprNullPredicate)compound).Not.HasValue && NotPropMatcher.Specified)
                    r1 = NotPropMatcher.Matcher.MatchAtom(((DsBasicExprNullPredicate)compound).Not.Value);
                else if (!((DsBasicExprNullPredicate)compound).Not.HasValue && !NotPropMatcher.Specified)
                    r1 = new MatchResult(true);
                else
                    r1 = MatchResult.Fail;
                if (!r1.Success) return r1;
                p = p.Combine(r1);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprNullPredicate)
            {
                foreach (var item0 in ExprPropMatcher.MultiMatchCompound(((DsBasicExprNullPredicate)compound).Expr, mbs, ctxt))
                {
                    mbs = item0;
                    // r is the set of ways the Not check can continue from the current binding.
                    IEnumerable<IMatchResult> r;
                    // When neither side has a value, SingleElementSequence yields the current
                    // bindings unchanged so the search can go on. A mismatch leaves r null.
                    if (((DsBasicExprNullPredicate)compound).Not.HasValue && NotPropMatcher.Specified)
                        r = NotPropMatcher.Matcher.MultiMatchAtom(((DsBasicExprNullPredicate)compound).Not.Value, mbs, ctxt);
                    else if (!((DsBasicExprNullPredicate)compound).Not.HasValue && !NotPropMatcher.Specified)
                        r = MatchResult.SingleElementSequence(mbs);
                    else
                        r = null;
                    // The null case depends only on Not and Specified, not on item0. Every later
                    // Expr binding would fail the same way, so break ends the whole enumeration
                    // instead of trying them.
                    if (r == null) break;
                    foreach (var item1 in r)
                    {
                        mbs = item1;
                        yield return mbs;
                    }
                }
            }
        }

        /// <summary>
        /// The output has the form (DsBasicExprNullPredicate _: ((@`_.Expr` :E)&amp;(@`_.Not`
        /// :O))), where O is the option matcher's own text.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprNullPredicate _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Not` :");
            NotPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Str is a child node and Indices is an expression list. This is the same shape as dynamic
    /// array access, but it yields its own matcher class.
    /// </summary>
    public virtual IMatcher PrepareSubstringAccessMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprSubstringAccess)xP;
        return Factory.CreateDsBasicExprSubstringAccessMatcher(
            PrepareTypeMatcher(p.Str, ctxt),
            PrepareCompoundSequenceTypeMatcher(p.Indices, ctxt)
        );
    }

    /// <summary>
    /// Matches a substring access node by its Str child and its Indices list.
    /// </summary>
    public class DsBasicExprSubstringAccessMatcher : BaseTypeMatcher
    {
        private IMatcher StrPropMatcher;

        private ISeqMatcher<DsBasicExprExpression> IndicesPropMatcher;

        public DsBasicExprSubstringAccessMatcher(IMatcher StrPropMatcher, ISeqMatcher<DsBasicExprExpression> IndicesPropMatcher)
        {
            this.StrPropMatcher = StrPropMatcher;
            this.IndicesPropMatcher = IndicesPropMatcher;
        }

        /// <summary>
        /// Str is checked before Indices. The first failing result is returned as it is, and a full
        /// match combines both results.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprSubstringAccess)
            {
                var p = new MatchResult(true);
                var r0 = StrPropMatcher.MatchCompound(((DsBasicExprSubstringAccess)compound).Str);
                if (!r0.Success) return r0;
                p = p.Combine(r0);
                var r1 = IndicesPropMatcher.Match(0, ((DsBasicExprSubstringAccess)compound).Indices);
                if (!r1.Success) return r1;
                p = p.Combine(r1);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprSubstringAccess)
            {
                // For each way Str matches, every way Indices matches from index 0 onward,
                // starting from those bindings, is yielded.
                foreach (var item0 in StrPropMatcher.MultiMatchCompound(((DsBasicExprSubstringAccess)compound).Str, mbs, ctxt))
                {
                    mbs = item0;
                    foreach (var item1 in IndicesPropMatcher.MultiMatch(0, ((DsBasicExprSubstringAccess)compound).Indices, mbs, ctxt))
                    {
                        mbs = item1;
                        yield return mbs;
                    }
                }
            }
        }

        /// <summary>
        /// The output has the form (DsBasicExprSubstringAccess _: ((@`_.Str` :S)&amp;(@`_.Indices`
        /// :I))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprSubstringAccess _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Str` :");
            StrPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Indices` :");
            IndicesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Only the operand Expr gets a matcher, so any other property of a unary expression is not
    /// compared.
    /// </summary>
    public virtual IMatcher PrepareUnaryExprMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var p = (DsBasicExprUnaryExpr)xP;
        return Factory.CreateDsBasicExprUnaryExprMatcher(
            PrepareTypeMatcher(p.Expr, ctxt)
        );
    }

    /// <summary>
    /// Matches a unary expression node through its single Expr operand.
    /// </summary>
    public class DsBasicExprUnaryExprMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;

        public DsBasicExprUnaryExprMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }

        /// <summary>
        /// Fails for other node types. Otherwise it returns the operand's result, combined into an
        /// empty success when it matched.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if (compound is DsBasicExprUnaryExpr)
            {
                var p = new MatchResult(true);
                var r = ExprPropMatcher.MatchCompound(((DsBasicExprUnaryExpr)compound).Expr);
                if (!r.Success) return r;
                p = p.Combine(r);
                return p;
            }
            return MatchResult.Fail;
        }

        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var mbs = currBs;
            if (compound is DsBasicExprUnaryExpr)
            {
                // Yields the operand matcher's bindings, starting from currBs. A node of another
                // type yields nothing.
                foreach (var item0 in ExprPropMatcher.MultiMatchCompound(((DsBasicExprUnaryExpr)compound).Expr, mbs, ctxt))
                {
                    mbs = item0;
                    yield return mbs;
                }
            }
        }

        /// <summary>
        /// The output has the form (DsBasicExprUnaryExpr _: ((@`_.Expr` :E))).
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("DsBasicExprUnaryExpr _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
