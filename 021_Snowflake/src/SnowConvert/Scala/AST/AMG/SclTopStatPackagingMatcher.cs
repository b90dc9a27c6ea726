/*
 * Matches an SclTopStatPackaging node by handing its Packaging child to a single compound
 * sub-matcher. Match succeeds only if that child matches and carries the child's bindings.
 * MultiMatchCompound forwards each binding set the child matcher yields, and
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
    public class SclTopStatPackagingMatcher : BaseTypeMatcher
    {
        private IMatcher PackagingPropMatcher; 
        public SclTopStatPackagingMatcher(IMatcher PackagingPropMatcher)
        {
            this.PackagingPropMatcher = PackagingPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclTopStatPackaging)
            {
                SclTopStatPackaging compoundT = (SclTopStatPackaging)compound; 
                match = new MatchResult(true); 
                IMatchResult propMatch; 
                // The Packaging child is the only thing checked once the node type is confirmed.
                propMatch = PackagingPropMatcher.MatchCompound(compoundT.Packaging);
                // A failure returns the child's result itself, so its content reaches the caller.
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
        /// Lazy iterator: each result from the Packaging matcher, which starts from currBs, is
        /// yielded in turn, and a node of another type gives an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currBindings = currBs; 
            if (compound is SclTopStatPackaging)
            {
                SclTopStatPackaging compoundT = (SclTopStatPackaging)compound; 
                var enumMatch1 = PackagingPropMatcher.MultiMatchCompound(compoundT.Packaging, currBindings, ctxt); 
                foreach (var bindings4CurrentCompound1 in enumMatch1) {
                    currBindings = bindings4CurrentCompound1; 
                    yield return currBindings; 
                }
            }
        }
        /// <summary>
        /// For a sub-pattern K this writes "(SclTopStatPackaging _: ((@`_.Packaging` :K)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTopStatPackaging _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Packaging` :");
            PackagingPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
}
