/*
 * Matches an SclTopStatScript node by running a sequence matcher over its TemplateStats list,
 * starting at position 0. Match takes that matcher's single result and combines it with an empty
 * success. MultiMatchCompound yields every binding set the sequence matcher produces, and
 * GenerateMatchinePattern writes the pattern text.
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
    public class SclTopStatScriptMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// A sequence matcher over SclTemplateStat items rather than a single-node matcher, because
        /// TemplateStats is a list.
        /// </summary>
        private ISeqMatcher<SclTemplateStat> TemplateStatsPropMatcher; 
        public SclTopStatScriptMatcher(ISeqMatcher<SclTemplateStat> TemplateStatsPropMatcher)
        {
            this.TemplateStatsPropMatcher = TemplateStatsPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclTopStatScript)
            {
                SclTopStatScript compoundT = (SclTopStatScript)compound; 
                match = new MatchResult(true); 
                IMatchResult propMatch; 
                // The 0 is the index in TemplateStats at which the sequence matcher begins.
                propMatch = TemplateStatsPropMatcher.Match(0, compoundT.TemplateStats);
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
            if (compound is SclTopStatScript)
            {
                SclTopStatScript compoundT = (SclTopStatScript)compound; 
                // Every way the sequence matcher fits TemplateStats from index 0, starting from
                // currBindings, is yielded as a separate binding set.
                var enumMatch1 = TemplateStatsPropMatcher.MultiMatch(0, compoundT.TemplateStats, currBindings, ctxt); 
                foreach (var bindings4CurrentCompound1 in enumMatch1) {
                    currBindings = bindings4CurrentCompound1; 
                    yield return currBindings; 
                }
            }
        }
        /// <summary>
        /// For a sequence pattern S this writes "(SclTopStatScript _: ((@`_.TemplateStats` :S)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTopStatScript _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.TemplateStats` :");
            TemplateStatsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
}
