/*
 * Matches InfPcTransformResourceRef nodes against a pattern of three property sub-matchers and
 * renders that pattern as text. Match returns a single yes/no result. It checks SInstanceName,
 * then TransformationType, then ResourceReferences, and stops at the first property that fails.
 * MultiMatchCompound makes the same checks but threads a running result through nested loops. It
 * yields one combined result for each way all three properties can match together.
 * GenerateMatchinePattern writes the three sub-patterns in that same order, joined by &.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using System.Text;
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor<P> 
        : BaseMatcherProcessor<P>
        where P : MatcherProcessor<P>, new()
    {
        public partial class InfPcTransformResourceRefMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores the three sub-matchers as given without checking them; later methods use each
            /// one without a null check.
            /// </summary>
            public InfPcTransformResourceRefMatcher(
                OptionMatcher SInstanceNamePropMatcher,
                OptionMatcher TransformationTypePropMatcher,
                ISeqMatcher<InfPcResourceReference> ResourceReferencesPropMatcher): base()
            {
                this.SInstanceNamePropMatcher = SInstanceNamePropMatcher;
                this.TransformationTypePropMatcher = TransformationTypePropMatcher;
                this.ResourceReferencesPropMatcher = ResourceReferencesPropMatcher;
            }
            
            /// <summary>
            /// Any other node type gets MatchResult.Fail. Otherwise res starts as a success and
            /// absorbs each property's result through Combine. A failing property's own result is
            /// returned unchanged, so the properties after it are never checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is InfPcTransformResourceRef) {
                    var tn = (InfPcTransformResourceRef)compound;
                    var res = new MatchResult(true);
                    IMatchResult newRes;
                    
                    // Optional-property rule: if the value is present and the matcher is
                    // specified, the check goes to the inner matcher; if both are absent, it
                    // passes; any mismatch fails outright. For example, a node with an
                    // SInstanceName checked against an unspecified matcher returns Fail without
                    // calling any sub-matcher.
                    if (tn.SInstanceName.HasValue && SInstanceNamePropMatcher.Specified) {
                        newRes = SInstanceNamePropMatcher.Matcher.MatchCompound(tn.SInstanceName.Value);
                    }
                    else if (!tn.SInstanceName.HasValue && !SInstanceNamePropMatcher.Specified)
                    {newRes = new MatchResult(true);}
                    else
                    { return MatchResult.Fail; }
                    if (!newRes.Success) {
                        return newRes;
                    } else {
                        res = res.Combine(newRes);
                    }
                    
                    if (tn.TransformationType.HasValue && TransformationTypePropMatcher.Specified) {
                        newRes = TransformationTypePropMatcher.Matcher.MatchCompound(tn.TransformationType.Value);
                    }
                    else if (!tn.TransformationType.HasValue && !TransformationTypePropMatcher.Specified)
                    {newRes = new MatchResult(true);}
                    else
                    { return MatchResult.Fail; }
                    if (!newRes.Success) {
                        return newRes;
                    } else {
                        res = res.Combine(newRes);
                    }
                    
                        // The sequence matcher is asked to match the whole ResourceReferences list
                        // starting at index 0.
                        newRes = ResourceReferencesPropMatcher.Match(0,  tn.ResourceReferences);
                    if (!newRes.Success) {
                        return newRes;
                    } else {
                        res = res.Combine(newRes);
                    }
                    
                    return res;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields zero or more results, each extending currBs with one consistent choice for
            /// every property, and yields nothing for other node types. r carries the result so
            /// far, and each nested loop hands it to the next property's matcher. If SInstanceName
            /// yields 2 results and TransformationType yields 3 for each, ResourceReferences is
            /// tried up to 6 times.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                    ICompound compound,
                    IMatchResult currBs,
                    IMatchContext ctxt)
            {
                IMatchResult r = currBs;
                if (compound is InfPcTransformResourceRef) {
                    var tn = (InfPcTransformResourceRef)compound;
                    
                    IEnumerable<IMatchResult> SInstanceNamePropMatchResults;
                    if (tn.SInstanceName.HasValue && SInstanceNamePropMatcher.Specified) {
                        SInstanceNamePropMatchResults = SInstanceNamePropMatcher.Matcher.MultiMatchCompound(tn.SInstanceName.Value, r, ctxt);
                    }
                    else if (!tn.SInstanceName.HasValue && !SInstanceNamePropMatcher.Specified)
                    { SInstanceNamePropMatchResults = MatchResult.SingleElementSequence(r); }
                    else
                    { yield break; }
                    
                    // Because this is an iterator, deeper properties are matched only when the
                    // caller asks for the next result.
                    foreach (var SInstanceNamePropMatchResult in SInstanceNamePropMatchResults) {
                        r = SInstanceNamePropMatchResult;
                        
                        IEnumerable<IMatchResult> TransformationTypePropMatchResults;
                        // On an option mismatch the break leaves the outer loop and ends the
                        // enumeration. The mismatch depends only on the node and the matcher, so
                        // it happens on the first pass and nothing is yielded.
                        if (tn.TransformationType.HasValue && TransformationTypePropMatcher.Specified) {
                            TransformationTypePropMatchResults = TransformationTypePropMatcher.Matcher.MultiMatchCompound(tn.TransformationType.Value, r, ctxt);
                        }
                        else if (!tn.TransformationType.HasValue && !TransformationTypePropMatcher.Specified)
                        { TransformationTypePropMatchResults = MatchResult.SingleElementSequence(r); }
                        else
                        { break; }
                        
                        foreach (var TransformationTypePropMatchResult in TransformationTypePropMatchResults) {
                            r = TransformationTypePropMatchResult;
                                
                            foreach (var ResourceReferencesPropMatchResult in ResourceReferencesPropMatcher.MultiMatch(0,  tn.ResourceReferences, r, ctxt)) {
                                r = ResourceReferencesPropMatchResult;
                                
                                yield return r;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// With sub-patterns A, B and C this writes (InfPcTransformResourceRef _:
            /// ((@`_.SInstanceName` :A)&amp;(@`_.TransformationType`
            /// :B)&amp;(@`_.ResourceReferences` :C))). Each sub-matcher appends into the same
            /// builder, so the output follows the call order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcTransformResourceRef _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.SInstanceName` :");
                    SInstanceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.TransformationType` :");
                    TransformationTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.ResourceReferences` :");
                    ResourceReferencesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
   }
}
