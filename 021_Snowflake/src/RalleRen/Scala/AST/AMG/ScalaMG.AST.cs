/*
 * Matchers that test syntax-tree nodes of one kind each (SclConstr, SclFunSig, SclObjectDef and so
 * on) against a set of per-property sub-matchers. Each matcher holds one sub-matcher per node
 * property. Match checks the node's type, runs those sub-matchers over the properties in a fixed
 * order and folds the results with Combine, stopping at the first failure. MultiMatchCompound
 * walks the same properties lazily through nested loops, feeding each property's result into the
 * next property's matcher so that every consistent combination of bindings is yielded. Optional
 * properties go through OptionMatcher, and GenerateMatchinePattern writes the same property order
 * out as pattern text.
 */
#nullable disable
namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    using System.Linq ;
    using System.Linq.Expressions;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor
        :
        BaseMatcherProcessor
    {
        public partial class SclConstrMatcher
            :
            BaseTypeMatcher
        {
            /// <summary>
            /// Returns one combined result for an SclConstr: AnnotType is matched first, then
            /// ArgumentExprs. The first failing sub-result is returned as it is, so the caller sees
            /// that matcher's own failure rather than MatchResult.Fail. A node of any other type
            /// fails the is test and gets MatchResult.Fail, and so does a null compound, because is
            /// yields false for null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclConstr)
                {
                    // The preceding is test guarantees this cast succeeds.
                    var nd = (SclConstr)compound ;

                    // Starts from a bare success so each Combine below folds in one property's
                    // result; after both properties match, the result is this seed combined with
                    // the AnnotType result, then with the ArgumentExprs result.
                    MatchResult mr = new MatchResult(true) ;
                    IMatchResult nmr ;

                    nmr = this.AnnotTypePropMatcher.MatchCompound(nd.AnnotType) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    // The sequence matcher gets the whole ArgumentExprs list, together with the
                    // same 0 that every sequence property in these matchers receives as its first
                    // argument.
                    nmr = this.ArgumentExprsPropMatcher.Match(0, nd.ArgumentExprs) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    return mr ;
                }
                else
                    return MatchResult.Fail ;
            }
            
            /// <summary>
            /// Lazily yields every way the node can match, starting from the bindings in currBs.
            /// For each result the AnnotType matcher produces, the ArgumentExprs matcher runs
            /// seeded with that result, so each yield carries both properties' bindings. For
            /// example, 2 AnnotType results that each allow 3 ArgumentExprs results give 6 yields.
            /// A node of another type yields an empty sequence, not a failure result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                var bs = currBs ;
                if (compound is SclConstr)
                {
                    var nd = (SclConstr)compound ;

                    foreach (var res0 in this.AnnotTypePropMatcher.MultiMatchCompound(nd.AnnotType, bs, ctxt))
                    {
                        // Passing res0 on is what lets bindings made while matching AnnotType
                        // constrain ArgumentExprs. bs is reset from each outer result, so a later
                        // branch starts from its own AnnotType result and not from the previous
                        // branch's final bindings.
                        bs = res0 ;

                        foreach (var res1 in this.ArgumentExprsPropMatcher.MultiMatch(0, nd.ArgumentExprs, bs, ctxt))
                        {
                            bs = res1 ;
                            yield return bs ;
                        }
                    }
                }
            }
            /// <summary>
            /// Appends pattern text with the properties in the same order Match tests them. If the
            /// two sub-matchers wrote x and y, the output is (SclConstr _: ((@`_.AnnotType`
            /// :x)&amp;(@`_.ArgumentExprs` :y))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(") ;

                builder.Append("SclConstr _") ;
                builder.Append(": (") ;

                builder.Append("(") ;
                builder.Append("@`_.AnnotType` :") ;
                this.AnnotTypePropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;

                // The & joins the per-property clauses, so the pattern text lists every property
                // constraint together.
                builder.Append("&") ;

                builder.Append("(") ;
                builder.Append("@`_.ArgumentExprs` :") ;
                this.ArgumentExprsPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;
                // Closes the group opened by ": (" after the node type; the last append closes the
                // outermost parenthesis, keeping the text balanced.
                builder.Append(")") ;

                builder.Append(")") ;
            }
        }
        
        /// <summary>
        /// Matches an SclConstrBlock through its SelfInvocation node and its BlockStats list of
        /// SclSemiBlockStat.
        /// </summary>
        public class SclConstrBlockMatcher
            :
            BaseTypeMatcher
        {
            /// <summary>
            /// Both sub-matchers are assigned only by the constructor, which stores them without a
            /// null check; a null surfaces only when a match method calls into it.
            /// </summary>
            private IMatcher SelfInvocationPropMatcher ;
            private ISeqMatcher<SclSemiBlockStat> BlockStatsPropMatcher ;
            
            public SclConstrBlockMatcher(
                IMatcher SelfInvocationPropMatcher,
                ISeqMatcher<SclSemiBlockStat> BlockStatsPropMatcher
            )
            {
                this.SelfInvocationPropMatcher = SelfInvocationPropMatcher ;
                this.BlockStatsPropMatcher = BlockStatsPropMatcher ;
            }
            
            /// <summary>
            /// Tests SelfInvocation before BlockStats. Because the method returns at the first
            /// failure, the BlockStats matcher never runs when SelfInvocation fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclConstrBlock)
                {
                    var nd = (SclConstrBlock)compound ;

                    MatchResult mr = new MatchResult(true) ;
                    IMatchResult nmr ;

                    nmr = this.SelfInvocationPropMatcher.MatchCompound(nd.SelfInvocation) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    nmr = this.BlockStatsPropMatcher.Match(0, nd.BlockStats) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    return mr ;
                }
                else
                    return MatchResult.Fail ;
            }
            
            /// <summary>
            /// Each SelfInvocation result seeds BlockStats matching. A branch where BlockStats
            /// produces no result contributes nothing, and the enumeration simply moves to the next
            /// SelfInvocation result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                var bs = currBs ;
                if (compound is SclConstrBlock)
                {
                    var nd = (SclConstrBlock)compound ;

                    foreach (var res0 in this.SelfInvocationPropMatcher.MultiMatchCompound(nd.SelfInvocation, bs, ctxt))
                    {
                        bs = res0 ;

                        foreach (var res1 in this.BlockStatsPropMatcher.MultiMatch(0, nd.BlockStats, bs, ctxt))
                        {
                            bs = res1 ;
                            yield return bs ;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (SclConstrBlock _: ((@`_.SelfInvocation` :…)&amp;(@`_.BlockStats` :…))),
            /// with each … filled in by the corresponding sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(") ;

                builder.Append("SclConstrBlock _") ;
                builder.Append(": (") ;

                builder.Append("(") ;
                builder.Append("@`_.SelfInvocation` :") ;
                this.SelfInvocationPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;

                builder.Append("&") ;

                builder.Append("(") ;
                builder.Append("@`_.BlockStats` :") ;
                this.BlockStatsPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;
                builder.Append(")") ;

                builder.Append(")") ;
            }
        }
        
        /// <summary>
        /// Matches an SclEarlyDef through three properties: an annotation list, a modifier list and
        /// a PatVarDef node.
        /// </summary>
        public class SclEarlyDefMatcher
            :
            BaseTypeMatcher
        {
            private ISeqMatcher<SclAnnotation> AnnotationsPropMatcher ;
            private ISeqMatcher<SclModifier> ModifiersPropMatcher ;
            private IMatcher PatVarDefPropMatcher ;
            
            public SclEarlyDefMatcher(
                ISeqMatcher<SclAnnotation> AnnotationsPropMatcher,
                ISeqMatcher<SclModifier> ModifiersPropMatcher,
                IMatcher PatVarDefPropMatcher
            )
            {
                this.AnnotationsPropMatcher = AnnotationsPropMatcher ;
                this.ModifiersPropMatcher = ModifiersPropMatcher ;
                this.PatVarDefPropMatcher = PatVarDefPropMatcher ;
            }
            
            /// <summary>
            /// Matches Annotations, then Modifiers, then PatVarDef, and folds all three with
            /// Combine. A failure on Annotations returns before the Modifiers or PatVarDef matcher
            /// is called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclEarlyDef)
                {
                    var nd = (SclEarlyDef)compound ;

                    MatchResult mr = new MatchResult(true) ;
                    IMatchResult nmr ;

                    nmr = this.AnnotationsPropMatcher.Match(0, nd.Annotations) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    nmr = this.ModifiersPropMatcher.Match(0, nd.Modifiers) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    nmr = this.PatVarDefPropMatcher.MatchCompound(nd.PatVarDef) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    return mr ;
                }
                else
                    return MatchResult.Fail ;
            }
            
            /// <summary>
            /// The three nested loops give a depth-first search: the PatVarDef loop is exhausted
            /// for the current Annotations and Modifiers results before the next Modifiers result
            /// is tried. With 1 Annotations result, 2 Modifiers results and 1 PatVarDef result for
            /// each, two results are yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                var bs = currBs ;
                if (compound is SclEarlyDef)
                {
                    var nd = (SclEarlyDef)compound ;

                    foreach (var res0 in this.AnnotationsPropMatcher.MultiMatch(0, nd.Annotations, bs, ctxt))
                    {
                        bs = res0 ;

                        foreach (var res1 in this.ModifiersPropMatcher.MultiMatch(0, nd.Modifiers, bs, ctxt))
                        {
                            // bs is overwritten at every level, but the PatVarDef enumeration
                            // below is created right after this assignment, so it is always seeded
                            // with the current Modifiers result and not with an earlier yield.
                            bs = res1 ;

                            foreach (var res2 in this.PatVarDefPropMatcher.MultiMatchCompound(nd.PatVarDef, bs, ctxt))
                            {
                                bs = res2 ;
                                yield return bs ;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes three clauses, for Annotations, Modifiers and PatVarDef, joined by &amp;
            /// inside the SclEarlyDef group.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(") ;

                builder.Append("SclEarlyDef _") ;
                builder.Append(": (") ;

                builder.Append("(") ;
                builder.Append("@`_.Annotations` :") ;
                this.AnnotationsPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;

                builder.Append("&") ;

                builder.Append("(") ;
                builder.Append("@`_.Modifiers` :") ;
                this.ModifiersPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;

                builder.Append("&") ;

                builder.Append("(") ;
                builder.Append("@`_.PatVarDef` :") ;
                this.PatVarDefPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;
                builder.Append(")") ;

                builder.Append(")") ;
            }
        }
        
        /// <summary>
        /// Matches an SclEarlyDefs through its single EarlyDef list.
        /// </summary>
        public class SclEarlyDefsMatcher
            :
            BaseTypeMatcher
        {
            private ISeqMatcher<SclEarlyDef> EarlyDefPropMatcher ;
            
            public SclEarlyDefsMatcher(ISeqMatcher<SclEarlyDef> EarlyDefPropMatcher)
            {
                this.EarlyDefPropMatcher = EarlyDefPropMatcher ;
            }
            
            /// <summary>
            /// With only one property, success means the seed combined with the EarlyDef list
            /// result, and a failure is passed back unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclEarlyDefs)
                {
                    var nd = (SclEarlyDefs)compound ;

                    MatchResult mr = new MatchResult(true) ;
                    IMatchResult nmr ;

                    nmr = this.EarlyDefPropMatcher.Match(0, nd.EarlyDef) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    return mr ;
                }
                else
                    return MatchResult.Fail ;
            }
            
            /// <summary>
            /// Yields each EarlyDef list result as it is, so this node yields exactly as many
            /// results as the sequence matcher produces for the list.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                var bs = currBs ;
                if (compound is SclEarlyDefs)
                {
                    var nd = (SclEarlyDefs)compound ;

                    foreach (var res0 in this.EarlyDefPropMatcher.MultiMatch(0, nd.EarlyDef, bs, ctxt))
                    {
                        bs = res0 ;
                        yield return bs ;
                    }
                }
            }
            /// <summary>
            /// Produces (SclEarlyDefs _: ((@`_.EarlyDef` :…))), where the inner text comes from the
            /// sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(") ;

                builder.Append("SclEarlyDefs _") ;
                builder.Append(": (") ;

                builder.Append("(") ;
                builder.Append("@`_.EarlyDef` :") ;
                this.EarlyDefPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;
                builder.Append(")") ;

                builder.Append(")") ;
            }
        }
        
        /// <summary>
        /// Matches an SclFunDcl through its FunSig node and its optional ColonType.
        /// </summary>
        public class SclFunDclMatcher
            :
            BaseTypeMatcher
        {
            private IMatcher FunSigPropMatcher ;
            /// <summary>
            /// The Specified flag of this OptionMatcher says whether the pattern expects a
            /// ColonType; its Matcher is read only when Specified is true.
            /// </summary>
            private OptionMatcher ColonTypePropMatcher ;
            
            public SclFunDclMatcher(
                IMatcher FunSigPropMatcher,
                OptionMatcher ColonTypePropMatcher
            )
            {
                this.FunSigPropMatcher = FunSigPropMatcher ;
                this.ColonTypePropMatcher = ColonTypePropMatcher ;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclFunDcl)
                {
                    var nd = (SclFunDcl)compound ;

                    MatchResult mr = new MatchResult(true) ;
                    IMatchResult nmr ;

                    nmr = this.FunSigPropMatcher.MatchCompound(nd.FunSig) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    // There are four cases for the optional ColonType. A present value with a
                    // Specified matcher runs the inner matcher on the value. Both absent is a
                    // plain success. A value with no Specified matcher, or a Specified matcher
                    // with no value, fails. So a pattern without a ColonType does not match a
                    // declaration that has one.
                    if (nd.ColonType.HasValue && this.ColonTypePropMatcher.Specified)
                        nmr = this.ColonTypePropMatcher.Matcher.MatchCompound(nd.ColonType.Value) ;
                    else if (!nd.ColonType.HasValue && !this.ColonTypePropMatcher.Specified)
                        nmr = new MatchResult(true) ;
                    else
                        nmr = MatchResult.Fail ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    return mr ;
                }
                else
                    return MatchResult.Fail ;
            }
            
            /// <summary>
            /// Seeds the ColonType step with each FunSig result, applying the same four-case
            /// presence rule that Match uses.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                var bs = currBs ;
                if (compound is SclFunDcl)
                {
                    var nd = (SclFunDcl)compound ;

                    foreach (var res0 in this.FunSigPropMatcher.MultiMatchCompound(nd.FunSig, bs, ctxt))
                    {
                        bs = res0 ;

                        // When both the value and the matcher are absent, the current bindings
                        // pass through as a one-element sequence, so the loop below yields exactly
                        // once for that FunSig result.
                        IEnumerable<IMatchResult> nmrC ;
                        // The presence check depends only on the node and the matcher, never on
                        // bs. If it fails for the first FunSig result it would fail for every one,
                        // so yield break ends the whole sequence without losing any result.
                        if (nd.ColonType.HasValue && this.ColonTypePropMatcher.Specified)
                            nmrC = this.ColonTypePropMatcher.Matcher.MultiMatchCompound(nd.ColonType.Value, bs, ctxt) ;
                        else if (!nd.ColonType.HasValue && !this.ColonTypePropMatcher.Specified)
                            nmrC = MatchResult.SingleElementSequence(bs) ;
                        else
                            yield break ;
                        foreach (var resC in nmrC)
                        {
                            bs = resC ;
                            yield return bs ;
                        }
                    }
                }
            }
            /// <summary>
            /// The ColonType clause is written by the OptionMatcher itself, whatever its Specified
            /// state is.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(") ;

                builder.Append("SclFunDcl _") ;
                builder.Append(": (") ;

                builder.Append("(") ;
                builder.Append("@`_.FunSig` :") ;
                this.FunSigPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;

                builder.Append("&") ;

                builder.Append("(") ;
                builder.Append("@`_.ColonType` :") ;
                this.ColonTypePropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;
                builder.Append(")") ;

                builder.Append(")") ;
            }
        }
        
        /// <summary>
        /// Matches an SclFunSig through an atom Id followed by two optional clauses.
        /// </summary>
        public class SclFunSigMatcher
            :
            BaseTypeMatcher
        {
            /// <summary>
            /// Id is matched with MatchAtom and MultiMatchAtom, not the compound forms used for
            /// node-valued properties.
            /// </summary>
            private IMatcher IdPropMatcher ;
            private OptionMatcher FunTypeParamClausePropMatcher ;
            private OptionMatcher ParamClausesPropMatcher ;
            
            public SclFunSigMatcher(
                IMatcher IdPropMatcher,
                OptionMatcher FunTypeParamClausePropMatcher,
                OptionMatcher ParamClausesPropMatcher
            )
            {
                this.IdPropMatcher = IdPropMatcher ;
                this.FunTypeParamClausePropMatcher = FunTypeParamClausePropMatcher ;
                this.ParamClausesPropMatcher = ParamClausesPropMatcher ;
            }
            
            /// <summary>
            /// Matches Id, then FunTypeParamClause, then ParamClauses, with both options using the
            /// present/Specified agreement rule. For example, a signature with ParamClauses but no
            /// FunTypeParamClause matches only when FunTypeParamClause is unspecified and
            /// ParamClauses is Specified and accepts the value.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclFunSig)
                {
                    var nd = (SclFunSig)compound ;

                    MatchResult mr = new MatchResult(true) ;
                    IMatchResult nmr ;

                    nmr = this.IdPropMatcher.MatchAtom(nd.Id) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    if (nd.FunTypeParamClause.HasValue && this.FunTypeParamClausePropMatcher.Specified)
                        nmr = this.FunTypeParamClausePropMatcher.Matcher.MatchCompound(nd.FunTypeParamClause.Value) ;
                    else if (!nd.FunTypeParamClause.HasValue && !this.FunTypeParamClausePropMatcher.Specified)
                        nmr = new MatchResult(true) ;
                    else
                        nmr = MatchResult.Fail ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    if (nd.ParamClauses.HasValue && this.ParamClausesPropMatcher.Specified)
                        nmr = this.ParamClausesPropMatcher.Matcher.MatchCompound(nd.ParamClauses.Value) ;
                    else if (!nd.ParamClauses.HasValue && !this.ParamClausesPropMatcher.Specified)
                        nmr = new MatchResult(true) ;
                    else
                        nmr = MatchResult.Fail ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    return mr ;
                }
                else
                    return MatchResult.Fail ;
            }
            
            /// <summary>
            /// Nests three levels: Id results, then FunTypeParamClause results seeded from each of
            /// them, then ParamClauses results seeded from those.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                var bs = currBs ;
                if (compound is SclFunSig)
                {
                    var nd = (SclFunSig)compound ;

                    foreach (var res0 in this.IdPropMatcher.MultiMatchAtom(nd.Id, bs, ctxt))
                    {
                        bs = res0 ;

                        IEnumerable<IMatchResult> nmrC ;
                        // A presence mismatch on FunTypeParamClause ends the whole enumeration,
                        // which is correct because the check does not depend on which Id result is
                        // current.
                        if (nd.FunTypeParamClause.HasValue && this.FunTypeParamClausePropMatcher.Specified)
                            nmrC = this.FunTypeParamClausePropMatcher.Matcher.MultiMatchCompound(nd.FunTypeParamClause.Value, bs, ctxt) ;
                        else if (!nd.FunTypeParamClause.HasValue && !this.FunTypeParamClausePropMatcher.Specified)
                            nmrC = MatchResult.SingleElementSequence(bs) ;
                        else
                            yield break ;
                        foreach (var resC in nmrC)
                        {
                            bs = resC ;

                            IEnumerable<IMatchResult> nmrC_ ;
                            // This check runs once for each FunTypeParamClause result but also
                            // depends only on the node and the matcher, so a mismatch ends the
                            // sequence on its first evaluation.
                            if (nd.ParamClauses.HasValue && this.ParamClausesPropMatcher.Specified)
                                nmrC_ = this.ParamClausesPropMatcher.Matcher.MultiMatchCompound(nd.ParamClauses.Value, bs, ctxt) ;
                            else if (!nd.ParamClauses.HasValue && !this.ParamClausesPropMatcher.Specified)
                                nmrC_ = MatchResult.SingleElementSequence(bs) ;
                            else
                                yield break ;
                            foreach (var resC_ in nmrC_)
                            {
                                bs = resC_ ;
                                yield return bs ;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the Id, FunTypeParamClause and ParamClauses clauses joined by &amp;, in the
            /// same order Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(") ;

                builder.Append("SclFunSig _") ;
                builder.Append(": (") ;

                builder.Append("(") ;
                builder.Append("@`_.Id` :") ;
                this.IdPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;

                builder.Append("&") ;

                builder.Append("(") ;
                builder.Append("@`_.FunTypeParamClause` :") ;
                this.FunTypeParamClausePropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;

                builder.Append("&") ;

                builder.Append("(") ;
                builder.Append("@`_.ParamClauses` :") ;
                this.ParamClausesPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;
                builder.Append(")") ;

                builder.Append(")") ;
            }
        }
        
        /// <summary>
        /// Matches an SclNotebook through its single Unit node.
        /// </summary>
        public class SclNotebookMatcher
            :
            BaseTypeMatcher
        {
            private IMatcher UnitPropMatcher ;
            
            public SclNotebookMatcher(IMatcher UnitPropMatcher)
            {
                this.UnitPropMatcher = UnitPropMatcher ;
            }
            
            /// <summary>
            /// Returns the Unit matcher's failure unchanged, or the seed combined with its success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclNotebook)
                {
                    var nd = (SclNotebook)compound ;

                    MatchResult mr = new MatchResult(true) ;
                    IMatchResult nmr ;

                    nmr = this.UnitPropMatcher.MatchCompound(nd.Unit) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    return mr ;
                }
                else
                    return MatchResult.Fail ;
            }
            
            /// <summary>
            /// Each Unit result is yielded directly with no further property to thread it through.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                var bs = currBs ;
                if (compound is SclNotebook)
                {
                    var nd = (SclNotebook)compound ;

                    foreach (var res0 in this.UnitPropMatcher.MultiMatchCompound(nd.Unit, bs, ctxt))
                    {
                        bs = res0 ;
                        yield return bs ;
                    }
                }
            }
            /// <summary>
            /// Produces (SclNotebook _: ((@`_.Unit` :…))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(") ;

                builder.Append("SclNotebook _") ;
                builder.Append(": (") ;

                builder.Append("(") ;
                builder.Append("@`_.Unit` :") ;
                this.UnitPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;
                builder.Append(")") ;

                builder.Append(")") ;
            }
        }
        
        /// <summary>
        /// Matches an SclObjectDef through an atom Id and an optional ClassTemplateOpt.
        /// </summary>
        public class SclObjectDefMatcher
            :
            BaseTypeMatcher
        {
            private IMatcher IdPropMatcher ;
            /// <summary>
            /// Read only through Specified and, when Specified is true, through Matcher.
            /// </summary>
            private OptionMatcher ClassTemplateOptPropMatcher ;
            
            public SclObjectDefMatcher(
                IMatcher IdPropMatcher,
                OptionMatcher ClassTemplateOptPropMatcher
            )
            {
                this.IdPropMatcher = IdPropMatcher ;
                this.ClassTemplateOptPropMatcher = ClassTemplateOptPropMatcher ;
            }
            
            /// <summary>
            /// Id is matched as an atom, and ClassTemplateOpt follows the four-case rule, where
            /// presence on exactly one side fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclObjectDef)
                {
                    var nd = (SclObjectDef)compound ;

                    MatchResult mr = new MatchResult(true) ;
                    IMatchResult nmr ;

                    nmr = this.IdPropMatcher.MatchAtom(nd.Id) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    if (nd.ClassTemplateOpt.HasValue && this.ClassTemplateOptPropMatcher.Specified)
                        nmr = this.ClassTemplateOptPropMatcher.Matcher.MatchCompound(nd.ClassTemplateOpt.Value) ;
                    else if (!nd.ClassTemplateOpt.HasValue && !this.ClassTemplateOptPropMatcher.Specified)
                        nmr = new MatchResult(true) ;
                    else
                        nmr = MatchResult.Fail ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    return mr ;
                }
                else
                    return MatchResult.Fail ;
            }
            
            /// <summary>
            /// Each Id result seeds the ClassTemplateOpt step, and the results come out in Id
            /// order.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt
            )
            {
                var bs = currBs ;
                if (compound is SclObjectDef)
                {
                    var nd = (SclObjectDef)compound ;

                    foreach (var res0 in this.IdPropMatcher.MultiMatchAtom(nd.Id, bs, ctxt))
                    {
                        bs = res0 ;

                        IEnumerable<IMatchResult> nmrC ;
                        // An absent template under an unspecified matcher passes bs through once.
                        // A presence mismatch stops the sequence entirely, since the mismatch
                        // holds for every Id result.
                        if (nd.ClassTemplateOpt.HasValue && this.ClassTemplateOptPropMatcher.Specified)
                            nmrC = this.ClassTemplateOptPropMatcher.Matcher.MultiMatchCompound(nd.ClassTemplateOpt.Value, bs, ctxt) ;
                        else if (!nd.ClassTemplateOpt.HasValue && !this.ClassTemplateOptPropMatcher.Specified)
                            nmrC = MatchResult.SingleElementSequence(bs) ;
                        else
                            yield break ;
                        foreach (var resC in nmrC)
                        {
                            bs = resC ;
                            yield return bs ;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (SclObjectDef _: ((@`_.Id` :…)&amp;(@`_.ClassTemplateOpt` :…))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(") ;

                builder.Append("SclObjectDef _") ;
                builder.Append(": (") ;

                builder.Append("(") ;
                builder.Append("@`_.Id` :") ;
                this.IdPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;

                builder.Append("&") ;

                builder.Append("(") ;
                builder.Append("@`_.ClassTemplateOpt` :") ;
                this.ClassTemplateOptPropMatcher.GenerateMatchinePattern(builder) ;
                builder.Append(")") ;
                builder.Append(")") ;

                builder.Append(")") ;
            }
        }
        
        public partial class SclPackageMatcher
            :
            BaseTypeMatcher
        {
            /// <summary>
            /// Here Id is matched as a compound, unlike the atom Id in SclFunSig and SclObjectDef,
            /// while the optional NewLine is matched as an atom.
            /// </summary>
            private IMatcher IdPropMatcher ;
            private OptionMatcher NewLinePropMatcher ;
            
            public SclPackageMatcher(
                IMatcher IdPropMatcher,
                OptionMatcher NewLinePropMatcher
            )
            {
                this.IdPropMatcher = IdPropMatcher ;
                this.NewLinePropMatcher = NewLinePropMatcher ;
            }
            
            /// <summary>
            /// Matches Id first. The optional NewLine then succeeds only when its presence agrees
            /// with Specified, and in that case its value goes to MatchAtom.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclPackage)
                {
                    var nd = (SclPackage)compound ;

                    MatchResult mr = new MatchResult(true) ;
                    IMatchResult nmr ;

                    nmr = this.IdPropMatcher.MatchCompound(nd.Id) ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    // For example, a package whose NewLine has no value matches only when the
                    // NewLine matcher is unspecified; a Specified matcher would make this step
                    // fail.
                    if (nd.NewLine.HasValue && this.NewLinePropMatcher.Specified)
                        nmr = this.NewLinePropMatcher.Matcher.MatchAtom(nd.NewLine.Value) ;
                    else if (!nd.NewLine.HasValue && !this.NewLinePropMatcher.Specified)
                        nmr = new MatchResult(true) ;
                    else
                        nmr = MatchResult.Fail ;
                    if (!nmr.Success)
                        return nmr ;
                    mr = mr.Combine(nmr) ;

                    return mr ;
                }
                else
                    return MatchResult.Fail ;
            }
        }
    }
}
