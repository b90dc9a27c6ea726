/*
 * Matches an SclTraitTemplateOptTraitTemplate node by passing its TraitTemplate child to a single
 * compound sub-matcher. Match returns the child's failing result, or a success that combines the
 * child's bindings. MultiMatchCompound yields each binding set the child matcher produces from the
 * incoming bindings, and GenerateMatchinePattern writes the pattern text.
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
    public class SclTraitTemplateOptTraitTemplateMatcher : BaseTypeMatcher
    {
        private IMatcher TraitTemplatePropMatcher; 
        public SclTraitTemplateOptTraitTemplateMatcher(IMatcher TraitTemplatePropMatcher)
        {
            this.TraitTemplatePropMatcher = TraitTemplatePropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclTraitTemplateOptTraitTemplate)
            {
                SclTraitTemplateOptTraitTemplate compoundT = (SclTraitTemplateOptTraitTemplate)compound; 
                // An empty success that the child's bindings are merged into by Combine.
                match = new MatchResult(true); 
                IMatchResult propMatch; 
                propMatch = TraitTemplatePropMatcher.MatchCompound(compoundT.TraitTemplate);
                // The child's own failure result is returned, not MatchResult.Fail.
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
        /// No results are produced for a node of another type or when the TraitTemplate matcher
        /// yields nothing; otherwise each of its results is passed on unchanged.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currBindings = currBs; 
            if (compound is SclTraitTemplateOptTraitTemplate)
            {
                SclTraitTemplateOptTraitTemplate compoundT = (SclTraitTemplateOptTraitTemplate)compound; 
                var enumMatch1 = TraitTemplatePropMatcher.MultiMatchCompound(compoundT.TraitTemplate, currBindings, ctxt); 
                foreach (var bindings4CurrentCompound1 in enumMatch1) {
                    currBindings = bindings4CurrentCompound1; 
                    yield return currBindings; 
                }
            }
        }
        /// <summary>
        /// For a sub-pattern R this writes "(SclTraitTemplateOptTraitTemplate _:
        /// ((@`_.TraitTemplate` :R)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTraitTemplateOptTraitTemplate _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.TraitTemplate` :");
            TraitTemplatePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
}
