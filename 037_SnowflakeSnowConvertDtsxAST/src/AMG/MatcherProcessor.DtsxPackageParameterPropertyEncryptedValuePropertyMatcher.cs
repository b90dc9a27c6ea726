/*
 * Matches a DtsxPackageParameterPropertyEncryptedValueProperty node on three optional properties,
 * DataType, Name and Encrypted, and a required TextContents. Match tests them in that order and
 * returns the first failing result. MultiMatchCompound nests one loop per property, passing
 * bindings forward and yielding every combination of alternatives. GenerateMatchinePattern renders
 * the pattern as text. Each optional property succeeds only when the presence of the node's value
 * agrees with the OptionMatcher's Specified flag.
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
        
        public class DtsxPackageParameterPropertyEncryptedValuePropertyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// One OptionMatcher per optional property; TextContents uses a plain matcher and is
            /// checked on every node that gets that far.
            /// </summary>
            private OptionMatcher DataTypePropMatcher;
            private OptionMatcher NamePropMatcher;
            private OptionMatcher EncryptedPropMatcher;
            private IMatcher TextContentsPropMatcher;
        
            public DtsxPackageParameterPropertyEncryptedValuePropertyMatcher (OptionMatcher DataTypePropMatcher, OptionMatcher NamePropMatcher, OptionMatcher EncryptedPropMatcher, IMatcher TextContentsPropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.EncryptedPropMatcher = EncryptedPropMatcher;
                this.TextContentsPropMatcher = TextContentsPropMatcher;
            }
        
            /// <summary>
            /// Example: take a node with DataType and Name absent and Encrypted present, against a
            /// pattern that specifies only Encrypted. DataType and Name pass as bare successes,
            /// Encrypted goes to its inner matcher, then TextContents is matched. The combined
            /// result is returned only if all four succeed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                DtsxPackageParameterPropertyEncryptedValueProperty compoundElem = compound as DtsxPackageParameterPropertyEncryptedValueProperty;
                if (compoundElem == null) return MatchResult.Fail;
        
                IMatchResult success = new MatchResult(true), currRes;
                // DataType presence must agree with the pattern. A DataType value with an
                // unspecified matcher fails, and so does a Specified matcher with no value.
                if (compoundElem.DataType.HasValue && this.DataTypePropMatcher.Specified)
                    currRes = this.DataTypePropMatcher.Matcher.MatchCompound (compoundElem.DataType.Value);
                else if (!compoundElem.DataType.HasValue && !this.DataTypePropMatcher.Specified)
                    currRes = new MatchResult (true);
                else currRes = MatchResult.Fail;
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                if (compoundElem.Name.HasValue && this.NamePropMatcher.Specified)
                    currRes = this.NamePropMatcher.Matcher.MatchCompound (compoundElem.Name.Value);
                else if (!compoundElem.Name.HasValue && !this.NamePropMatcher.Specified)
                    currRes = new MatchResult (true);
                else currRes = MatchResult.Fail;
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                if (compoundElem.Encrypted.HasValue && this.EncryptedPropMatcher.Specified)
                    currRes = this.EncryptedPropMatcher.Matcher.MatchCompound (compoundElem.Encrypted.Value);
                else if (!compoundElem.Encrypted.HasValue && !this.EncryptedPropMatcher.Specified)
                    currRes = new MatchResult (true);
                else currRes = MatchResult.Fail;
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                currRes = this.TextContentsPropMatcher.MatchCompound (compoundElem.TextContents);
                if (!currRes.Success) return currRes;
                success = success.Combine (currRes);
                return success;
            }
        
            /// <summary>
            /// Starts from the bindings in currBs and yields lazily; a node that is not this type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resMatch = currBs;
                DtsxPackageParameterPropertyEncryptedValueProperty compoundElem = compound as DtsxPackageParameterPropertyEncryptedValueProperty;
                if (compoundElem == null) yield break;
        
                IEnumerable<IMatchResult> explM0;
                // A DataType presence mismatch ends the sequence before any loop starts.
                if (compoundElem.DataType.HasValue && this.DataTypePropMatcher.Specified)
                    explM0 = this.DataTypePropMatcher.Matcher.MultiMatchCompound (compoundElem.DataType.Value, resMatch, ctxt);
                else if (!compoundElem.DataType.HasValue && !this.DataTypePropMatcher.Specified)
                    explM0 = MatchResult.SingleElementSequence(resMatch);
                else yield break;
                foreach (var m0 in explM0)
                {
                    resMatch = m0;
                    IEnumerable<IMatchResult> explM1;
                    // On a Name presence mismatch this branch uses break rather than yield break.
                    // It leaves the loop over DataType alternatives, and because nothing follows
                    // that loop, the enumeration ends with no results all the same.
                    if (compoundElem.Name.HasValue && this.NamePropMatcher.Specified)
                        explM1 = this.NamePropMatcher.Matcher.MultiMatchCompound (compoundElem.Name.Value, resMatch, ctxt);
                    else if (!compoundElem.Name.HasValue && !this.NamePropMatcher.Specified)
                        explM1 = MatchResult.SingleElementSequence(resMatch);
                    else break;
                    foreach (var m1 in explM1)
                    {
                        resMatch = m1;
                        IEnumerable<IMatchResult> explM2;
                        // An Encrypted presence mismatch ends the enumeration directly with yield
                        // break.
                        if (compoundElem.Encrypted.HasValue && this.EncryptedPropMatcher.Specified)
                            explM2 = this.EncryptedPropMatcher.Matcher.MultiMatchCompound (compoundElem.Encrypted.Value, resMatch, ctxt);
                        else if (!compoundElem.Encrypted.HasValue && !this.EncryptedPropMatcher.Specified)
                            explM2 = MatchResult.SingleElementSequence(resMatch);
                        else yield break;
                        foreach (var m2 in explM2)
                        {
                            resMatch = m2;
                            // Innermost loop: each TextContents alternative completes the match
                            // and is yielded with all the accumulated bindings.
                            foreach (var m3 in this.TextContentsPropMatcher.MultiMatchCompound (compoundElem.TextContents, resMatch, ctxt))
                            {
                                resMatch = m3;
                                yield return resMatch;
                            }
                        }
                    }
                }
            }
        
            /// <summary>
            /// Writes (DtsxPackageParameterPropertyEncryptedValueProperty _: ((@`_.DataType`
            /// :…)&amp;(@`_.Name` :…)&amp;(@`_.Encrypted` :…)&amp;(@`_.TextContents` :…))), with
            /// each sub-matcher appending its own text in place of ….
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DtsxPackageParameterPropertyEncryptedValueProperty _");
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
                builder.Append("@`_.Encrypted` :");
                this.EncryptedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TextContents` :");
                this.TextContentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
