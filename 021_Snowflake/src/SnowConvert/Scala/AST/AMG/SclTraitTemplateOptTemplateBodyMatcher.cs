/*
 * Matches an SclTraitTemplateOptTemplateBody node by checking its optional Extends value with an
 * option matcher and then its TemplateBody child with a compound matcher. Match returns the first
 * failing result or the combined bindings of both parts. MultiMatchCompound feeds each binding set
 * from Extends into the TemplateBody matcher. GenerateMatchinePattern writes both property
 * patterns joined by &.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public class SclTraitTemplateOptTemplateBodyMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Specified on this matcher says whether the pattern expects an Extends value at all; when
        /// it does, Matcher does the atom match.
        /// </summary>
        private OptionMatcher ExtendsPropMatcher; 
        private IMatcher TemplateBodyPropMatcher; 
        public SclTraitTemplateOptTemplateBodyMatcher(OptionMatcher ExtendsPropMatcher, IMatcher TemplateBodyPropMatcher)
        {
            this.ExtendsPropMatcher = ExtendsPropMatcher;
            this.TemplateBodyPropMatcher = TemplateBodyPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclTraitTemplateOptTemplateBody)
            {
                SclTraitTemplateOptTemplateBody compoundT = (SclTraitTemplateOptTemplateBody)compound; 
                match = new MatchResult(true); 
                IMatchResult propMatch; 
                // Extends and the option matcher must agree: a present value with Specified is
                // matched as an atom, an absent value with Specified false succeeds with no
                // bindings, and a mismatch in either direction fails.
                if(compoundT.Extends.HasValue && ExtendsPropMatcher.Specified){
                    propMatch = ExtendsPropMatcher.Matcher.MatchAtom(compoundT.Extends.Value);
                } else if(!compoundT.Extends.HasValue && !ExtendsPropMatcher.Specified){
                    propMatch = new MatchResult(true);
                } else {
                    propMatch = MatchResult.Fail;
                }
                // If Extends fails, TemplateBody is not examined and the failing result is
                // returned.
                if (!propMatch.Success) {
                    return propMatch;
                }
                else {
                    match = match.Combine(propMatch);
                }
                propMatch = TemplateBodyPropMatcher.MatchCompound(compoundT.TemplateBody);
                if (!propMatch.Success) {
                    return propMatch;
                }
                else {
                    match = match.Combine(propMatch);
                }
            }
            else
                match = MatchResult.Fail; 
            return match; 
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currBindings = currBs; 
            if (compound is SclTraitTemplateOptTemplateBody)
            {
                SclTraitTemplateOptTemplateBody compoundT = (SclTraitTemplateOptTemplateBody)compound; 
                IEnumerable<IMatchResult> enumMatch1;
                // The same presence rule as in Match: agreement gives either the atom matcher's
                // results or just the current bindings.
                if(compoundT.Extends.HasValue && ExtendsPropMatcher.Specified){
                    enumMatch1 = ExtendsPropMatcher.Matcher.MultiMatchAtom(compoundT.Extends.Value, currBindings, ctxt);
                } else if(!compoundT.Extends.HasValue && !ExtendsPropMatcher.Specified){
                    enumMatch1 = MatchResult.SingleElementSequence(currBindings);
                } else {
                    // A presence mismatch ends the sequence with no results, which corresponds to
                    // Fail in Match.
                    yield break;
                }
                // Each Extends binding set seeds a TemplateBody match, so the yielded count is the
                // sum of the TemplateBody results across all Extends results.
                foreach (var bindings4CurrentCompound1 in enumMatch1) {
                    currBindings = bindings4CurrentCompound1; 
                    var enumMatch6 = TemplateBodyPropMatcher.MultiMatchCompound(compoundT.TemplateBody, currBindings, ctxt); 
                    foreach (var bindings4CurrentCompound6 in enumMatch6) {
                        currBindings = bindings4CurrentCompound6; 
                        yield return currBindings; 
                    }
                }
            }
        }
        /// <summary>
        /// With sub-patterns E and B this writes "(SclTraitTemplateOptTemplateBody _:
        /// ((@`_.Extends` :E)&amp;(@`_.TemplateBody` :B)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTraitTemplateOptTemplateBody _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Extends` :");
            ExtendsPropMatcher.GenerateMatchinePattern(builder);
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
}
}
