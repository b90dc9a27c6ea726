/*
 * Matches OraPlCollectionMethodNoParam nodes one property at a time against eight sub-matchers.
 * Two are required: CollectionName, a compound, and Keyword, an atom. The other six are optional
 * and wrapped in OptionMatcher. An optional property matches only when the node's presence of a
 * value agrees with whether the pattern Specified it: if both are present, the inner matcher
 * decides; if both are absent, it passes; any mix fails. Match checks the properties in
 * declaration order and stops at the first failure. MultiMatchCompound nests one loop per property
 * in that same order, so every combination of sub-results is produced. GenerateMatchinePattern
 * writes the properties in the same order, joined by "&".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraPlCollectionMethodNoParamMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher pairs a Specified flag with an inner Matcher. The code reads
            /// Matcher only after Specified is true and the node's value HasValue.
            /// </summary>
            private OptionMatcher CollectionVariablePropMatcher;
            private OptionMatcher IndexPropMatcher;
            private IMatcher CollectionNamePropMatcher;
            private OptionMatcher OuterElementIndexPropMatcher;
            private OptionMatcher ElementIndexPropMatcher;
            /// <summary>
            /// Keyword, Lpar and Rpar are atom properties, so they are matched with MatchAtom and
            /// MultiMatchAtom instead of the compound methods.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            private OptionMatcher LparPropMatcher;
            private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Arguments are stored as given, with no checks. Their order is the property order
            /// that all three methods use.
            /// </summary>
            public OraPlCollectionMethodNoParamMatcher(
                OptionMatcher CollectionVariablePropMatcher, 
                OptionMatcher IndexPropMatcher, 
                IMatcher CollectionNamePropMatcher, 
                OptionMatcher OuterElementIndexPropMatcher, 
                OptionMatcher ElementIndexPropMatcher, 
                IMatcher KeywordPropMatcher, 
                OptionMatcher LparPropMatcher, 
                OptionMatcher RparPropMatcher)
             {
                this.CollectionVariablePropMatcher = CollectionVariablePropMatcher;
                this.IndexPropMatcher = IndexPropMatcher;
                this.CollectionNamePropMatcher = CollectionNamePropMatcher;
                this.OuterElementIndexPropMatcher = OuterElementIndexPropMatcher;
                this.ElementIndexPropMatcher = ElementIndexPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is OraPlCollectionMethodNoParam)
                {
                    OraPlCollectionMethodNoParam typedNode = (OraPlCollectionMethodNoParam)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subres;
                    // Worked cases: the node has a CollectionVariable and the matcher is
                    // Specified, so the inner matcher decides. The node has none and the matcher
                    // is unspecified, so this step succeeds. The node has one but the matcher is
                    // unspecified, or the reverse, so the step fails.
                    if((typedNode.CollectionVariable.HasValue && CollectionVariablePropMatcher.Specified))
                    {
                        subres = CollectionVariablePropMatcher.Matcher.MatchCompound(typedNode.CollectionVariable.Value);
                    }else if((!typedNode.CollectionVariable.HasValue && !CollectionVariablePropMatcher.Specified))
                    {
                        subres = new MatchResult(true);
                    }else
                    {
                        subres = MatchResult.Fail;
                    }
                    // Returning early skips the remaining properties, so no later sub-matcher runs
                    // once one property fails.
                    if(!subres.Success) { return subres; }
                    // Combine folds each property's result into the running result, which starts
                    // as a bare success.
                    result = result.Combine(subres);
                    if((typedNode.Index.HasValue && IndexPropMatcher.Specified))
                    {
                        subres = IndexPropMatcher.Matcher.MatchCompound(typedNode.Index.Value);
                    }else if((!typedNode.Index.HasValue && !IndexPropMatcher.Specified))
                    {
                        subres = new MatchResult(true);
                    }else
                    {
                        subres = MatchResult.Fail;
                    }
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    // CollectionName is required, so its matcher is called with no presence test.
                    subres = CollectionNamePropMatcher.MatchCompound(typedNode.CollectionName);
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    if((typedNode.OuterElementIndex.HasValue && OuterElementIndexPropMatcher.Specified))
                    {
                        subres = OuterElementIndexPropMatcher.Matcher.MatchCompound(typedNode.OuterElementIndex.Value);
                    }else if((!typedNode.OuterElementIndex.HasValue && !OuterElementIndexPropMatcher.Specified))
                    {
                        subres = new MatchResult(true);
                    }else
                    {
                        subres = MatchResult.Fail;
                    }
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    if((typedNode.ElementIndex.HasValue && ElementIndexPropMatcher.Specified))
                    {
                        subres = ElementIndexPropMatcher.Matcher.MatchCompound(typedNode.ElementIndex.Value);
                    }else if((!typedNode.ElementIndex.HasValue && !ElementIndexPropMatcher.Specified))
                    {
                        subres = new MatchResult(true);
                    }else
                    {
                        subres = MatchResult.Fail;
                    }
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    // Keyword is required and is an atom, so it is matched with MatchAtom.
                    subres = KeywordPropMatcher.MatchAtom(typedNode.Keyword);
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    if((typedNode.Lpar.HasValue && LparPropMatcher.Specified))
                    {
                        // Lpar and Rpar follow the same presence rule as the optional compound
                        // properties, but their inner matchers are called with MatchAtom.
                        subres = LparPropMatcher.Matcher.MatchAtom(typedNode.Lpar.Value);
                    }else if((!typedNode.Lpar.HasValue && !LparPropMatcher.Specified))
                    {
                        subres = new MatchResult(true);
                    }else
                    {
                        subres = MatchResult.Fail;
                    }
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    if((typedNode.Rpar.HasValue && RparPropMatcher.Specified))
                    {
                        subres = RparPropMatcher.Matcher.MatchAtom(typedNode.Rpar.Value);
                    }else if((!typedNode.Rpar.HasValue && !RparPropMatcher.Specified))
                    {
                        subres = new MatchResult(true);
                    }else
                    {
                        subres = MatchResult.Fail;
                    }
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    // Reached only after all eight checks have succeeded.
                    return result;
                }else
                {
                    return MatchResult.Fail;
                }

            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currB carries the bindings gathered so far. Each nested loop reassigns it before
                // the next sub-matcher runs, so each property starts from a result produced by the
                // properties before it.
                IMatchResult currB = currBs;
                if(compound is OraPlCollectionMethodNoParam)
                {
                    OraPlCollectionMethodNoParam typedNode = (OraPlCollectionMethodNoParam)compound;
                    IEnumerable<IMatchResult> collectionVariableSubMatcher;
                    if((typedNode.CollectionVariable.HasValue && CollectionVariablePropMatcher.Specified))
                    {
                        collectionVariableSubMatcher = CollectionVariablePropMatcher.Matcher.MultiMatchCompound(typedNode.CollectionVariable.Value, currB, ctxt);
                    }else if((!typedNode.CollectionVariable.HasValue && !CollectionVariablePropMatcher.Specified))
                    {
                        // When the value and the pattern are both absent, the property adds
                        // nothing. The current bindings pass through as a one-element sequence,
                        // which keeps the nesting the same for every property.
                        collectionVariableSubMatcher = MatchResult.SingleElementSequence(currB);
                    }else
                    {
                        // A presence mismatch ends the whole sequence with no results.
                        yield break;
                    }
                    foreach(IMatchResult collectionVariableSubResult in collectionVariableSubMatcher)
                    {
                        currB = collectionVariableSubResult;
                        IEnumerable<IMatchResult> indexSubMatcher;
                        if((typedNode.Index.HasValue && IndexPropMatcher.Specified))
                        {
                            indexSubMatcher = IndexPropMatcher.Matcher.MultiMatchCompound(typedNode.Index.Value, currB, ctxt);
                        }else if((!typedNode.Index.HasValue && !IndexPropMatcher.Specified))
                        {
                            indexSubMatcher = MatchResult.SingleElementSequence(currB);
                        }else
                        {
                            // Leaving the outer loop here also ends the sequence, because nothing
                            // follows that loop. The test depends only on the node and the
                            // matchers, not on currB, so it stops things on the first pass, before
                            // anything is yielded.
                            break;
                        }
                        foreach(IMatchResult indexSubResult in indexSubMatcher)
                        {
                            currB = indexSubResult;
                            // CollectionName is required, so its results are always enumerated.
                            foreach(IMatchResult collectionNameSubResult in CollectionNamePropMatcher.MultiMatchCompound(typedNode.CollectionName, currB, ctxt))
                            {
                                currB = collectionNameSubResult;
                                IEnumerable<IMatchResult> outerElementIndexSubMatcher;
                                if((typedNode.OuterElementIndex.HasValue && OuterElementIndexPropMatcher.Specified))
                                {
                                    outerElementIndexSubMatcher = OuterElementIndexPropMatcher.Matcher.MultiMatchCompound(typedNode.OuterElementIndex.Value, currB, ctxt);
                                }else if((!typedNode.OuterElementIndex.HasValue && !OuterElementIndexPropMatcher.Specified))
                                {
                                    outerElementIndexSubMatcher = MatchResult.SingleElementSequence(currB);
                                }else
                                {
                                    // This mismatch test, like the ones below, depends only on the
                                    // node and the matchers. It is therefore first met before
                                    // anything has been yielded, and yield break gives an empty
                                    // sequence.
                                    yield break;
                                }
                                foreach(IMatchResult outerElementIndexSubResult in outerElementIndexSubMatcher)
                                {
                                    currB = outerElementIndexSubResult;
                                    IEnumerable<IMatchResult> elementIndexSubMatcher;
                                    if((typedNode.ElementIndex.HasValue && ElementIndexPropMatcher.Specified))
                                    {
                                        elementIndexSubMatcher = ElementIndexPropMatcher.Matcher.MultiMatchCompound(typedNode.ElementIndex.Value, currB, ctxt);
                                    }else if((!typedNode.ElementIndex.HasValue && !ElementIndexPropMatcher.Specified))
                                    {
                                        elementIndexSubMatcher = MatchResult.SingleElementSequence(currB);
                                    }else
                                    {
                                        yield break;
                                    }
                                    foreach(IMatchResult elementIndexSubResult in elementIndexSubMatcher)
                                    {
                                        currB = elementIndexSubResult;
                                        // Keyword is enumerated through MultiMatchAtom, with the
                                        // bindings left by ElementIndex.
                                        foreach(IMatchResult keywordSubResult in KeywordPropMatcher.MultiMatchAtom(typedNode.Keyword, currB, ctxt))
                                        {
                                            currB = keywordSubResult;
                                            IEnumerable<IMatchResult> lparSubMatcher;
                                            if((typedNode.Lpar.HasValue && LparPropMatcher.Specified))
                                            {
                                                lparSubMatcher = LparPropMatcher.Matcher.MultiMatchAtom(typedNode.Lpar.Value, currB, ctxt);
                                            }else if((!typedNode.Lpar.HasValue && !LparPropMatcher.Specified))
                                            {
                                                lparSubMatcher = MatchResult.SingleElementSequence(currB);
                                            }else
                                            {
                                                yield break;
                                            }
                                            foreach(IMatchResult lparSubResult in lparSubMatcher)
                                            {
                                                currB = lparSubResult;
                                                IEnumerable<IMatchResult> rparSubMatcher;
                                                if((typedNode.Rpar.HasValue && RparPropMatcher.Specified))
                                                {
                                                    rparSubMatcher = RparPropMatcher.Matcher.MultiMatchAtom(typedNode.Rpar.Value, currB, ctxt);
                                                }else if((!typedNode.Rpar.HasValue && !RparPropMatcher.Specified))
                                                {
                                                    rparSubMatcher = MatchResult.SingleElementSequence(currB);
                                                }else
                                                {
                                                    yield break;
                                                }
                                                // Every full combination of sub-results is yielded
                                                // here. Example: two CollectionVariable results and
                                                // three CollectionName results give six results when
                                                // each other property yields exactly one result for
                                                // each incoming binding.
                                                foreach(IMatchResult rparSubResult in rparSubMatcher)
                                                {
                                                    currB = rparSubResult;
                                                    yield return currB;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With sub-matchers writing A through H, the output is
                // "(OraPlCollectionMethodNoParam _: ((@`_.CollectionVariable` :A)&(@`_.Index`
                // :B)&...&(@`_.Rpar` :H)))". Each OptionMatcher writes its own part.
                builder.Append("(");
                builder.Append("OraPlCollectionMethodNoParam _");
                builder.Append(": (");
            	builder.Append("(");
                builder.Append("@`_.CollectionVariable` :");
                CollectionVariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            	builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Index` :");
                IndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            	builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CollectionName` :");
                CollectionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            	builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OuterElementIndex` :");
                OuterElementIndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            	builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElementIndex` :");
                ElementIndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            	builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            	builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            	builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

    }
}
