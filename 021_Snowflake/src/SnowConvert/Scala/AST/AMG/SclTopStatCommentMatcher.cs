/*
 * Matches SclTopStatComment nodes by type alone: no child is examined, so every such node succeeds
 * without adding bindings and any other node fails.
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
    public class SclTopStatCommentMatcher : BaseTypeMatcher
    {
        public SclTopStatCommentMatcher()
        {
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclTopStatComment)
            {
                SclTopStatComment compoundT = (SclTopStatComment)compound; 
                match = new MatchResult(true); 
            }
            else
                match = MatchResult.Fail; 
            return match; 
        }
        /// <summary>
        /// Yields the incoming bindings once for a matching node and nothing for any other node, so
        /// it never adds to or narrows the bindings.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currBindings = currBs; 
            if (compound is SclTopStatComment)
            {
                SclTopStatComment compoundT = (SclTopStatComment)compound; 
                yield return currBindings; 
            }
        }
        /// <summary>
        /// The pattern has no property part and is just "(SclTopStatComment _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTopStatComment _");
            builder.Append(")");
        }
    }
}
}
