/*
 * Matches OraPlExternalParameterPropertyByReferenceClause nodes against four sub-matchers: a
 * ChoiceMatcher for ReturnOrParameterName, and OptionMatchers for Property, ByReference and
 * DataType. The choice property matches only when the node's Kind equals the matcher's Kind. Kind
 * 1 holds an atom in Value1 and Kind 2 a compound in Value2; any other Kind fails. An optional
 * property passes when both the node's value and the pattern are absent, defers to the inner
 * matcher when both are present, and fails otherwise. Match checks the properties in order and
 * stops at the first failure. MultiMatchCompound nests one loop per property so every combination
 * of sub-results is yielded, each starting from the bindings before it. GenerateMatchinePattern
 * writes the four parts joined by "&".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraPlExternalParameterPropertyByReferenceClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds a Kind plus one Matcher. That Matcher is used for atoms or for compounds,
            /// depending on the Kind.
            /// </summary>
            private ChoiceMatcher ReturnOrParameterNamePropMatcher;
            /// <summary>
            /// Each OptionMatcher's inner Matcher is read only when Specified is true and the
            /// node's value is present.
            /// </summary>
            private OptionMatcher PropertyPropMatcher;
            private OptionMatcher ByReferencePropMatcher;
            private OptionMatcher DataTypePropMatcher;

            /// <summary>
            /// Arguments are stored as given, with no checks, in the property order used by all
            /// three methods.
            /// </summary>
            public OraPlExternalParameterPropertyByReferenceClauseMatcher(
                ChoiceMatcher ReturnOrParameterNamePropMatcher, 
                OptionMatcher PropertyPropMatcher, 
                OptionMatcher ByReferencePropMatcher, 
                OptionMatcher DataTypePropMatcher)
             {
                this.ReturnOrParameterNamePropMatcher = ReturnOrParameterNamePropMatcher;
                this.PropertyPropMatcher = PropertyPropMatcher;
                this.ByReferencePropMatcher = ByReferencePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is OraPlExternalParameterPropertyByReferenceClause)
                {
                    OraPlExternalParameterPropertyByReferenceClause typedNode = (OraPlExternalParameterPropertyByReferenceClause)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult subres;
                    // Worked cases: the node is Kind 2 and the matcher is Kind 2, so MatchCompound
                    // runs on Value2. The node is Kind 1 and the matcher is Kind 2, so the step
                    // fails without calling the inner matcher.
                    if(typedNode.ReturnOrParameterName.Kind == ReturnOrParameterNamePropMatcher.Kind)
                    {
                        switch(typedNode.ReturnOrParameterName.Kind)
                        {
                            case 1:
                                subres = ReturnOrParameterNamePropMatcher.Matcher.MatchAtom(typedNode.ReturnOrParameterName.Value1);
                                break;
                            case 2:
                                subres = ReturnOrParameterNamePropMatcher.Matcher.MatchCompound(typedNode.ReturnOrParameterName.Value2);
                                break;
                            // A Kind other than 1 or 2 fails even when the node and the matcher
                            // agree on it.
                            default:
                                subres = MatchResult.Fail;
                                break;
                        }
                    }else
                    {
                        subres = MatchResult.Fail;
                    }
                    // The choice's own result is returned on failure, and the optional properties
                    // are not checked.
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    // Presence rule: both present means the inner matcher decides; both absent
                    // means success; one without the other means Fail.
                    if((typedNode.Property.HasValue && PropertyPropMatcher.Specified))
                    {
                        subres = PropertyPropMatcher.Matcher.MatchCompound(typedNode.Property.Value);
                    }else if((!typedNode.Property.HasValue && !PropertyPropMatcher.Specified))
                    {
                        subres = new MatchResult(true);
                    }else
                    {
                        subres = MatchResult.Fail;
                    }
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    if((typedNode.ByReference.HasValue && ByReferencePropMatcher.Specified))
                    {
                        // ByReference and DataType use the same presence rule as Property, and
                        // their values are matched as compounds.
                        subres = ByReferencePropMatcher.Matcher.MatchCompound(typedNode.ByReference.Value);
                    }else if((!typedNode.ByReference.HasValue && !ByReferencePropMatcher.Specified))
                    {
                        subres = new MatchResult(true);
                    }else
                    {
                        subres = MatchResult.Fail;
                    }
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    if((typedNode.DataType.HasValue && DataTypePropMatcher.Specified))
                    {
                        subres = DataTypePropMatcher.Matcher.MatchCompound(typedNode.DataType.Value);
                    }else if((!typedNode.DataType.HasValue && !DataTypePropMatcher.Specified))
                    {
                        subres = new MatchResult(true);
                    }else
                    {
                        subres = MatchResult.Fail;
                    }
                    if(!subres.Success) { return subres; }
                    result = result.Combine(subres);
                    // Reached only when all four properties have matched. The result is the
                    // combination of all four sub-results.
                    return result;
                }else
                {
                    return MatchResult.Fail;
                }

            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currB = currBs;
                if(compound is OraPlExternalParameterPropertyByReferenceClause)
                {
                    OraPlExternalParameterPropertyByReferenceClause typedNode = (OraPlExternalParameterPropertyByReferenceClause)compound;
                    // If the Kinds differ there is no else branch, so the method ends and yields
                    // nothing.
                    if(typedNode.ReturnOrParameterName.Kind == ReturnOrParameterNamePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> returnOrParameterNameSubMatcher;
                        switch(typedNode.ReturnOrParameterName.Kind)
                        {
                            case 1:
                                // Kind 1 is enumerated as an atom, starting from the incoming
                                // bindings.
                                returnOrParameterNameSubMatcher = ReturnOrParameterNamePropMatcher.Matcher.MultiMatchAtom(typedNode.ReturnOrParameterName.Value1, currB, ctxt);
                                break;
                            case 2:
                                returnOrParameterNameSubMatcher = ReturnOrParameterNamePropMatcher.Matcher.MultiMatchCompound(typedNode.ReturnOrParameterName.Value2, currB, ctxt);
                                break;
                            default:
                                // An unknown Kind ends the sequence with no results.
                                yield break;
                        }
                        foreach(IMatchResult returnOrParameterNameSubResult in returnOrParameterNameSubMatcher)
                        {
                            currB = returnOrParameterNameSubResult;
                            IEnumerable<IMatchResult> propertySubMatcher;
                            if((typedNode.Property.HasValue && PropertyPropMatcher.Specified))
                            {
                                propertySubMatcher = PropertyPropMatcher.Matcher.MultiMatchCompound(typedNode.Property.Value, currB, ctxt);
                            }else if((!typedNode.Property.HasValue && !PropertyPropMatcher.Specified))
                            {
                                // An optional property that is absent on both sides passes the
                                // current bindings through as a one-element sequence.
                                propertySubMatcher = MatchResult.SingleElementSequence(currB);
                            }else
                            {
                                // Leaving the ReturnOrParameterName loop also ends the method,
                                // because nothing follows it. The test depends only on the node
                                // and the matchers, so it fires on the first pass, before any
                                // yield.
                                break;
                            }
                            foreach(IMatchResult propertySubResult in propertySubMatcher)
                            {
                                currB = propertySubResult;
                                IEnumerable<IMatchResult> byReferenceSubMatcher;
                                if((typedNode.ByReference.HasValue && ByReferencePropMatcher.Specified))
                                {
                                    byReferenceSubMatcher = ByReferencePropMatcher.Matcher.MultiMatchCompound(typedNode.ByReference.Value, currB, ctxt);
                                }else if((!typedNode.ByReference.HasValue && !ByReferencePropMatcher.Specified))
                                {
                                    byReferenceSubMatcher = MatchResult.SingleElementSequence(currB);
                                }else
                                {
                                    // This mismatch test also depends only on the node and the
                                    // matchers. It is therefore met before anything has been
                                    // yielded, and the sequence is empty.
                                    yield break;
                                }
                                // currB is reset from each ByReference result, so DataType always
                                // starts from the bindings of the current branch.
                                foreach(IMatchResult byReferenceSubResult in byReferenceSubMatcher)
                                {
                                    currB = byReferenceSubResult;
                                    IEnumerable<IMatchResult> dataTypeSubMatcher;
                                    if((typedNode.DataType.HasValue && DataTypePropMatcher.Specified))
                                    {
                                        dataTypeSubMatcher = DataTypePropMatcher.Matcher.MultiMatchCompound(typedNode.DataType.Value, currB, ctxt);
                                    }else if((!typedNode.DataType.HasValue && !DataTypePropMatcher.Specified))
                                    {
                                        dataTypeSubMatcher = MatchResult.SingleElementSequence(currB);
                                    }else
                                    {
                                        // A DataType mismatch ends the sequence with no results.
                                        yield break;
                                    }
                                    foreach(IMatchResult dataTypeSubResult in dataTypeSubMatcher)
                                    {
                                        currB = dataTypeSubResult;
                                        // Every full combination is yielded. Example: two
                                        // ReturnOrParameterName results and two DataType results
                                        // give four results when Property and ByReference each
                                        // yield one result for each incoming binding.
                                        yield return currB;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With sub-matchers writing A to D, the output is
                // "(OraPlExternalParameterPropertyByReferenceClause _:
                // ((@`_.ReturnOrParameterName` :A)&(@`_.Property` :B)&(@`_.ByReference`
                // :C)&(@`_.DataType` :D)))".
                builder.Append("(");
                builder.Append("OraPlExternalParameterPropertyByReferenceClause _");
                builder.Append(": (");
            	builder.Append("(");
                builder.Append("@`_.ReturnOrParameterName` :");
                ReturnOrParameterNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            	builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Property` :");
                PropertyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            	builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ByReference` :");
                ByReferencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            	builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

    }
}
