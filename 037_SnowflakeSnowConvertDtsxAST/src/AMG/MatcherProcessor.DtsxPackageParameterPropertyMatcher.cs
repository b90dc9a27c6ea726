/*
 * Matches a DtsxPackageParameterProperty node on an optional DataType, then Name, TextContents and
 * a Property sequence whose elements are DtsxPackageParameterPropertyEncryptedValueProperty nodes,
 * in that order. Match stops at the first failing property. MultiMatchCompound nests loops to
 * yield every combination of bindings, and GenerateMatchinePattern writes the pattern text.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    [ExcludeFromCodeCoverage]
    public abstract partial class MatcherProcessor
    {
        
        public class DtsxPackageParameterPropertyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The only OptionMatcher here; Name and TextContents are always handed to their
            /// matchers.
            /// </summary>
            private OptionMatcher DataTypePropMatcher;
            private IMatcher NamePropMatcher;
            private IMatcher TextContentsPropMatcher;
            private ISeqMatcher<DtsxPackageParameterPropertyEncryptedValueProperty> PropertyPropMatcher;
        
            public DtsxPackageParameterPropertyMatcher (OptionMatcher DataTypePropMatcher, IMatcher NamePropMatcher, IMatcher TextContentsPropMatcher, ISeqMatcher<DtsxPackageParameterPropertyEncryptedValueProperty> PropertyPropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.TextContentsPropMatcher = TextContentsPropMatcher;
                this.PropertyPropMatcher = PropertyPropMatcher;
            }
        
            /// <summary>
            /// Returns Fail for a node of another type. Otherwise it combines four results in order
            /// and returns the first failure unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                DtsxPackageParameterProperty compoundElem = compound as DtsxPackageParameterProperty;
                if (compoundElem == null) return MatchResult.Fail;
        
                IMatchResult success = new MatchResult(true), currRes;
                // Example: if the node has no DataType and the pattern leaves DataType
                // unspecified, the result is a bare success; if the node has a DataType but the
                // pattern does not specify one, the result is Fail and Name is never checked.
                if (compoundElem.DataType.HasValue && this.DataTypePropMatcher.Specified)
                    currRes = this.DataTypePropMatcher.Matcher.MatchCompound (compoundElem.DataType.Value);
                else if (!compoundElem.DataType.HasValue && !this.DataTypePropMatcher.Specified)
                    currRes = new MatchResult (true);
                else currRes = MatchResult.Fail;
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                currRes = this.NamePropMatcher.MatchCompound (compoundElem.Name);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                currRes = this.TextContentsPropMatcher.MatchCompound (compoundElem.TextContents);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                // The child Property sequence is matched from position 0 over the whole
                // collection.
                currRes = this.PropertyPropMatcher.Match(0, compoundElem.Property);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                return success;
            }
        
            /// <summary>
            /// Each loop level takes one alternative for a property and passes its bindings to the
            /// next, so the yielded results are all consistent combinations across the four
            /// properties, in depth-first order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resMatch = currBs;
                DtsxPackageParameterProperty compoundElem = compound as DtsxPackageParameterProperty;
                if (compoundElem == null) yield break;
        
                IEnumerable<IMatchResult> explM0;
                // A DataType presence mismatch yields nothing, because the check depends only on
                // the node and the pattern.
                if (compoundElem.DataType.HasValue && this.DataTypePropMatcher.Specified)
                    explM0 = this.DataTypePropMatcher.Matcher.MultiMatchCompound (compoundElem.DataType.Value, resMatch, ctxt);
                else if (!compoundElem.DataType.HasValue && !this.DataTypePropMatcher.Specified)
                    explM0 = MatchResult.SingleElementSequence(resMatch);
                else yield break;
                foreach (var m0 in explM0)
                {
                    resMatch = m0;
                    foreach (var m1 in this.NamePropMatcher.MultiMatchCompound (compoundElem.Name, resMatch, ctxt))
                    {
                        resMatch = m1;
                        foreach (var m2 in this.TextContentsPropMatcher.MultiMatchCompound (compoundElem.TextContents, resMatch, ctxt))
                        {
                            resMatch = m2;
                            // Innermost level: each alternative of the child sequence completes a
                            // match.
                            foreach (var m3 in this.PropertyPropMatcher.MultiMatch(0, compoundElem.Property, resMatch, ctxt))
                            {
                                resMatch = m3;
                                yield return resMatch;
                            }
                        }
                    }
                }
            }
        
            /// <summary>
            /// Produces (DtsxPackageParameterProperty _: ((@`_.DataType` :…)&amp;(@`_.Name`
            /// :…)&amp;(@`_.TextContents` :…)&amp;(@`_.Property` :…))), with each sub-matcher
            /// filling its clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DtsxPackageParameterProperty _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TextContents` :");
                this.TextContentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Property` :");
                this.PropertyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
