/*
 * Matches an SclTopStatTmplDef node through three sub-matchers, applied in order: a sequence
 * matcher for its Annotation list, a sequence matcher for its Modifiers list and a compound
 * matcher for its TmplDef child. Match stops at the first part that fails and otherwise combines
 * all three binding sets. MultiMatchCompound nests the three matchers, so each binding set found
 * for one part becomes the starting point for the next. GenerateMatchinePattern writes the three
 * property patterns joined by &.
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
    public class SclTopStatTmplDefMatcher : BaseTypeMatcher
    {
        private ISeqMatcher<SclAnnotation> AnnotationPropMatcher; 
        private ISeqMatcher<SclModifier> ModifiersPropMatcher; 
        private IMatcher TmplDefPropMatcher; 
        public SclTopStatTmplDefMatcher(ISeqMatcher<SclAnnotation> AnnotationPropMatcher, ISeqMatcher<SclModifier> ModifiersPropMatcher, IMatcher TmplDefPropMatcher)
        {
            this.AnnotationPropMatcher = AnnotationPropMatcher;
            this.ModifiersPropMatcher = ModifiersPropMatcher;
            this.TmplDefPropMatcher = TmplDefPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclTopStatTmplDef)
            {
                SclTopStatTmplDef compoundT = (SclTopStatTmplDef)compound; 
                match = new MatchResult(true); 
                IMatchResult propMatch; 
                // Checked in the order Annotation, Modifiers, TmplDef; both lists are matched from
                // index 0.
                propMatch = AnnotationPropMatcher.Match(0, compoundT.Annotation);
                // An early return means that later children are not matched once an earlier one
                // fails.
                if (!propMatch.Success) {
                    return propMatch;
                }
                else {
                    match = match.Combine(propMatch);
                }
                propMatch = ModifiersPropMatcher.Match(0, compoundT.Modifiers);
                if (!propMatch.Success) {
                    return propMatch;
                }
                else {
                    match = match.Combine(propMatch);
                }
                propMatch = TmplDefPropMatcher.MatchCompound(compoundT.TmplDef);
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
            if (compound is SclTopStatTmplDef)
            {
                SclTopStatTmplDef compoundT = (SclTopStatTmplDef)compound; 
                // Nested enumeration backtracks through all combinations: one Annotation set, two
                // Modifiers sets for it and two TmplDef sets for each of those yield four results.
                var enumMatch1 = AnnotationPropMatcher.MultiMatch(0, compoundT.Annotation, currBindings, ctxt); 
                foreach (var bindings4CurrentCompound1 in enumMatch1) {
                    currBindings = bindings4CurrentCompound1; 
                    var enumMatch6 = ModifiersPropMatcher.MultiMatch(0, compoundT.Modifiers, currBindings, ctxt); 
                    foreach (var bindings4CurrentCompound6 in enumMatch6) {
                        currBindings = bindings4CurrentCompound6; 
                        // TmplDef is matched with bindings that already hold whatever Annotation
                        // and Modifiers added.
                        var enumMatch13 = TmplDefPropMatcher.MultiMatchCompound(compoundT.TmplDef, currBindings, ctxt); 
                        foreach (var bindings4CurrentCompound13 in enumMatch13) {
                            currBindings = bindings4CurrentCompound13; 
                            yield return currBindings; 
                        }
                    }
                }
            }
        }
        /// <summary>
        /// With sub-patterns A, M and T this writes "(SclTopStatTmplDef _: ((@`_.Annotation`
        /// :A)&amp;(@`_.Modifiers` :M)&amp;(@`_.TmplDef` :T)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTopStatTmplDef _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Annotation` :");
            AnnotationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Modifiers` :");
            ModifiersPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.TmplDef` :");
            TmplDefPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
}
