/*
 * Structural matchers test Scala syntax nodes of the types SclFunDefExpr, SclPatVarDefVal,
 * SclPatVarDefVar, SclClassDef, SclClassParents and SclClassTemplate, and SclConstrMatcher stores
 * the property matchers it is built with. Each full matcher exposes three operations that visit a
 * node's properties in one fixed order. Match tests a node in a single pass and stops at the first
 * failing property. MultiMatchCompound lazily enumerates every combination of bindings by nesting
 * the property matchers' enumerations. GenerateMatchinePattern writes a textual pattern whose
 * terms follow that same order. Optional properties share one rule: a value present on the node
 * needs a specified sub-matcher, an absent value needs an unspecified one, and any mix fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class SclFunDefExprMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// Checks one node against this matcher in a single pass. Properties are tested in the
            /// order FunSig, ColonType, Macro, Expr. The first failing property ends the method and
            /// its own result is returned unchanged, so later properties are never examined. When
            /// all four pass, the caller gets the starting success combined with each property
            /// result in turn. A node that is not an SclFunDefExpr yields MatchResult.Fail without
            /// calling any sub-matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                // Holds the accumulated result; both branches of the type test assign it, so it is
                // definitely set before the final return.
                IMatchResult matchResult;
                
                    
                    
                if (compound is SclFunDefExpr)
                {
                    // Reused for each property in turn; only its latest value is inspected before
                    // being folded into matchResult.
                    IMatchResult propMatchResult;
                    // The cast cannot fail because the type test just above already guaranteed the
                    // node's type.
                    var typedC = (SclFunDefExpr)compound;
                    
                    // Starts from a plain success so each property result can be folded in with
                    // Combine one after another.
                    matchResult = new MatchResult(true);
                    
                    
                    // FunSig is a required property, so its matcher is called directly rather than
                    // through the presence check used for ColonType and Macro.
                    propMatchResult = FunSigPropMatcher.MatchCompound(typedC.FunSig);
                    // Returning the sub-result itself rather than MatchResult.Fail passes whatever
                    // the failing sub-matcher reported straight back to the caller.
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    // Combine folds the FunSig result into the running result so it is kept
                    // alongside the results of the later properties.
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    
                    // Optional property rule: present and specified delegates to the inner
                    // matcher, absent and unspecified succeeds, and any mix fails. Example: a node
                    // with no ColonType, checked by a matcher that specifies one, takes the final
                    // branch and fails.
                    if (typedC.ColonType.HasValue && ColonTypePropMatcher.Specified)
                    {
                        propMatchResult = ColonTypePropMatcher.Matcher.MatchCompound(typedC.ColonType.Value);
                    }
                    else if (!typedC.ColonType.HasValue && !ColonTypePropMatcher.Specified)
                    {
                        // Absent on the node and not asked for by the matcher counts as agreement
                        // and contributes an empty success.
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        // Covers both mismatches: a value present with no matcher specified for
                        // it, or a matcher specified while the value is missing.
                        propMatchResult = MatchResult.Fail;
                    }
                    
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    
                    // Macro is matched as an atom, so the inner matcher is called with MatchAtom;
                    // the presence rule is otherwise the same as for ColonType.
                    if (typedC.Macro.HasValue && MacroPropMatcher.Specified)
                    {
                        propMatchResult = MacroPropMatcher.Matcher.MatchAtom(typedC.Macro.Value);
                    }
                    else if (!typedC.Macro.HasValue && !MacroPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    // Expr is required and checked last, so it is reached only after FunSig,
                    // ColonType and Macro have all succeeded.
                    propMatchResult = ExprPropMatcher.MatchCompound(typedC.Expr);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                }
                
                else {
                    // Any other node type fails outright, and no property matcher runs.
                    matchResult = MatchResult.Fail;
                }
                
                
                return matchResult;
            }

            /// <summary>
            /// Enumerates every way this node can satisfy the matcher, starting from the bindings
            /// in currBs. Each property's enumeration is nested inside the previous one, so the
            /// results form the cross product of the alternatives. Example: two FunSig alternatives
            /// with two Expr alternatives each yield four binding sets, in FunSig-major order. The
            /// sequence is lazy, so a caller that stops early avoids the rest of the work. A node
            /// of another type yields an empty sequence rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                // bindings is overwritten by each nested loop and reset by its enclosing loop on
                // every iteration. As a result, each sub-matcher receives the bindings produced by
                // the property matched just before it.
                IMatchResult bindings = currBs;
                
                
                if (compound is SclFunDefExpr)
                {
                    // The cast is guaranteed by the type test just above.
                    var typedC = (SclFunDefExpr)compound;
                    
                    // Each FunSig alternative starts a separate search over the remaining three
                    // properties.
                    foreach (var bindings1 in FunSigPropMatcher.MultiMatchCompound( typedC.FunSig, bindings, ctxt))
                    {
                        
                        bindings = bindings1;
                        
                        
                        IEnumerable<IMatchResult> bindings2;
                        
                        // The presence test depends only on the node and the matcher, not on the
                        // bindings. If it fails, it does so on the first FunSig alternative,
                        // before anything has been yielded.
                        if (typedC.ColonType.HasValue && ColonTypePropMatcher.Specified)
                        {
                            bindings2 = ColonTypePropMatcher.Matcher.MultiMatchCompound(typedC.ColonType.Value, bindings, ctxt);
                        }
                        else if (!typedC.ColonType.HasValue && !ColonTypePropMatcher.Specified)
                        {
                            // Wrapping the current bindings in a one-element sequence lets the
                            // loop below treat an absent, unrequested property like a sub-matcher
                            // with exactly one result.
                            bindings2 = MatchResult.SingleElementSequence(bindings);
                        }
                        else {
                            // yield break ends the whole enumeration, not just this branch.
                            // Because the mismatch does not depend on bindings, the sequence is
                            // then empty, which agrees with the failure Match reports.
                            yield break ;
                        }
                        foreach (var bindings3 in bindings2)
                        {
                            
                            bindings = bindings3;
                            
                            
                            IEnumerable<IMatchResult> bindings4;
                            
                            if (typedC.Macro.HasValue && MacroPropMatcher.Specified)
                            {
                                // Macro is an atom here as well, so the multi-match goes through
                                // MultiMatchAtom.
                                bindings4 = MacroPropMatcher.Matcher.MultiMatchAtom(typedC.Macro.Value, bindings, ctxt);
                            }
                            else if (!typedC.Macro.HasValue && !MacroPropMatcher.Specified)
                            {
                                bindings4 = MatchResult.SingleElementSequence(bindings);
                            }
                            else {
                                yield break ;
                            }
                            // For each Macro alternative, the Expr matcher runs its own search
                            // that continues from this branch's bindings.
                            foreach(var bindings5 in bindings4)
                            {
                                
                                bindings = bindings5;
                                // Expr is the innermost level; every binding set it produces is a
                                // complete match of all four properties.
                                foreach (var bindings6 in ExprPropMatcher.MultiMatchCompound( typedC.Expr, bindings, ctxt))
                                {
                                    
                                    
                                    
                                    bindings = bindings6;
                                    // Hands one full solution to the caller; the enclosing loops
                                    // then resume to produce the next combination.
                                    yield return bindings;
                                    
                                }
                                
                            }
                            
                            
                        }
                        
                    }
                    
                    
                }
                
            }

            /// <summary>
            /// Appends a textual pattern for this matcher to builder, shaped as (SclFunDefExpr _:
            /// ((@`_.FunSig` :P1)&amp;(@`_.ColonType` :P2)&amp;(@`_.Macro` :P3)&amp;(@`_.Expr`
            /// :P4))). Each Pn is whatever the corresponding sub-matcher appends, and the order
            /// matches the order Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The underscore names the node, and each property term below refers to it as
                // `_.Name`.
                builder.Append("SclFunDefExpr _");
                builder.Append(": (");
                
                // Each property term gets its own parentheses so a nested pattern stays grouped
                // between the & separators around it.
                builder.Append("(");
                
                
                builder.Append("@`_.FunSig` :");
                FunSigPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                // & is written only between terms, never after the last one.
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.ColonType` :");
                // The option matcher is asked for its pattern whether or not it is specified; what
                // it appends in either case is up to OptionMatcher.
                ColonTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.Macro` :");
                MacroPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                
                // Closes the group of property terms; the final append closes the outer group
                // opened at the start.
                builder.Append(")");
                
                builder.Append(")");
                
            }
        }
        
        /// <summary>
        /// Matcher for SclPatVarDefVal nodes, which have the single property PatDef; each operation
        /// reduces to a type test plus delegation to the PatDef matcher.
        /// </summary>
        public class SclPatVarDefValMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// Sub-matcher applied to the PatDef property.
            /// </summary>
            private IMatcher PatDefPropMatcher;

            /// <summary>
            /// Stores the sub-matcher; every match and pattern call on this instance delegates to
            /// it.
            /// </summary>
            public SclPatVarDefValMatcher(IMatcher PatDefPropMatcher)
            {
                    this.PatDefPropMatcher = PatDefPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for a node of another type. Otherwise the PatDef result
            /// decides: it is returned as is on failure, or combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                IMatchResult matchResult;
                
                    
                    
                if (compound is SclPatVarDefVal)
                {
                    IMatchResult propMatchResult;
                    var typedC = (SclPatVarDefVal)compound;
                    
                    matchResult = new MatchResult(true);
                    
                    
                    propMatchResult = PatDefPropMatcher.MatchCompound(typedC.PatDef);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                }
                
                else {
                    matchResult = MatchResult.Fail;
                }
                
                
                return matchResult;
            }

            /// <summary>
            /// Yields one binding set for each alternative the PatDef matcher produces from currBs.
            /// The sequence is empty for other node types or when PatDef has no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                IMatchResult bindings = currBs;
                
                
                if (compound is SclPatVarDefVal)
                {
                    var typedC = (SclPatVarDefVal)compound;
                    
                    foreach (var bindings1 in PatDefPropMatcher.MultiMatchCompound( typedC.PatDef, bindings, ctxt))
                    {
                        
                        
                        
                        bindings = bindings1;
                        yield return bindings;
                        
                    }
                    
                    
                }
                
            }

            /// <summary>
            /// Writes (SclPatVarDefVal _: ((@`_.PatDef` :P))), where P is the PatDef matcher's own
            /// pattern; with one property, no &amp; separator is emitted.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPatVarDefVal _");
                builder.Append(": (");
                
                builder.Append("(");
                
                
                builder.Append("@`_.PatDef` :");
                PatDefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                
                builder.Append(")");
                
                builder.Append(")");
                
            }
        }
        
        /// <summary>
        /// Matcher for SclPatVarDefVar nodes, built the same way as the SclPatVarDefVal matcher,
        /// with the single property VarDef in place of PatDef.
        /// </summary>
        public class SclPatVarDefVarMatcher : BaseTypeMatcher 
        {
            private IMatcher VarDefPropMatcher;

            public SclPatVarDefVarMatcher(IMatcher VarDefPropMatcher)
            {
                    this.VarDefPropMatcher = VarDefPropMatcher;
            }

            /// <summary>
            /// Same single-property scheme: a type test, then the VarDef result, which is returned
            /// unchanged when it fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                IMatchResult matchResult;
                
                    
                    
                if (compound is SclPatVarDefVar)
                {
                    IMatchResult propMatchResult;
                    var typedC = (SclPatVarDefVar)compound;
                    
                    matchResult = new MatchResult(true);
                    
                    
                    propMatchResult = VarDefPropMatcher.MatchCompound(typedC.VarDef);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                }
                
                else {
                    matchResult = MatchResult.Fail;
                }
                
                
                return matchResult;
            }

            /// <summary>
            /// Passes currBs through the VarDef matcher and forwards each resulting binding set;
            /// nothing is yielded for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                IMatchResult bindings = currBs;
                
                
                if (compound is SclPatVarDefVar)
                {
                    var typedC = (SclPatVarDefVar)compound;
                    
                    foreach (var bindings1 in VarDefPropMatcher.MultiMatchCompound( typedC.VarDef, bindings, ctxt))
                    {
                        
                        
                        
                        bindings = bindings1;
                        yield return bindings;
                        
                    }
                    
                    
                }
                
            }

            /// <summary>
            /// Output has the form (SclPatVarDefVar _: ((@`_.VarDef` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPatVarDefVar _");
                builder.Append(": (");
                
                builder.Append("(");
                
                
                builder.Append("@`_.VarDef` :");
                VarDefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                
                builder.Append(")");
                
                builder.Append(")");
                
            }
        }
        
        /// <summary>
        /// Matcher for SclClassDef nodes with six properties: the atom Id, the sequence
        /// ConstrAnnotations, and four optional compounds. All three operations visit them in the
        /// order Id, TypeParamClause, ConstrAnnotations, AccessModifier, ClassParamClauses,
        /// ClassTemplateOpt.
        /// </summary>
        public class SclClassDefMatcher : BaseTypeMatcher 
        {
            private IMatcher IdPropMatcher;
            /// <summary>
            /// OptionMatcher pairs a Specified flag with an inner Matcher; the flag decides whether
            /// the node's optional value must be present or absent.
            /// </summary>
            private OptionMatcher TypeParamClausePropMatcher;
            /// <summary>
            /// Matches the list of constructor annotations as a sequence, starting at index 0 in
            /// both Match and MultiMatch.
            /// </summary>
            private ISeqMatcher<SclConstrAnnotation> ConstrAnnotationsPropMatcher;
            private OptionMatcher AccessModifierPropMatcher;
            private OptionMatcher ClassParamClausesPropMatcher;
            private OptionMatcher ClassTemplateOptPropMatcher;

            /// <summary>
            /// Takes the six property matchers in the same order the properties are matched. The
            /// four OptionMatcher arguments carry the optional-property rule, and the sequence
            /// matcher handles the annotation list.
            /// </summary>
            public SclClassDefMatcher(IMatcher IdPropMatcher, OptionMatcher TypeParamClausePropMatcher, ISeqMatcher<SclConstrAnnotation> ConstrAnnotationsPropMatcher, OptionMatcher AccessModifierPropMatcher, OptionMatcher ClassParamClausesPropMatcher, OptionMatcher ClassTemplateOptPropMatcher)
            {
                    this.IdPropMatcher = IdPropMatcher;
                    this.TypeParamClausePropMatcher = TypeParamClausePropMatcher;
                    this.ConstrAnnotationsPropMatcher = ConstrAnnotationsPropMatcher;
                    this.AccessModifierPropMatcher = AccessModifierPropMatcher;
                    this.ClassParamClausesPropMatcher = ClassParamClausesPropMatcher;
                    this.ClassTemplateOptPropMatcher = ClassTemplateOptPropMatcher;
            }

            /// <summary>
            /// Id is tested first, so a node whose Id fails is rejected before any optional or
            /// sequence property is examined. After that, the first failing property's own result
            /// is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                IMatchResult matchResult;
                
                    
                    
                if (compound is SclClassDef)
                {
                    IMatchResult propMatchResult;
                    var typedC = (SclClassDef)compound;
                    
                    matchResult = new MatchResult(true);
                    
                    
                    // Id is an atom, so it is matched with MatchAtom rather than MatchCompound.
                    propMatchResult = IdPropMatcher.MatchAtom(typedC.Id);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    
                    // Each of the four optional properties uses the same three-way rule. For
                    // example, a class with a TypeParamClause, checked by a matcher whose
                    // TypeParamClause is unspecified, fails here even if every other property
                    // would match.
                    if (typedC.TypeParamClause.HasValue && TypeParamClausePropMatcher.Specified)
                    {
                        propMatchResult = TypeParamClausePropMatcher.Matcher.MatchCompound(typedC.TypeParamClause.Value);
                    }
                    else if (!typedC.TypeParamClause.HasValue && !TypeParamClausePropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    // The index argument 0 starts the sequence match at the first annotation in
                    // the list.
                    propMatchResult = ConstrAnnotationsPropMatcher.Match(0, typedC.ConstrAnnotations);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    
                    // Same presence rule as TypeParamClause, applied to AccessModifier.
                    if (typedC.AccessModifier.HasValue && AccessModifierPropMatcher.Specified)
                    {
                        propMatchResult = AccessModifierPropMatcher.Matcher.MatchCompound(typedC.AccessModifier.Value);
                    }
                    else if (!typedC.AccessModifier.HasValue && !AccessModifierPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    
                    // A presence mismatch reaches here as MatchResult.Fail, so the remaining
                    // optional properties are skipped.
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    
                    if (typedC.ClassParamClauses.HasValue && ClassParamClausesPropMatcher.Specified)
                    {
                        propMatchResult = ClassParamClausesPropMatcher.Matcher.MatchCompound(typedC.ClassParamClauses.Value);
                    }
                    else if (!typedC.ClassParamClauses.HasValue && !ClassParamClausesPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    
                    // ClassTemplateOpt is the last property; reaching the Combine below means all
                    // six properties succeeded.
                    if (typedC.ClassTemplateOpt.HasValue && ClassTemplateOptPropMatcher.Specified)
                    {
                        propMatchResult = ClassTemplateOptPropMatcher.Matcher.MatchCompound(typedC.ClassTemplateOpt.Value);
                    }
                    else if (!typedC.ClassTemplateOpt.HasValue && !ClassTemplateOptPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                }
                
                else {
                    matchResult = MatchResult.Fail;
                }
                
                
                return matchResult;
            }

            /// <summary>
            /// Nests six enumerations in the order Id, TypeParamClause, ConstrAnnotations,
            /// AccessModifier, ClassParamClauses, ClassTemplateOpt, so the number of results is the
            /// product of the alternatives along each path. Example: one Id binding, two
            /// ConstrAnnotations alternatives and one each for the rest yield two binding sets. A
            /// presence mismatch on any optional property empties the whole sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                IMatchResult bindings = currBs;
                
                
                if (compound is SclClassDef)
                {
                    var typedC = (SclClassDef)compound;
                    
                    // Id is an atom, enumerated with MultiMatchAtom.
                    foreach (var bindings1 in IdPropMatcher.MultiMatchAtom( typedC.Id, bindings, ctxt))
                    {
                        
                        bindings = bindings1;
                        
                        
                        IEnumerable<IMatchResult> bindings2;
                        
                        if (typedC.TypeParamClause.HasValue && TypeParamClausePropMatcher.Specified)
                        {
                            bindings2 = TypeParamClausePropMatcher.Matcher.MultiMatchCompound(typedC.TypeParamClause.Value, bindings, ctxt);
                        }
                        else if (!typedC.TypeParamClause.HasValue && !TypeParamClausePropMatcher.Specified)
                        {
                            bindings2 = MatchResult.SingleElementSequence(bindings);
                        }
                        else {
                            // Presence mismatches depend only on the node and the matcher, so this
                            // exit happens before any yield and leaves the sequence empty.
                            yield break ;
                        }
                        foreach (var bindings3 in bindings2)
                        {
                            
                            bindings = bindings3;
                            
                            // The sequence matcher may produce several ways to match the
                            // annotation list, and each continues the search with its own
                            // bindings.
                            foreach (var bindings4 in ConstrAnnotationsPropMatcher.MultiMatch(0, typedC.ConstrAnnotations, bindings, ctxt))
                            {
                                
                                bindings = bindings4;
                                
                                
                                IEnumerable<IMatchResult> bindings5;
                                
                                if (typedC.AccessModifier.HasValue && AccessModifierPropMatcher.Specified)
                                {
                                    bindings5 = AccessModifierPropMatcher.Matcher.MultiMatchCompound(typedC.AccessModifier.Value, bindings, ctxt);
                                }
                                else if (!typedC.AccessModifier.HasValue && !AccessModifierPropMatcher.Specified)
                                {
                                    bindings5 = MatchResult.SingleElementSequence(bindings);
                                }
                                else {
                                    // Same exit as for TypeParamClause. It can only be reached on
                                    // the first pass through the enclosing loops, since the
                                    // condition never changes between iterations.
                                    yield break ;
                                }
                                foreach (var bindings6 in bindings5)
                                {
                                    
                                    bindings = bindings6;
                                    
                                    
                                    IEnumerable<IMatchResult> bindings7;
                                    
                                    if (typedC.ClassParamClauses.HasValue && ClassParamClausesPropMatcher.Specified)
                                    {
                                        bindings7 = ClassParamClausesPropMatcher.Matcher.MultiMatchCompound(typedC.ClassParamClauses.Value, bindings, ctxt);
                                    }
                                    else if (!typedC.ClassParamClauses.HasValue && !ClassParamClausesPropMatcher.Specified)
                                    {
                                        bindings7 = MatchResult.SingleElementSequence(bindings);
                                    }
                                    else {
                                        yield break ;
                                    }
                                    foreach (var bindings8 in bindings7)
                                    {
                                        
                                        bindings = bindings8;
                                        
                                        
                                        IEnumerable<IMatchResult> bindings9;
                                        
                                        if (typedC.ClassTemplateOpt.HasValue && ClassTemplateOptPropMatcher.Specified)
                                        {
                                            bindings9 = ClassTemplateOptPropMatcher.Matcher.MultiMatchCompound(typedC.ClassTemplateOpt.Value, bindings, ctxt);
                                        }
                                        else if (!typedC.ClassTemplateOpt.HasValue && !ClassTemplateOptPropMatcher.Specified)
                                        {
                                            bindings9 = MatchResult.SingleElementSequence(bindings);
                                        }
                                        else {
                                            yield break ;
                                        }
                                        // Innermost level: each ClassTemplateOpt alternative
                                        // completes a match of all six properties.
                                        foreach (var bindings10 in bindings9)
                                        {
                                            
                                            
                                            
                                            bindings = bindings10;
                                            // Yields one complete set of bindings covering all six
                                            // properties.
                                            yield return bindings;
                                            
                                        }
                                        
                                        
                                    }
                                    
                                }
                                
                                
                            }
                            
                            
                        }
                        
                    }
                    
                    
                }
                
            }

            /// <summary>
            /// Emits (SclClassDef _: ((@`_.Id` :P1)&amp;(@`_.TypeParamClause`
            /// :P2)&amp;(@`_.ConstrAnnotations` :P3)&amp;(@`_.AccessModifier`
            /// :P4)&amp;(@`_.ClassParamClauses` :P5)&amp;(@`_.ClassTemplateOpt` :P6))). Each Pn is
            /// appended by the matching sub-matcher, in the same order used for matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclClassDef _");
                builder.Append(": (");
                
                builder.Append("(");
                
                
                builder.Append("@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.TypeParamClause` :");
                TypeParamClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.ConstrAnnotations` :");
                // The sequence matcher writes its own pattern for the annotation list.
                ConstrAnnotationsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.AccessModifier` :");
                AccessModifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.ClassParamClauses` :");
                ClassParamClausesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.ClassTemplateOpt` :");
                ClassTemplateOptPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                
                builder.Append(")");
                
                builder.Append(")");
                
            }
        }
        
        /// <summary>
        /// Matcher for SclClassParents nodes: a required compound Constr followed by the sequence
        /// WithAnnotTypes.
        /// </summary>
        public class SclClassParentsMatcher : BaseTypeMatcher 
        {
            private IMatcher ConstrPropMatcher;
            /// <summary>
            /// Sequence matcher for the WithAnnotTypes list, always applied from index 0.
            /// </summary>
            private ISeqMatcher<SclWithAnnotType> WithAnnotTypesPropMatcher;

            /// <summary>
            /// Stores the Constr and WithAnnotTypes matchers used by all three operations.
            /// </summary>
            public SclClassParentsMatcher(IMatcher ConstrPropMatcher, ISeqMatcher<SclWithAnnotType> WithAnnotTypesPropMatcher)
            {
                    this.ConstrPropMatcher = ConstrPropMatcher;
                    this.WithAnnotTypesPropMatcher = WithAnnotTypesPropMatcher;
            }

            /// <summary>
            /// Constr is checked before the WithAnnotTypes list; a failure in either is returned
            /// exactly as the sub-matcher reported it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                IMatchResult matchResult;
                
                    
                    
                if (compound is SclClassParents)
                {
                    IMatchResult propMatchResult;
                    var typedC = (SclClassParents)compound;
                    
                    matchResult = new MatchResult(true);
                    
                    
                    propMatchResult = ConstrPropMatcher.MatchCompound(typedC.Constr);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    // Starts matching the WithAnnotTypes list at its first element.
                    propMatchResult = WithAnnotTypesPropMatcher.Match(0, typedC.WithAnnotTypes);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                }
                
                else {
                    matchResult = MatchResult.Fail;
                }
                
                
                return matchResult;
            }

            /// <summary>
            /// For every Constr alternative, the sequence matcher enumerates its own alternatives.
            /// Two Constr bindings with three list matches each give six results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                IMatchResult bindings = currBs;
                
                
                if (compound is SclClassParents)
                {
                    var typedC = (SclClassParents)compound;
                    
                    foreach (var bindings1 in ConstrPropMatcher.MultiMatchCompound( typedC.Constr, bindings, ctxt))
                    {
                        
                        bindings = bindings1;
                        
                        foreach (var bindings2 in WithAnnotTypesPropMatcher.MultiMatch(0, typedC.WithAnnotTypes, bindings, ctxt))
                        {
                            
                            
                            
                            bindings = bindings2;
                            yield return bindings;
                            
                        }
                        
                    }
                    
                    
                }
                
            }

            /// <summary>
            /// Writes (SclClassParents _: ((@`_.Constr` :P1)&amp;(@`_.WithAnnotTypes` :P2))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclClassParents _");
                builder.Append(": (");
                
                builder.Append("(");
                
                
                builder.Append("@`_.Constr` :");
                ConstrPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.WithAnnotTypes` :");
                WithAnnotTypesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                
                builder.Append(")");
                
                builder.Append(")");
                
            }
        }
        
        /// <summary>
        /// Matcher for SclClassTemplate nodes: optional EarlyDefs, required ClassParents and
        /// optional TemplateBody, visited in that order.
        /// </summary>
        public class SclClassTemplateMatcher : BaseTypeMatcher 
        {
            private OptionMatcher EarlyDefsPropMatcher;
            private IMatcher ClassParentsPropMatcher;
            private OptionMatcher TemplateBodyPropMatcher;

            /// <summary>
            /// Receives the three property matchers in matching order; the two OptionMatcher
            /// arguments cover EarlyDefs and TemplateBody.
            /// </summary>
            public SclClassTemplateMatcher(OptionMatcher EarlyDefsPropMatcher, IMatcher ClassParentsPropMatcher, OptionMatcher TemplateBodyPropMatcher)
            {
                    this.EarlyDefsPropMatcher = EarlyDefsPropMatcher;
                    this.ClassParentsPropMatcher = ClassParentsPropMatcher;
                    this.TemplateBodyPropMatcher = TemplateBodyPropMatcher;
            }

            /// <summary>
            /// EarlyDefs comes first and is optional, so the presence rule can reject the node
            /// before ClassParents is examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                
                IMatchResult matchResult;
                
                    
                    
                if (compound is SclClassTemplate)
                {
                    IMatchResult propMatchResult;
                    var typedC = (SclClassTemplate)compound;
                    
                    matchResult = new MatchResult(true);
                    
                    
                    
                    if (typedC.EarlyDefs.HasValue && EarlyDefsPropMatcher.Specified)
                    {
                        propMatchResult = EarlyDefsPropMatcher.Matcher.MatchCompound(typedC.EarlyDefs.Value);
                    }
                    else if (!typedC.EarlyDefs.HasValue && !EarlyDefsPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    // ClassParents is required and is matched directly.
                    propMatchResult = ClassParentsPropMatcher.MatchCompound(typedC.ClassParents);
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                    
                    if (typedC.TemplateBody.HasValue && TemplateBodyPropMatcher.Specified)
                    {
                        propMatchResult = TemplateBodyPropMatcher.Matcher.MatchCompound(typedC.TemplateBody.Value);
                    }
                    else if (!typedC.TemplateBody.HasValue && !TemplateBodyPropMatcher.Specified)
                    {
                        propMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        propMatchResult = MatchResult.Fail;
                    }
                    
                    if (!propMatchResult.Success)
                        return propMatchResult;
                    
                    matchResult = matchResult.Combine(propMatchResult);
                    
                    
                }
                
                else {
                    matchResult = MatchResult.Fail;
                }
                
                
                return matchResult;
            }

            /// <summary>
            /// Here the first property is optional, so its presence check runs before any loop; a
            /// mismatch exits at once with an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                
                IMatchResult bindings = currBs;
                
                
                if (compound is SclClassTemplate)
                {
                    var typedC = (SclClassTemplate)compound;
                    
                    IEnumerable<IMatchResult> bindings1;
                    
                    if (typedC.EarlyDefs.HasValue && EarlyDefsPropMatcher.Specified)
                    {
                        bindings1 = EarlyDefsPropMatcher.Matcher.MultiMatchCompound(typedC.EarlyDefs.Value, bindings, ctxt);
                    }
                    else if (!typedC.EarlyDefs.HasValue && !EarlyDefsPropMatcher.Specified)
                    {
                        // With EarlyDefs absent and unrequested, the one-element sequence lets
                        // ClassParents start from currBs unchanged.
                        bindings1 = MatchResult.SingleElementSequence(bindings);
                    }
                    else {
                        yield break ;
                    }
                    // Each EarlyDefs alternative continues into ClassParents with its own
                    // bindings.
                    foreach (var bindings2 in bindings1)
                    {
                        
                        bindings = bindings2;
                        
                        foreach (var bindings3 in ClassParentsPropMatcher.MultiMatchCompound( typedC.ClassParents, bindings, ctxt))
                        {
                            
                            bindings = bindings3;
                            
                            
                            IEnumerable<IMatchResult> bindings4;
                            
                            if (typedC.TemplateBody.HasValue && TemplateBodyPropMatcher.Specified)
                            {
                                bindings4 = TemplateBodyPropMatcher.Matcher.MultiMatchCompound(typedC.TemplateBody.Value, bindings, ctxt);
                            }
                            else if (!typedC.TemplateBody.HasValue && !TemplateBodyPropMatcher.Specified)
                            {
                                bindings4 = MatchResult.SingleElementSequence(bindings);
                            }
                            else {
                                // The TemplateBody condition does not depend on bindings, so this
                                // exit is reached on the first ClassParents alternative, before
                                // anything is yielded.
                                yield break ;
                            }
                            foreach (var bindings5 in bindings4)
                            {
                                
                                
                                
                                bindings = bindings5;
                                yield return bindings;
                                
                            }
                            
                            
                        }
                        
                    }
                    
                    
                }
                
            }

            /// <summary>
            /// Emits (SclClassTemplate _: ((@`_.EarlyDefs` :P1)&amp;(@`_.ClassParents`
            /// :P2)&amp;(@`_.TemplateBody` :P3))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclClassTemplate _");
                builder.Append(": (");
                
                builder.Append("(");
                
                
                builder.Append("@`_.EarlyDefs` :");
                EarlyDefsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.ClassParents` :");
                ClassParentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                
                builder.Append("(");
                
                
                builder.Append("@`_.TemplateBody` :");
                TemplateBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                
                builder.Append(")");
                
                builder.Append(")");
                
            }
        }
        
        public partial class SclConstrMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// Sub-matcher for the AnnotType property of an SclConstr node.
            /// </summary>
            private IMatcher AnnotTypePropMatcher;
            /// <summary>
            /// Sequence matcher for the list of SclArgumentExprs held by an SclConstr node.
            /// </summary>
            private ISeqMatcher<SclArgumentExprs> ArgumentExprsPropMatcher;

            /// <summary>
            /// Stores the AnnotType matcher and the argument-list matcher for this matcher's
            /// operations.
            /// </summary>
            public SclConstrMatcher(IMatcher AnnotTypePropMatcher, ISeqMatcher<SclArgumentExprs> ArgumentExprsPropMatcher)
            {
                    this.AnnotTypePropMatcher = AnnotTypePropMatcher;
                    this.ArgumentExprsPropMatcher = ArgumentExprsPropMatcher;
            }
        }
        
    }
}
