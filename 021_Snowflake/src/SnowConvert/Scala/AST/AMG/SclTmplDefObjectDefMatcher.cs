/*
 * Matches an SclTmplDefObjectDef node against two sub-matchers: an option matcher for its nullable
 * Case value and a compound matcher for its ObjectDef child. Match checks Case first and then
 * ObjectDef, stops at the first failure, and otherwise merges each sub-result's bindings with
 * Combine. MultiMatchCompound lazily enumerates every binding set, passing each one produced for
 * Case on as the starting bindings for ObjectDef. GenerateMatchinePattern writes the same shape
 * back out as pattern text.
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
    public partial class SclTmplDefObjectDefMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Keeps the two sub-matchers that every method here reads; neither argument is checked for
        /// null.
        /// </summary>
        public SclTmplDefObjectDefMatcher(OptionMatcher CasePropMatcher, IMatcher ObjectDefPropMatcher)
        {
            this.CasePropMatcher = CasePropMatcher;
            this.ObjectDefPropMatcher = ObjectDefPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclTmplDefObjectDef)
            {
                SclTmplDefObjectDef compoundT = (SclTmplDefObjectDef)compound; 
                match = new MatchResult(true); 
                IMatchResult propMatch; 
                // Case and the option matcher must agree: a present value with Specified runs the
                // atom matcher, an absent value with Specified false succeeds with no bindings,
                // and any mismatch fails.
                if(compoundT.Case.HasValue && CasePropMatcher.Specified){
                    propMatch = CasePropMatcher.Matcher.MatchAtom(compoundT.Case.Value);
                } else if(!compoundT.Case.HasValue && !CasePropMatcher.Specified){
                    propMatch = new MatchResult(true);
                } else {
                    propMatch = MatchResult.Fail;
                }
                // A failing sub-result is returned as it is, so the caller receives that result
                // and ObjectDef is never examined.
                if (!propMatch.Success) {
                    return propMatch;
                }
                else {
                    match = match.Combine(propMatch);
                }
                propMatch = ObjectDefPropMatcher.MatchCompound(compoundT.ObjectDef);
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
        /// <summary>
        /// A node of any other type yields an empty sequence instead of a failure result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currBindings = currBs; 
            if (compound is SclTmplDefObjectDef)
            {
                SclTmplDefObjectDef compoundT = (SclTmplDefObjectDef)compound; 
                IEnumerable<IMatchResult> enumMatch1;
                if(compoundT.Case.HasValue && CasePropMatcher.Specified){
                    enumMatch1 = CasePropMatcher.Matcher.MultiMatchAtom(compoundT.Case.Value, currBindings, ctxt);
                } else if(!compoundT.Case.HasValue && !CasePropMatcher.Specified){
                    enumMatch1 = MatchResult.SingleElementSequence(currBindings);
                } else {
                    yield break;
                }
                // For each Case binding set, ObjectDef is matched starting from it; two Case
                // results, each with three ObjectDef results, give six yielded sets.
                foreach (var bindings4CurrentCompound1 in enumMatch1) {
                    currBindings = bindings4CurrentCompound1; 
                    var enumMatch6 = ObjectDefPropMatcher.MultiMatchCompound(compoundT.ObjectDef, currBindings, ctxt); 
                    foreach (var bindings4CurrentCompound6 in enumMatch6) {
                        currBindings = bindings4CurrentCompound6; 
                        yield return currBindings; 
                    }
                }
            }
        }
        /// <summary>
        /// With sub-patterns C and O this writes "(SclTmplDefObjectDef _: ((@`_.Case`
        /// :C)&amp;(@`_.ObjectDef` :O)))", where &amp; joins the property patterns.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTmplDefObjectDef _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Case` :");
            CasePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ObjectDef` :");
            ObjectDefPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
}
