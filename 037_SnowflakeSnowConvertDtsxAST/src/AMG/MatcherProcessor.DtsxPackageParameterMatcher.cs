/*
 * Matches a DtsxPackageParameter node against a pattern made of one sub-matcher per property:
 * CreationName, DataType, Description, DTSID, ObjectName, Required, Sensitive and the Property
 * sequence. Match checks the properties in that fixed order and stops at the first failure.
 * MultiMatchCompound follows the same order as nested loops, passing each property's binding state
 * into the next property's matcher and yielding every full combination. The three optional
 * properties go through OptionMatcher, which succeeds only when the node's value and the matcher's
 * Specified flag agree on presence. GenerateMatchinePattern writes the same structure out as
 * pattern text.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        
        public class DtsxPackageParameterMatcher : BaseTypeMatcher
        {
            private IMatcher CreationNamePropMatcher;
            private IMatcher DataTypePropMatcher;
            /// <summary>
            /// OptionMatcher fields pair a Specified flag with an inner Matcher, and the inner
            /// Matcher is consulted only when the node actually has a value for that property.
            /// </summary>
            private OptionMatcher DescriptionPropMatcher;
            private IMatcher DTSIDPropMatcher;
            private IMatcher ObjectNamePropMatcher;
            private OptionMatcher RequiredPropMatcher;
            private OptionMatcher SensitivePropMatcher;
            /// <summary>
            /// Matched against the node's whole Property collection, starting at position 0.
            /// </summary>
            private ISeqMatcher<DtsxPackageParameterProperty> PropertyPropMatcher;
        
            public DtsxPackageParameterMatcher (IMatcher CreationNamePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher DTSIDPropMatcher, IMatcher ObjectNamePropMatcher, OptionMatcher RequiredPropMatcher, OptionMatcher SensitivePropMatcher, ISeqMatcher<DtsxPackageParameterProperty> PropertyPropMatcher)
            {
                this.CreationNamePropMatcher = CreationNamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.DTSIDPropMatcher = DTSIDPropMatcher;
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
                this.RequiredPropMatcher = RequiredPropMatcher;
                this.SensitivePropMatcher = SensitivePropMatcher;
                this.PropertyPropMatcher = PropertyPropMatcher;
            }
        
            /// <summary>
            /// Returns MatchResult.Fail when the compound is not a DtsxPackageParameter. Otherwise
            /// it starts from a bare success and folds each property's result into it with Combine.
            /// A failing property result is returned as it is, so later properties are never tried
            /// and the results combined so far are dropped.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                DtsxPackageParameter compoundElem = compound as DtsxPackageParameter;
                if (compoundElem == null) return MatchResult.Fail;
        
                IMatchResult success = new MatchResult(true), currRes;
                currRes = this.CreationNamePropMatcher.MatchCompound (compoundElem.CreationName);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                currRes = this.DataTypePropMatcher.MatchCompound (compoundElem.DataType);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                // Optional Description has three cases. If the value is present and the matcher is
                // Specified, the inner matcher runs on the unwrapped value. If both are absent,
                // the check succeeds with nothing to bind. Any mix fails. For example, a parameter
                // with no Description checked against a pattern that specifies one gives Fail
                // here, and Match returns before DTSID is looked at.
                if (compoundElem.Description.HasValue && this.DescriptionPropMatcher.Specified)
                    currRes = this.DescriptionPropMatcher.Matcher.MatchCompound (compoundElem.Description.Value);
                else if (!compoundElem.Description.HasValue && !this.DescriptionPropMatcher.Specified)
                    currRes = new MatchResult (true);
                else currRes = MatchResult.Fail;
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                currRes = this.DTSIDPropMatcher.MatchCompound (compoundElem.DTSID);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                currRes = this.ObjectNamePropMatcher.MatchCompound (compoundElem.ObjectName);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                // Required follows the same presence rule as Description.
                if (compoundElem.Required.HasValue && this.RequiredPropMatcher.Specified)
                    currRes = this.RequiredPropMatcher.Matcher.MatchCompound (compoundElem.Required.Value);
                else if (!compoundElem.Required.HasValue && !this.RequiredPropMatcher.Specified)
                    currRes = new MatchResult (true);
                else currRes = MatchResult.Fail;
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                // Sensitive uses the same rule as well: a value present with no Specified matcher
                // fails, and so does a Specified matcher with no value.
                if (compoundElem.Sensitive.HasValue && this.SensitivePropMatcher.Specified)
                    currRes = this.SensitivePropMatcher.Matcher.MatchCompound (compoundElem.Sensitive.Value);
                else if (!compoundElem.Sensitive.HasValue && !this.SensitivePropMatcher.Specified)
                    currRes = new MatchResult (true);
                else currRes = MatchResult.Fail;
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                // The Property sequence is matched last, from position 0, and only after all seven
                // scalar properties have passed.
                currRes = this.PropertyPropMatcher.Match(0, compoundElem.Property);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                return success;
            }
        
            /// <summary>
            /// Lazily enumerates every way the pattern can match, starting from the bindings in
            /// currBs. Each nested loop takes one alternative for a property, stores it in resMatch
            /// and hands it to the next property's matcher. A result from the innermost loop
            /// therefore carries the bindings of all eight properties. If one property has two
            /// alternatives and every other has one, two results are yielded; if any property has
            /// none, nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resMatch = currBs;
                DtsxPackageParameter compoundElem = compound as DtsxPackageParameter;
                // A node of another type produces an empty sequence rather than a failure result.
                if (compoundElem == null) yield break;
        
                foreach (var m0 in this.CreationNamePropMatcher.MultiMatchCompound (compoundElem.CreationName, resMatch, ctxt))
                {
                    // resMatch is overwritten at the start of each outer iteration, so every inner
                    // call sees the bindings of the current alternative and not those left behind
                    // by deeper loops on a previous pass.
                    resMatch = m0;
                    foreach (var m1 in this.DataTypePropMatcher.MultiMatchCompound (compoundElem.DataType, resMatch, ctxt))
                    {
                        resMatch = m1;
                        IEnumerable<IMatchResult> explM2;
                        // On a Description presence mismatch, yield break ends the whole
                        // enumeration. The test depends only on the node and the pattern, so no
                        // other outer alternative could pass it either.
                        if (compoundElem.Description.HasValue && this.DescriptionPropMatcher.Specified)
                            explM2 = this.DescriptionPropMatcher.Matcher.MultiMatchCompound (compoundElem.Description.Value, resMatch, ctxt);
                        else if (!compoundElem.Description.HasValue && !this.DescriptionPropMatcher.Specified)
                            explM2 = MatchResult.SingleElementSequence(resMatch);
                        else yield break;
                        foreach (var m2 in explM2)
                        {
                            resMatch = m2;
                            foreach (var m3 in this.DTSIDPropMatcher.MultiMatchCompound (compoundElem.DTSID, resMatch, ctxt))
                            {
                                resMatch = m3;
                                foreach (var m4 in this.ObjectNamePropMatcher.MultiMatchCompound (compoundElem.ObjectName, resMatch, ctxt))
                                {
                                    resMatch = m4;
                                    IEnumerable<IMatchResult> explM5;
                                    // Required uses the same three-way presence test, reached once
                                    // per ObjectName alternative.
                                    if (compoundElem.Required.HasValue && this.RequiredPropMatcher.Specified)
                                        explM5 = this.RequiredPropMatcher.Matcher.MultiMatchCompound (compoundElem.Required.Value, resMatch, ctxt);
                                    else if (!compoundElem.Required.HasValue && !this.RequiredPropMatcher.Specified)
                                        explM5 = MatchResult.SingleElementSequence(resMatch);
                                    else yield break;
                                    foreach (var m5 in explM5)
                                    {
                                        resMatch = m5;
                                        IEnumerable<IMatchResult> explM6;
                                        // Sensitive uses the same test; a mismatch here also ends
                                        // the enumeration.
                                        if (compoundElem.Sensitive.HasValue && this.SensitivePropMatcher.Specified)
                                            explM6 = this.SensitivePropMatcher.Matcher.MultiMatchCompound (compoundElem.Sensitive.Value, resMatch, ctxt);
                                        else if (!compoundElem.Sensitive.HasValue && !this.SensitivePropMatcher.Specified)
                                            explM6 = MatchResult.SingleElementSequence(resMatch);
                                        else yield break;
                                        foreach (var m6 in explM6)
                                        {
                                            resMatch = m6;
                                            // Innermost level: each alternative of the Property
                                            // sequence completes a match and is yielded.
                                            foreach (var m7 in this.PropertyPropMatcher.MultiMatch(0, compoundElem.Property, resMatch, ctxt))
                                            {
                                                resMatch = m7;
                                                yield return resMatch;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        
            /// <summary>
            /// Appends a textual form of the pattern: the type name with a _ placeholder, then one
            /// parenthesised clause per property joined with &amp;, in the same order Match uses.
            /// Each sub-matcher writes its own part. The result has the shape (DtsxPackageParameter
            /// _: ((@`_.CreationName` :…)&amp;…&amp;(@`_.Property` :…))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DtsxPackageParameter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CreationName` :");
                this.CreationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                // The OptionMatcher renders its own text here whether or not it is Specified.
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DTSID` :");
                this.DTSIDPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Required` :");
                this.RequiredPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Sensitive` :");
                this.SensitivePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Property` :");
                this.PropertyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the clause group opened by ": (", then the outer parenthesis opened
                // first.
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
