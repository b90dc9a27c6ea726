/*
 * Matches Scala type-syntax tree nodes against patterns, using one nested matcher class per node
 * kind, each holding sub-matchers for that node's properties. Match checks a node in one pass. It
 * starts from a fresh successful result, runs the property matchers in declaration order, stops at
 * the first failure and folds the successes together with Combine. MultiMatchCompound instead
 * lazily enumerates every combination of alternative property results, threading the running
 * result from each property into the next. GenerateMatchinePattern writes the same structure as
 * text, naming the node type and joining its property patterns with &.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
  
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {

        // BEGIN TypeDef ================================
        public partial class SclIdCompoundTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields one result per pair of an Id match and a CompoundType match, depth first. If
            /// the Id matcher yields 2 results and the CompoundType matcher yields 3 for each, 6
            /// results come out, and the first three are all built on the first Id result. Nothing
            /// is yielded when the node is of another kind or when either property has no match.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The running result starts as the caller's result, so whatever was matched before
                // this node is carried into the property matchers.
                IMatchResult bs = currBs;
        
                // A node of another kind produces an empty sequence, not a failure result.
                if (compound is SclIdCompoundType)
                {
                    var srcNode = (SclIdCompoundType) compound;
        
                    // Id is an atom, so it goes through MultiMatchAtom. Each of its results
                    // becomes the starting point for the CompoundType matcher.
                    foreach (var s3 in IdPropMatcher.MultiMatchAtom(srcNode.Id, bs, ctxt))
                    {
                        // bs is overwritten on each outer pass, so every Id alternative starts the
                        // inner matcher from its own result, not from one left by an earlier
                        // alternative.
                        bs = s3;
                        // The inner sequence receives bs as it stands at this moment. Reassigning
                        // bs inside the inner loop does not change what this enumerator was given.
                        foreach (var s4 in CompoundTypePropMatcher.MultiMatchCompound(srcNode.CompoundType, bs, ctxt))
                        {
                            bs = s4;
                            // As an iterator, this method computes later combinations only when
                            // the caller advances. A caller that stops early leaves the rest
                            // unexplored.
                            yield return bs;
                        }
                    }
                }
            }
          
            /// <summary>
            /// With Id pattern A and CompoundType pattern B, this writes (SclIdCompoundType _:
            /// ((@`_.Id` :A)&amp;(@`_.CompoundType` :B))). Every opening append has a matching
            /// closing append, and they must stay paired for the brackets to balance.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclIdCompoundType _");
                      builder.Append(": (");
                        builder.Append("(");
                          // Each property is labelled @`_.Name` ahead of its sub-pattern, where _
                          // is the name written for the node just above.
                          builder.Append("@`_.Id` :");
                          IdPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        // & separates the two property sub-patterns, mirroring how the property
                        // matchers are chained one after the other.
                        builder.Append("&");
                        builder.Append("(");
                          builder.Append("@`_.CompoundType` :");
                          CompoundTypePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public class SclInfixTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher applied to the node's single CompoundType child.
            /// </summary>
            private IMatcher CompoundTypePropMatcher;
            /// <summary>
            /// Sequence matcher applied to the node's IdCompoundType list.
            /// </summary>
            private ISeqMatcher<SclIdCompoundType> IdCompoundTypePropMatcher;
        
            /// <summary>
            /// The property matchers are supplied from outside, so one matcher class serves any
            /// pattern over SclInfixType nodes.
            /// </summary>
            public SclInfixTypeMatcher(IMatcher CompoundTypePropMatcher, ISeqMatcher<SclIdCompoundType> IdCompoundTypePropMatcher)
            {
                this.CompoundTypePropMatcher = CompoundTypePropMatcher;
                this.IdCompoundTypePropMatcher = IdCompoundTypePropMatcher;
        
            }
        
            /// <summary>
            /// Single-result check. It starts from a fresh successful result, so unlike
            /// MultiMatchCompound it sees nothing matched earlier by the caller. A failing property
            /// returns that property's own result instead of MatchResult.Fail, and a node of
            /// another type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclInfixType)
                {
                    var srcNode = (SclInfixType) compound;
                    IMatchResult bs = new MatchResult(true);
                    // CompoundType is checked first. If it fails, the IdCompoundType list is never
                    // examined.
                    var s1 = CompoundTypePropMatcher.MatchCompound(srcNode.CompoundType);
                    if (!s1.Success) return s1;
                    // The value Combine returns becomes the accumulated result carried on to the
                    // next property.
                    bs = bs.Combine(s1);
                    // The sequence matcher receives 0 and the whole IdCompoundType list, with no
                    // element-by-element work done here.
                    var s2 = IdCompoundTypePropMatcher.Match(0, srcNode.IdCompoundType);
                    if (!s2.Success) return s2;
                    bs = bs.Combine(s2);
                    
                    // Reaching this line means both properties succeeded, and bs holds their
                    // combined result.
                    return bs;
                }        

                // Any other node type fails outright.
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Uses the same two-level enumeration as the Id and CompoundType matcher above, here
            /// over CompoundType and then IdCompoundType. Property order matters, because the later
            /// matcher starts from the result the earlier one produced.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
        
                if (compound is SclInfixType)
                {
                    var srcNode = (SclInfixType) compound;
        
                    foreach (var s3 in CompoundTypePropMatcher.MultiMatchCompound(srcNode.CompoundType, bs, ctxt))
                    {
                        bs = s3;
                        // The sequence matcher's multi-match also takes 0 and the whole list. It
                        // may yield any number of results, each passed straight out.
                        foreach (var s4 in IdCompoundTypePropMatcher.MultiMatch(0, srcNode.IdCompoundType, bs, ctxt))
                        {
                            bs = s4;
                            yield return bs;
                        }
                    }
                }
            }
          
            /// <summary>
            /// With pattern A for CompoundType and B for IdCompoundType, this writes (SclInfixType
            /// _: ((@`_.CompoundType` :A)&amp;(@`_.IdCompoundType` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclInfixType _");
                      builder.Append(": (");
                        builder.Append("(");
                          builder.Append("@`_.CompoundType` :");
                          CompoundTypePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                          builder.Append("@`_.IdCompoundType` :");
                          IdCompoundTypePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public class SclLowerTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the node's Type child, set once by the constructor.
            /// </summary>
            private IMatcher TypePropMatcher;
        
            public SclLowerTypeMatcher(IMatcher TypePropMatcher)
            {
                this.TypePropMatcher = TypePropMatcher;
        
            }
        
            /// <summary>
            /// With one property, the result is either a fresh success combined with the Type
            /// result, or the Type matcher's own failing result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclLowerType)
                {
                    var srcNode = (SclLowerType) compound;
                    IMatchResult bs = new MatchResult(true);
                    // The Type child is a compound, so it goes through MatchCompound.
                    var s1 = TypePropMatcher.MatchCompound(srcNode.Type);
                    if (!s1.Success) return s1;
                    bs = bs.Combine(s1);
                    
                    return bs;
                }        

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// One property means one loop. Each Type result is passed straight through, so the
            /// number of yields equals the Type matcher's count, and is zero when it has none.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
        
                if (compound is SclLowerType)
                {
                    var srcNode = (SclLowerType) compound;
        
                    // The caller's current result seeds the Type matcher, so earlier matches stay
                    // visible to it.
                    foreach (var s3 in TypePropMatcher.MultiMatchCompound(srcNode.Type, bs, ctxt))
                    {
                        bs = s3;
                        yield return bs;
                    }
                }
            }
          
            /// <summary>
            /// For Type pattern T this writes (SclLowerType _: ((@`_.Type` :T))). Single-property
            /// nodes keep the same bracket layout as multi-property ones, only without &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclLowerType _");
                      builder.Append(": (");
                        builder.Append("(");
                          builder.Append("@`_.Type` :");
                          TypePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public class SclRefinementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the node's RefineStats list.
            /// </summary>
            private ISeqMatcher<SclRefineStat> RefineStatsPropMatcher;
        
            public SclRefinementMatcher(ISeqMatcher<SclRefineStat> RefineStatsPropMatcher)
            {
                this.RefineStatsPropMatcher = RefineStatsPropMatcher;
        
            }
        
            /// <summary>
            /// The whole RefineStats list is handed to the sequence matcher. An empty list is
            /// passed on as is, and whether it matches is decided by that matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclRefinement)
                {
                    var srcNode = (SclRefinement) compound;
                    IMatchResult bs = new MatchResult(true);
                    // The first argument 0 goes to the sequence matcher together with the list.
                    var s1 = RefineStatsPropMatcher.Match(0, srcNode.RefineStats);
                    if (!s1.Success) return s1;
                    bs = bs.Combine(s1);
                    
                    return bs;
                }        

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields each result the sequence matcher produces for RefineStats, each seeded with
            /// the caller's current result, or nothing for another node type.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
        
                if (compound is SclRefinement)
                {
                    var srcNode = (SclRefinement) compound;
        
                    foreach (var s3 in RefineStatsPropMatcher.MultiMatch(0, srcNode.RefineStats, bs, ctxt))
                    {
                        bs = s3;
                        yield return bs;
                    }
                }
            }
          
            /// <summary>
            /// For sequence pattern S this writes (SclRefinement _: ((@`_.RefineStats` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclRefinement _");
                      builder.Append(": (");
                        builder.Append("(");
                          builder.Append("@`_.RefineStats` :");
                          RefineStatsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public class SclTypeArgsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A plain matcher, not a sequence matcher: Types is handed to MatchCompound as one
            /// compound node.
            /// </summary>
            private IMatcher TypesPropMatcher;
        
            public SclTypeArgsMatcher(IMatcher TypesPropMatcher)
            {
                this.TypesPropMatcher = TypesPropMatcher;
        
            }
        
            /// <summary>
            /// Passes or fails exactly as the Types matcher does on the node's Types child, unless
            /// the node is not an SclTypeArgs, which fails outright.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclTypeArgs)
                {
                    var srcNode = (SclTypeArgs) compound;
                    IMatchResult bs = new MatchResult(true);
                    // Types goes through MatchCompound as a single child here, while
                    // SclTypesMatcher below walks its Types as a list.
                    var s1 = TypesPropMatcher.MatchCompound(srcNode.Types);
                    if (!s1.Success) return s1;
                    bs = bs.Combine(s1);
                    
                    return bs;
                }        

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Each result of the Types matcher, seeded with the caller's result, is yielded
            /// unchanged.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
        
                if (compound is SclTypeArgs)
                {
                    var srcNode = (SclTypeArgs) compound;
        
                    foreach (var s3 in TypesPropMatcher.MultiMatchCompound(srcNode.Types, bs, ctxt))
                    {
                        bs = s3;
                        yield return bs;
                    }
                }
            }
          
            /// <summary>
            /// For pattern T this writes (SclTypeArgs _: ((@`_.Types` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclTypeArgs _");
                      builder.Append(": (");
                        builder.Append("(");
                          builder.Append("@`_.Types` :");
                          TypesPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public class SclTypeParamClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the SclVariantTypeParam elements of VariantTypeSeq.
            /// </summary>
            private ISeqMatcher<SclVariantTypeParam> VariantTypeSeqPropMatcher;
        
            public SclTypeParamClauseMatcher(ISeqMatcher<SclVariantTypeParam> VariantTypeSeqPropMatcher)
            {
                this.VariantTypeSeqPropMatcher = VariantTypeSeqPropMatcher;
        
            }
        
            /// <summary>
            /// Delegates the whole VariantTypeSeq list to the sequence matcher with 0 as the first
            /// argument, and fails outright for any other node type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclTypeParamClause)
                {
                    var srcNode = (SclTypeParamClause) compound;
                    IMatchResult bs = new MatchResult(true);
                    var s1 = VariantTypeSeqPropMatcher.Match(0, srcNode.VariantTypeSeq);
                    if (!s1.Success) return s1;
                    bs = bs.Combine(s1);
                    
                    return bs;
                }        

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields each sequence-matcher result for VariantTypeSeq in turn, starting from the
            /// caller's current result.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
        
                if (compound is SclTypeParamClause)
                {
                    var srcNode = (SclTypeParamClause) compound;
        
                    foreach (var s3 in VariantTypeSeqPropMatcher.MultiMatch(0, srcNode.VariantTypeSeq, bs, ctxt))
                    {
                        bs = s3;
                        yield return bs;
                    }
                }
            }
          
            /// <summary>
            /// For sequence pattern S this writes (SclTypeParamClause _: ((@`_.VariantTypeSeq`
            /// :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclTypeParamClause _");
                      builder.Append(": (");
                        builder.Append("(");
                          builder.Append("@`_.VariantTypeSeq` :");
                          VariantTypeSeqPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public class SclTypesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Unlike SclTypeArgsMatcher, this class treats Types as a list and uses a sequence
            /// matcher over SclType elements.
            /// </summary>
            private ISeqMatcher<SclType> TypesPropMatcher;
        
            public SclTypesMatcher(ISeqMatcher<SclType> TypesPropMatcher)
            {
                this.TypesPropMatcher = TypesPropMatcher;
        
            }
        
            /// <summary>
            /// Success requires the node to be an SclTypes and the sequence matcher to accept its
            /// Types list starting from 0.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclTypes)
                {
                    var srcNode = (SclTypes) compound;
                    IMatchResult bs = new MatchResult(true);
                    var s1 = TypesPropMatcher.Match(0, srcNode.Types);
                    if (!s1.Success) return s1;
                    bs = bs.Combine(s1);
                    
                    return bs;
                }        

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Every result of the sequence match over Types is yielded, each seeded with the
            /// caller's result.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
        
                if (compound is SclTypes)
                {
                    var srcNode = (SclTypes) compound;
        
                    foreach (var s3 in TypesPropMatcher.MultiMatch(0, srcNode.Types, bs, ctxt))
                    {
                        bs = s3;
                        yield return bs;
                    }
                }
            }
          
            /// <summary>
            /// For sequence pattern S this writes (SclTypes _: ((@`_.Types` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclTypes _");
                      builder.Append(": (");
                        builder.Append("(");
                          builder.Append("@`_.Types` :");
                          TypesPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public class SclUpperTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the node's Type child.
            /// </summary>
            private IMatcher TypePropMatcher;
        
            public SclUpperTypeMatcher(IMatcher TypePropMatcher)
            {
                this.TypePropMatcher = TypePropMatcher;
        
            }
        
            /// <summary>
            /// Has the same shape as SclLowerTypeMatcher, differing only in the node type tested.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclUpperType)
                {
                    var srcNode = (SclUpperType) compound;
                    IMatchResult bs = new MatchResult(true);
                    var s1 = TypePropMatcher.MatchCompound(srcNode.Type);
                    if (!s1.Success) return s1;
                    bs = bs.Combine(s1);
                    
                    return bs;
                }        

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields each Type-matcher result in turn, and nothing when the node is not an
            /// SclUpperType.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
        
                if (compound is SclUpperType)
                {
                    var srcNode = (SclUpperType) compound;
        
                    foreach (var s3 in TypePropMatcher.MultiMatchCompound(srcNode.Type, bs, ctxt))
                    {
                        bs = s3;
                        yield return bs;
                    }
                }
            }
          
            /// <summary>
            /// For pattern T this writes (SclUpperType _: ((@`_.Type` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclUpperType _");
                      builder.Append(": (");
                        builder.Append("(");
                          builder.Append("@`_.Type` :");
                          TypePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public class SclVariantTypeParamMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Annotations list.
            /// </summary>
            private ISeqMatcher<SclAnnotation> AnnotationsPropMatcher;
            /// <summary>
            /// Wraps the optional PlusOrMinus property. Specified tells whether the pattern expects
            /// a value, and Matcher checks the value when both sides have one.
            /// </summary>
            private OptionMatcher PlusOrMinusPropMatcher;
            /// <summary>
            /// Matcher for the TypeParam child.
            /// </summary>
            private IMatcher TypeParamPropMatcher;
        
            public SclVariantTypeParamMatcher(ISeqMatcher<SclAnnotation> AnnotationsPropMatcher, OptionMatcher PlusOrMinusPropMatcher, IMatcher TypeParamPropMatcher)
            {
                this.AnnotationsPropMatcher = AnnotationsPropMatcher;
                this.PlusOrMinusPropMatcher = PlusOrMinusPropMatcher;
                this.TypeParamPropMatcher = TypeParamPropMatcher;
        
            }
        
            /// <summary>
            /// Checks Annotations, then the optional PlusOrMinus, then TypeParam, and stops at the
            /// first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclVariantTypeParam)
                {
                    var srcNode = (SclVariantTypeParam) compound;
                    IMatchResult bs = new MatchResult(true);
                    var s1 = AnnotationsPropMatcher.Match(0, srcNode.Annotations);
                    if (!s1.Success) return s1;
                    bs = bs.Combine(s1);
                    IMatchResult s2;
                    // Optional-value rule: if the value is present and the pattern specifies it,
                    // the atom matcher decides. If both are absent, that counts as success. If
                    // only one side has it, the match fails. For example, a node with no
                    // PlusOrMinus against a pattern that specifies one returns MatchResult.Fail
                    // before TypeParam is looked at.
                    if (srcNode.PlusOrMinus.HasValue && PlusOrMinusPropMatcher.Specified)
                        s2 = PlusOrMinusPropMatcher.Matcher.MatchAtom(srcNode.PlusOrMinus.Value);
                    else if (!srcNode.PlusOrMinus.HasValue && !PlusOrMinusPropMatcher.Specified)
                        s2 = new MatchResult(true);
                    else
                        s2 = MatchResult.Fail;
                    // Covers both a failing atom match and a presence mismatch.
                    if (!s2.Success) return s2;
                    bs = bs.Combine(s2);
                    // TypeParam is reached only after Annotations and PlusOrMinus have both
                    // succeeded.
                    var s3 = TypeParamPropMatcher.MatchCompound(srcNode.TypeParam);
                    if (!s3.Success) return s3;
                    bs = bs.Combine(s3);
                    
                    return bs;
                }        

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Multi-match with the same optional rule, nested three deep: Annotations, then
            /// PlusOrMinus, then TypeParam. Each level runs once per result of the level above.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
        
                if (compound is SclVariantTypeParam)
                {
                    var srcNode = (SclVariantTypeParam) compound;
        
                    foreach (var s3 in AnnotationsPropMatcher.MultiMatch(0, srcNode.Annotations, bs, ctxt))
                    {
                        bs = s3;
                        IEnumerable< IMatchResult > x4;
                        // When node and pattern disagree about PlusOrMinus, break leaves the
                        // Annotations loop. The test does not depend on s3, so this happens on the
                        // first Annotations result, and the whole enumeration ends without
                        // yielding anything. When both are absent, x4 is a one-element sequence
                        // holding the current bs, so the loop below runs once with it.
                        if (srcNode.PlusOrMinus.HasValue && PlusOrMinusPropMatcher.Specified)
                            x4 = PlusOrMinusPropMatcher.Matcher.MultiMatchAtom(srcNode.PlusOrMinus.Value, bs, ctxt);
                        else if (!srcNode.PlusOrMinus.HasValue && !PlusOrMinusPropMatcher.Specified)
                            x4 = MatchResult.SingleElementSequence(bs);
                        else
                            break;
                        // Each PlusOrMinus result, or the carried-over bs, seeds the TypeParam
                        // matcher.
                        foreach (var s5 in x4)
                        {
                            bs = s5;
                            // Every surviving combination ends here. The total yield count is the
                            // product of the counts at each level.
                            foreach (var s6 in TypeParamPropMatcher.MultiMatchCompound(srcNode.TypeParam, bs, ctxt))
                            {
                                bs = s6;
                                yield return bs;
                            }
                        }
                    }
                }
            }
          
            /// <summary>
            /// With patterns A, P and T this writes (SclVariantTypeParam _: ((@`_.Annotations`
            /// :A)&amp;(@`_.PlusOrMinus` :P)&amp;(@`_.TypeParam` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclVariantTypeParam _");
                      builder.Append(": (");
                        builder.Append("(");
                          builder.Append("@`_.Annotations` :");
                          AnnotationsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                          builder.Append("@`_.PlusOrMinus` :");
                          // The OptionMatcher writes the pattern text for the optional property
                          // itself.
                          PlusOrMinusPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                          builder.Append("@`_.TypeParam` :");
                          TypeParamPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public class SclViewTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the node's Type child.
            /// </summary>
            private IMatcher TypePropMatcher;
        
            public SclViewTypeMatcher(IMatcher TypePropMatcher)
            {
                this.TypePropMatcher = TypePropMatcher;
        
            }
        
            /// <summary>
            /// Has the same single-property shape as the Lower and Upper type matchers, testing for
            /// SclViewType.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclViewType)
                {
                    var srcNode = (SclViewType) compound;
                    IMatchResult bs = new MatchResult(true);
                    var s1 = TypePropMatcher.MatchCompound(srcNode.Type);
                    if (!s1.Success) return s1;
                    bs = bs.Combine(s1);
                    
                    return bs;
                }        

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields each Type-matcher result seeded with the caller's result, and nothing for
            /// another node kind.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
        
                if (compound is SclViewType)
                {
                    var srcNode = (SclViewType) compound;
        
                    foreach (var s3 in TypePropMatcher.MultiMatchCompound(srcNode.Type, bs, ctxt))
                    {
                        bs = s3;
                        yield return bs;
                    }
                }
            }
          
            /// <summary>
            /// For pattern T this writes (SclViewType _: ((@`_.Type` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclViewType _");
                      builder.Append(": (");
                        builder.Append("(");
                          builder.Append("@`_.Type` :");
                          TypePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public class SclSelfTypeIdMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Id atom.
            /// </summary>
            private IMatcher IdPropMatcher;
            /// <summary>
            /// Optional matcher for ColonType. It follows the same presence rule as PlusOrMinus
            /// above, but the value is a compound and goes through MatchCompound.
            /// </summary>
            private OptionMatcher ColonTypePropMatcher;
        
            public SclSelfTypeIdMatcher(IMatcher IdPropMatcher, OptionMatcher ColonTypePropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
                this.ColonTypePropMatcher = ColonTypePropMatcher;
        
            }
        
            /// <summary>
            /// Id must match first. ColonType is then checked under the optional-value rule.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SclSelfTypeId)
                {
                    var srcNode = (SclSelfTypeId) compound;
                    IMatchResult bs = new MatchResult(true);
                    // Id is an atom, so it goes through MatchAtom rather than MatchCompound.
                    var s1 = IdPropMatcher.MatchAtom(srcNode.Id);
                    if (!s1.Success) return s1;
                    bs = bs.Combine(s1);
                    IMatchResult s2;
                    // For example, a node with ColonType set against a pattern whose ColonType is
                    // not specified fails here, even though Id matched.
                    if (srcNode.ColonType.HasValue && ColonTypePropMatcher.Specified)
                        s2 = ColonTypePropMatcher.Matcher.MatchCompound(srcNode.ColonType.Value);
                    else if (!srcNode.ColonType.HasValue && !ColonTypePropMatcher.Specified)
                        s2 = new MatchResult(true);
                    else
                        s2 = MatchResult.Fail;
                    if (!s2.Success) return s2;
                    bs = bs.Combine(s2);
                    
                    return bs;
                }        

                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Enumerates Id results, and for each one the ColonType results under the optional
            /// rule.
            /// </summary>
            public override IEnumerable< IMatchResult > MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
        
                if (compound is SclSelfTypeId)
                {
                    var srcNode = (SclSelfTypeId) compound;
        
                    foreach (var s3 in IdPropMatcher.MultiMatchAtom(srcNode.Id, bs, ctxt))
                    {
                        bs = s3;
                        IEnumerable< IMatchResult > x4;
                        // A presence mismatch breaks out of the Id loop on its first pass, so
                        // nothing is yielded. When both are absent, the current bs is wrapped as a
                        // one-element sequence.
                        if (srcNode.ColonType.HasValue && ColonTypePropMatcher.Specified)
                            x4 = ColonTypePropMatcher.Matcher.MultiMatchCompound(srcNode.ColonType.Value, bs, ctxt);
                        else if (!srcNode.ColonType.HasValue && !ColonTypePropMatcher.Specified)
                            x4 = MatchResult.SingleElementSequence(bs);
                        else
                            break;
                        // With no later property, each ColonType result, or the single
                        // carried-over bs, is yielded directly.
                        foreach (var s5 in x4)
                        {
                            bs = s5;
                            yield return bs;
                        }
                    }
                }
            }
          
            /// <summary>
            /// With Id pattern A and ColonType pattern C this writes (SclSelfTypeId _: ((@`_.Id`
            /// :A)&amp;(@`_.ColonType` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                      builder.Append("SclSelfTypeId _");
                      builder.Append(": (");
                        builder.Append("(");
                          builder.Append("@`_.Id` :");
                          IdPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                          builder.Append("@`_.ColonType` :");
                          ColonTypePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                      builder.Append(")");
                builder.Append(")");
            }
        }
        // END TypeDef ================================

        // BEGIN TypeDef ================================
        public partial class SclSelfTypeThisMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the node's Type child, set once by the constructor.
            /// </summary>
            private IMatcher TypePropMatcher;
        
            /// <summary>
            /// Stores the supplied Type matcher as given.
            /// </summary>
            public SclSelfTypeThisMatcher(IMatcher TypePropMatcher)
            {
                this.TypePropMatcher = TypePropMatcher;
        
            }
        }
        // END TypeDef ================================
    }


}
