/*
 * Matches an SclTmplDefTraitDef node by handing its TraitDef child to a single compound
 * sub-matcher. Match returns the child's result if it fails and the combined success if it does
 * not. MultiMatchCompound passes on each binding set that the child matcher yields, and
 * GenerateMatchinePattern writes the equivalent pattern text.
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
    public class SclTmplDefTraitDefMatcher : BaseTypeMatcher
    {
        private IMatcher TraitDefPropMatcher; 
        public SclTmplDefTraitDefMatcher(IMatcher TraitDefPropMatcher)
        {
            this.TraitDefPropMatcher = TraitDefPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclTmplDefTraitDef)
            {
                SclTmplDefTraitDef compoundT = (SclTmplDefTraitDef)compound; 
                // Starts from an empty success so that Combine adds the TraitDef bindings to it.
                match = new MatchResult(true); 
                IMatchResult propMatch; 
                propMatch = TraitDefPropMatcher.MatchCompound(compoundT.TraitDef);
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
        /// The iterator is lazy: nothing runs until it is enumerated, and a node of another type
        /// yields no results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currBindings = currBs; 
            if (compound is SclTmplDefTraitDef)
            {
                SclTmplDefTraitDef compoundT = (SclTmplDefTraitDef)compound; 
                var enumMatch1 = TraitDefPropMatcher.MultiMatchCompound(compoundT.TraitDef, currBindings, ctxt); 
                foreach (var bindings4CurrentCompound1 in enumMatch1) {
                    currBindings = bindings4CurrentCompound1; 
                    yield return currBindings; 
                }
            }
        }
        /// <summary>
        /// For a sub-pattern T this writes "(SclTmplDefTraitDef _: ((@`_.TraitDef` :T)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTmplDefTraitDef _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.TraitDef` :");
            TraitDefPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
}
