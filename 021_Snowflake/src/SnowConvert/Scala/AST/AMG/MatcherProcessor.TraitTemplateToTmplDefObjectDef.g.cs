namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        public partial class SclTraitTemplateMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Prints this matcher's pattern as "(SclTraitTemplate _: ((@`_.EarlyDefs`
            /// :...)&amp;(@`_.TraitParents` :...)&amp;(@`_.TemplateBody` :...)))". Each child
            /// matcher writes its own pattern text in place of the "...".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTraitTemplate _");
                builder.Append(": (");
                builder.Append("(");
                // Every property clause has the form "(@`_.Name` :" followed by the child pattern
                // and ")". Clauses are joined with "&", so all of them must hold for the node to
                // match.
                builder.Append("@`_.EarlyDefs` :");
                this.EarlyDefsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TraitParents` :");
                this.TraitParentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TemplateBody` :");
                this.TemplateBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an SclTypeDcl node by checking Id, then TypeParamClause, LowerType and UpperType
        /// in that order. The three optional parts use OptionMatcher, so whether a part is present
        /// must agree with whether a pattern was specified for it.
        /// </summary>
        public class SclTypeDclMatcher : BaseTypeMatcher
        {
            
            private IMatcher IdPropMatcher;
            
            private OptionMatcher TypeParamClausePropMatcher;
            
            private OptionMatcher LowerTypePropMatcher;
            
            private OptionMatcher UpperTypePropMatcher;
            
            /// <summary>
            /// The constructor keeps the child matchers as given. Each one must be non-null,
            /// because Match, MultiMatchCompound and GenerateMatchinePattern use all of them
            /// without a null check.
            /// </summary>
            public SclTypeDclMatcher(IMatcher IdPropMatcher, OptionMatcher TypeParamClausePropMatcher, OptionMatcher LowerTypePropMatcher, OptionMatcher UpperTypePropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
                this.TypeParamClausePropMatcher = TypeParamClausePropMatcher;
                this.LowerTypePropMatcher = LowerTypePropMatcher;
                this.UpperTypePropMatcher = UpperTypePropMatcher;
            }
            
            /// <summary>
            /// Single match. It returns the first failing child result as it is, not the combined
            /// result, so on failure the caller sees only that part's outcome. A node of any other
            /// type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cmpRes;
                if ((compound is SclTypeDcl) 
                            == true)
                {
                    SclTypeDcl node = ((SclTypeDcl)(compound));
                    cmpRes = new MatchResult(true);
                    // Id is an atom, so it goes through MatchAtom, while the optional parts below
                    // go through MatchCompound.
                    IMatchResult tmpRes = IdPropMatcher.MatchAtom(node.Id);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    // Combine folds this part's result into the running result. The final result
                    // is the product of all parts, built in declaration order.
                    cmpRes = cmpRes.Combine(tmpRes);
                    // Optional-part rule. If the node has the part and the pattern specifies it,
                    // the outcome comes from the inner matcher. If both lack it, the result is a
                    // neutral success. If only one side has it, the match fails. An unspecified
                    // pattern therefore matches only when the part is absent; it does not act as a
                    // wildcard.
                    if ((node.TypeParamClause.HasValue && this.TypeParamClausePropMatcher.Specified))
                    {
                        tmpRes = TypeParamClausePropMatcher.Matcher.MatchCompound(node.TypeParamClause.Value);
                    }
                    else
                    {
                        if ((node.TypeParamClause.HasValue == false) 
                                    && (TypeParamClausePropMatcher.Specified == false))
                        {
                            tmpRes = new MatchResult(true);
                        }
                        else
                        {
                            tmpRes = MatchResult.Fail;
                        }
                    }
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                    if ((node.LowerType.HasValue && this.LowerTypePropMatcher.Specified))
                    {
                        tmpRes = LowerTypePropMatcher.Matcher.MatchCompound(node.LowerType.Value);
                    }
                    else
                    {
                        if ((node.LowerType.HasValue == false) 
                                    && (LowerTypePropMatcher.Specified == false))
                        {
                            tmpRes = new MatchResult(true);
                        }
                        else
                        {
                            tmpRes = MatchResult.Fail;
                        }
                    }
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                    if ((node.UpperType.HasValue && this.UpperTypePropMatcher.Specified))
                    {
                        tmpRes = UpperTypePropMatcher.Matcher.MatchCompound(node.UpperType.Value);
                    }
                    else
                    {
                        if ((node.UpperType.HasValue == false) 
                                    && (UpperTypePropMatcher.Specified == false))
                        {
                            tmpRes = new MatchResult(true);
                        }
                        else
                        {
                            tmpRes = MatchResult.Fail;
                        }
                    }
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                }
                else
                {
                    cmpRes = MatchResult.Fail;
                }
                return cmpRes;
            }
            
            /// <summary>
            /// Backtracking match. Each nested loop tries every way a child can match, starting
            /// from the state left by the previous child. Each complete combination is yielded as a
            /// separate result. A node of another type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // curr holds the partial result for the current branch. Each loop reassigns it
                // from its own loop variable before use, so sibling alternatives never see state
                // from one another.
                IMatchResult curr = currBs;
                if ((compound is SclTypeDcl) 
                            == true)
                {
                    SclTypeDcl node = ((SclTypeDcl)(compound));
                    foreach (IMatchResult check in IdPropMatcher.MultiMatchAtom(node.Id, curr, ctxt))
                    {
                        curr = check;
                        IEnumerable<IMatchResult> recres2;
                        if ((node.TypeParamClause.HasValue && this.TypeParamClausePropMatcher.Specified))
                        {
                            recres2 = TypeParamClausePropMatcher.Matcher.MultiMatchCompound(node.TypeParamClause.Value, curr, ctxt);
                        }
                        else
                        {
                            if ((node.TypeParamClause.HasValue == false) 
                                        && (TypeParamClausePropMatcher.Specified == false))
                            {
                                // An optional part that is absent on both sides passes the current
                                // state through unchanged as a one-element sequence, so the
                                // nesting stays the same.
                                recres2 = MatchResult.SingleElementSequence(curr);
                            }
                            else
                            {
                                // A presence mismatch makes this part unmatchable. break leaves
                                // the Id loop, so no later Id alternative is tried, and the method
                                // then ends with no more results.
                                break;
                            }
                        }
                        foreach (IMatchResult check3 in recres2)
                        {
                            IEnumerable<IMatchResult> recres4;
                            curr = check3;
                            if ((node.LowerType.HasValue && this.LowerTypePropMatcher.Specified))
                            {
                                recres4 = LowerTypePropMatcher.Matcher.MultiMatchCompound(node.LowerType.Value, curr, ctxt);
                            }
                            else
                            {
                                if ((node.LowerType.HasValue == false) 
                                            && (LowerTypePropMatcher.Specified == false))
                                {
                                    recres4 = MatchResult.SingleElementSequence(curr);
                                }
                                else
                                {
                                    // A presence mismatch ends the whole enumeration. Results
                                    // already yielded from earlier branches stay with the caller.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult check5 in recres4)
                            {
                                IEnumerable<IMatchResult> recres6;
                                curr = check5;
                                if ((node.UpperType.HasValue && this.UpperTypePropMatcher.Specified))
                                {
                                    recres6 = UpperTypePropMatcher.Matcher.MultiMatchCompound(node.UpperType.Value, curr, ctxt);
                                }
                                else
                                {
                                    if ((node.UpperType.HasValue == false) 
                                                && (UpperTypePropMatcher.Specified == false))
                                    {
                                        recres6 = MatchResult.SingleElementSequence(curr);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                                // Only branches that get through all four parts reach this point,
                                // so every yielded result covers the whole node.
                                foreach (IMatchResult check7 in recres6)
                                {
                                    curr = check7;
                                    yield return curr;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Prints the pattern as "(SclTypeDcl _:
            /// (...Id...&amp;...TypeParamClause...&amp;...LowerType...&amp;...UpperType...))". The
            /// OptionMatcher fields print their own form, including when no pattern is specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTypeDcl _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                this.IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeParamClause` :");
                this.TypeParamClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LowerType` :");
                this.LowerTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UpperType` :");
                this.UpperTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an SclTypeDef node in the order Id, then the optional TypeParamClause, then the
        /// required Type.
        /// </summary>
        public class SclTypeDefMatcher : BaseTypeMatcher
        {
            
            private IMatcher IdPropMatcher;
            
            private OptionMatcher TypeParamClausePropMatcher;
            
            private IMatcher TypePropMatcher;
            
            public SclTypeDefMatcher(IMatcher IdPropMatcher, OptionMatcher TypeParamClausePropMatcher, IMatcher TypePropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
                this.TypeParamClausePropMatcher = TypeParamClausePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
            }
            
            /// <summary>
            /// Single match. It stops at the first failing part and returns that part's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cmpRes;
                if ((compound is SclTypeDef) 
                            == true)
                {
                    SclTypeDef node = ((SclTypeDef)(compound));
                    cmpRes = new MatchResult(true);
                    IMatchResult tmpRes = IdPropMatcher.MatchAtom(node.Id);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                    // Same presence rule as the other optional parts. A pattern and a node must
                    // agree on whether TypeParamClause is present before its content is compared.
                    if ((node.TypeParamClause.HasValue && this.TypeParamClausePropMatcher.Specified))
                    {
                        tmpRes = TypeParamClausePropMatcher.Matcher.MatchCompound(node.TypeParamClause.Value);
                    }
                    else
                    {
                        if ((node.TypeParamClause.HasValue == false) 
                                    && (TypeParamClausePropMatcher.Specified == false))
                        {
                            tmpRes = new MatchResult(true);
                        }
                        else
                        {
                            tmpRes = MatchResult.Fail;
                        }
                    }
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                    // Type is required. It is always matched once the earlier parts succeed.
                    tmpRes = TypePropMatcher.MatchCompound(node.Type);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                }
                else
                {
                    cmpRes = MatchResult.Fail;
                }
                return cmpRes;
            }
            
            /// <summary>
            /// Backtracking match over Id, TypeParamClause and Type. The number of results is the
            /// product of the alternatives each part yields along a surviving branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is SclTypeDef) 
                            == true)
                {
                    SclTypeDef node = ((SclTypeDef)(compound));
                    foreach (IMatchResult check in IdPropMatcher.MultiMatchAtom(node.Id, curr, ctxt))
                    {
                        IEnumerable<IMatchResult> recres2;
                        curr = check;
                        if ((node.TypeParamClause.HasValue && this.TypeParamClausePropMatcher.Specified))
                        {
                            recres2 = TypeParamClausePropMatcher.Matcher.MultiMatchCompound(node.TypeParamClause.Value, curr, ctxt);
                        }
                        else
                        {
                            if ((node.TypeParamClause.HasValue == false) 
                                        && (TypeParamClausePropMatcher.Specified == false))
                            {
                                recres2 = MatchResult.SingleElementSequence(curr);
                            }
                            else
                            {
                                // A TypeParamClause presence mismatch leaves the Id loop, so the
                                // sequence ends without results from this node.
                                break;
                            }
                        }
                        foreach (IMatchResult check3 in recres2)
                        {
                            curr = check3;
                            foreach (IMatchResult check4 in TypePropMatcher.MultiMatchCompound(node.Type, curr, ctxt))
                            {
                                curr = check4;
                                yield return curr;
                            }
                        }
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTypeDef _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                this.IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeParamClause` :");
                this.TypeParamClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a whole SclUnit in the order Packages sequence, NewLine sequence, then the
        /// optional Definitions.
        /// </summary>
        public class SclUnitMatcher : BaseTypeMatcher
        {
            
            private ISeqMatcher<SclPackage> PackagesPropMatcher;
            
            private ISeqMatcher<SclPunctuator> NewLinePropMatcher;
            
            private OptionMatcher DefinitionsPropMatcher;
            
            public SclUnitMatcher(ISeqMatcher<SclPackage> PackagesPropMatcher, ISeqMatcher<SclPunctuator> NewLinePropMatcher, OptionMatcher DefinitionsPropMatcher)
            {
                this.PackagesPropMatcher = PackagesPropMatcher;
                this.NewLinePropMatcher = NewLinePropMatcher;
                this.DefinitionsPropMatcher = DefinitionsPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cmpRes;
                if ((compound is SclUnit) 
                            == true)
                {
                    SclUnit node = ((SclUnit)(compound));
                    cmpRes = new MatchResult(true);
                    // Sequence matchers are given start index 0, so the pattern must account for
                    // the list from its first element.
                    IMatchResult tmpRes = PackagesPropMatcher.Match(0, node.Packages);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                    // NewLine is matched as a punctuator sequence in the same way as Packages.
                    // Each one is checked independently from its own index 0.
                    tmpRes = NewLinePropMatcher.Match(0, node.NewLine);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                    // Definitions follows the optional-part rule. A unit without Definitions
                    // matches only a pattern that leaves Definitions unspecified.
                    if ((node.Definitions.HasValue && this.DefinitionsPropMatcher.Specified))
                    {
                        tmpRes = DefinitionsPropMatcher.Matcher.MatchCompound(node.Definitions.Value);
                    }
                    else
                    {
                        if ((node.Definitions.HasValue == false) 
                                    && (DefinitionsPropMatcher.Specified == false))
                        {
                            tmpRes = new MatchResult(true);
                        }
                        else
                        {
                            tmpRes = MatchResult.Fail;
                        }
                    }
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                }
                else
                {
                    cmpRes = MatchResult.Fail;
                }
                return cmpRes;
            }
            
            /// <summary>
            /// Backtracking match. Packages may split in several ways, and for each split every
            /// NewLine alternative is tried, then every Definitions alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is SclUnit) 
                            == true)
                {
                    SclUnit node = ((SclUnit)(compound));
                    // The sequence matcher continues from curr. Bindings made while matching
                    // Packages are then visible to the NewLine and Definitions steps of the same
                    // branch.
                    foreach (IMatchResult check in PackagesPropMatcher.MultiMatch(0, node.Packages, curr, ctxt))
                    {
                        curr = check;
                        foreach (IMatchResult check3 in NewLinePropMatcher.MultiMatch(0, node.NewLine, curr, ctxt))
                        {
                            IEnumerable<IMatchResult> recres4;
                            curr = check3;
                            if ((node.Definitions.HasValue && this.DefinitionsPropMatcher.Specified))
                            {
                                recres4 = DefinitionsPropMatcher.Matcher.MultiMatchCompound(node.Definitions.Value, curr, ctxt);
                            }
                            else
                            {
                                if ((node.Definitions.HasValue == false) 
                                            && (DefinitionsPropMatcher.Specified == false))
                                {
                                    recres4 = MatchResult.SingleElementSequence(curr);
                                }
                                else
                                {
                                    // A Definitions presence mismatch ends the enumeration
                                    // entirely, including any Packages or NewLine alternatives not
                                    // yet tried.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult check5 in recres4)
                            {
                                curr = check5;
                                yield return curr;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Prints the pattern as "(SclUnit _: ((@`_.Packages` :...)&amp;(@`_.NewLine`
            /// :...)&amp;(@`_.Definitions` :...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclUnit _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Packages` :");
                this.PackagesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewLine` :");
                this.NewLinePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Definitions` :");
                this.DefinitionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an SclValDcl node with both Ids and Type required. Both are compared as
        /// compounds, in that order.
        /// </summary>
        public class SclValDclMatcher : BaseTypeMatcher
        {
            
            private IMatcher IdsPropMatcher;
            
            private IMatcher TypePropMatcher;
            
            public SclValDclMatcher(IMatcher IdsPropMatcher, IMatcher TypePropMatcher)
            {
                this.IdsPropMatcher = IdsPropMatcher;
                this.TypePropMatcher = TypePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cmpRes;
                if ((compound is SclValDcl) 
                            == true)
                {
                    SclValDcl node = ((SclValDcl)(compound));
                    cmpRes = new MatchResult(true);
                    // Ids is matched as one compound node, not through a sequence matcher.
                    IMatchResult tmpRes = IdsPropMatcher.MatchCompound(node.Ids);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                    // Type is checked only after Ids succeeds. A failure here returns the Type
                    // result alone.
                    tmpRes = TypePropMatcher.MatchCompound(node.Type);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                }
                else
                {
                    cmpRes = MatchResult.Fail;
                }
                return cmpRes;
            }
            
            /// <summary>
            /// Backtracking match. Every Ids alternative is paired with every Type alternative that
            /// follows from it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is SclValDcl) 
                            == true)
                {
                    SclValDcl node = ((SclValDcl)(compound));
                    foreach (IMatchResult check in IdsPropMatcher.MultiMatchCompound(node.Ids, curr, ctxt))
                    {
                        curr = check;
                        foreach (IMatchResult check2 in TypePropMatcher.MultiMatchCompound(node.Type, curr, ctxt))
                        {
                            curr = check2;
                            yield return curr;
                        }
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclValDcl _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ids` :");
                this.IdsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an SclVarDcl node. Its shape is the same as SclValDclMatcher: Ids then Type,
        /// both required compounds.
        /// </summary>
        public class SclVarDclMatcher : BaseTypeMatcher
        {
            
            private IMatcher IdsPropMatcher;
            
            private IMatcher TypePropMatcher;
            
            public SclVarDclMatcher(IMatcher IdsPropMatcher, IMatcher TypePropMatcher)
            {
                this.IdsPropMatcher = IdsPropMatcher;
                this.TypePropMatcher = TypePropMatcher;
            }
            
            /// <summary>
            /// Single match. Fails on the first failing part or when the node is not an SclVarDcl.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cmpRes;
                if ((compound is SclVarDcl) 
                            == true)
                {
                    SclVarDcl node = ((SclVarDcl)(compound));
                    cmpRes = new MatchResult(true);
                    IMatchResult tmpRes = IdsPropMatcher.MatchCompound(node.Ids);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                    tmpRes = TypePropMatcher.MatchCompound(node.Type);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                }
                else
                {
                    cmpRes = MatchResult.Fail;
                }
                return cmpRes;
            }
            
            /// <summary>
            /// Backtracking match. Yields each Ids/Type combination, or nothing if the node is of
            /// another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is SclVarDcl) 
                            == true)
                {
                    SclVarDcl node = ((SclVarDcl)(compound));
                    foreach (IMatchResult check in IdsPropMatcher.MultiMatchCompound(node.Ids, curr, ctxt))
                    {
                        curr = check;
                        foreach (IMatchResult check2 in TypePropMatcher.MultiMatchCompound(node.Type, curr, ctxt))
                        {
                            curr = check2;
                            yield return curr;
                        }
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclVarDcl _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ids` :");
                this.IdsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an SclWithAnnotType node with its single required child, AnnotType.
        /// </summary>
        public class SclWithAnnotTypeMatcher : BaseTypeMatcher
        {
            
            private IMatcher AnnotTypePropMatcher;
            
            public SclWithAnnotTypeMatcher(IMatcher AnnotTypePropMatcher)
            {
                this.AnnotTypePropMatcher = AnnotTypePropMatcher;
            }
            
            /// <summary>
            /// With only one child, the result is that child's result combined into a neutral
            /// success, or the child's failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cmpRes;
                if ((compound is SclWithAnnotType) 
                            == true)
                {
                    SclWithAnnotType node = ((SclWithAnnotType)(compound));
                    cmpRes = new MatchResult(true);
                    IMatchResult tmpRes = AnnotTypePropMatcher.MatchCompound(node.AnnotType);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                }
                else
                {
                    cmpRes = MatchResult.Fail;
                }
                return cmpRes;
            }
            
            /// <summary>
            /// Passes through every alternative the AnnotType matcher yields, in the order it
            /// yields them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is SclWithAnnotType) 
                            == true)
                {
                    SclWithAnnotType node = ((SclWithAnnotType)(compound));
                    foreach (IMatchResult check in AnnotTypePropMatcher.MultiMatchCompound(node.AnnotType, curr, ctxt))
                    {
                        curr = check;
                        yield return curr;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclWithAnnotType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AnnotType` :");
                this.AnnotTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an SclTmplDefClassDef node in the order optional Case, then required ClassDef.
        /// </summary>
        public class SclTmplDefClassDefMatcher : BaseTypeMatcher
        {
            
            private OptionMatcher CasePropMatcher;
            
            private IMatcher ClassDefPropMatcher;
            
            public SclTmplDefClassDefMatcher(OptionMatcher CasePropMatcher, IMatcher ClassDefPropMatcher)
            {
                this.CasePropMatcher = CasePropMatcher;
                this.ClassDefPropMatcher = ClassDefPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult cmpRes;
                if ((compound is SclTmplDefClassDef) 
                            == true)
                {
                    SclTmplDefClassDef node = ((SclTmplDefClassDef)(compound));
                    cmpRes = new MatchResult(true);
                    IMatchResult tmpRes;
                    // Case is an atom. When both node and pattern have it, the inner matcher
                    // compares it with MatchAtom.
                    if ((node.Case.HasValue && this.CasePropMatcher.Specified))
                    {
                        tmpRes = CasePropMatcher.Matcher.MatchAtom(node.Case.Value);
                    }
                    else
                    {
                        // An absent Case matches only an unspecified Case pattern. A Case that is
                        // present without a Case pattern fails.
                        if ((node.Case.HasValue == false) 
                                    && (CasePropMatcher.Specified == false))
                        {
                            tmpRes = new MatchResult(true);
                        }
                        else
                        {
                            tmpRes = MatchResult.Fail;
                        }
                    }
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                    tmpRes = ClassDefPropMatcher.MatchCompound(node.ClassDef);
                    if ((tmpRes.Success == false))
                    {
                        return tmpRes;
                    }
                    cmpRes = cmpRes.Combine(tmpRes);
                }
                else
                {
                    cmpRes = MatchResult.Fail;
                }
                return cmpRes;
            }
            
            /// <summary>
            /// Backtracking match. The Case decision comes first and outside any loop, so a
            /// presence mismatch yields nothing at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if ((compound is SclTmplDefClassDef) 
                            == true)
                {
                    SclTmplDefClassDef node = ((SclTmplDefClassDef)(compound));
                    IEnumerable<IMatchResult> recres2;
                    if ((node.Case.HasValue && this.CasePropMatcher.Specified))
                    {
                        // Case alternatives are enumerated as atoms. Each one then seeds a full
                        // enumeration of ClassDef.
                        recres2 = CasePropMatcher.Matcher.MultiMatchAtom(node.Case.Value, curr, ctxt);
                    }
                    else
                    {
                        if ((node.Case.HasValue == false) 
                                    && (CasePropMatcher.Specified == false))
                        {
                            recres2 = MatchResult.SingleElementSequence(curr);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    foreach (IMatchResult check3 in recres2)
                    {
                        curr = check3;
                        // Every ClassDef alternative for the current Case branch is yielded as a
                        // separate result.
                        foreach (IMatchResult check in ClassDefPropMatcher.MultiMatchCompound(node.ClassDef, curr, ctxt))
                        {
                            curr = check;
                            yield return curr;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Prints the pattern as "(SclTmplDefClassDef _: ((@`_.Case` :...)&amp;(@`_.ClassDef`
            /// :...)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclTmplDefClassDef _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Case` :");
                this.CasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ClassDef` :");
                this.ClassDefPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SclTmplDefObjectDefMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Case is optional, as in SclTmplDefClassDefMatcher, and follows the same presence
            /// rule.
            /// </summary>
            private OptionMatcher CasePropMatcher;

            /// <summary>
            /// ObjectDef is held as a required child matcher.
            /// </summary>
            private IMatcher ObjectDefPropMatcher;
        }
    }
}
