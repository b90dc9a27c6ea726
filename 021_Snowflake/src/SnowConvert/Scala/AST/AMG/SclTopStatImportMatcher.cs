/*
 * Matches an SclTopStatImport node by passing its Import child to one sub-matcher. A node of
 * another type fails in Match and yields nothing in MultiMatchCompound. GenerateMatchinePattern
 * writes the pattern as text and nests whatever the sub-matcher appends.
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
    public class SclTopStatImportMatcher : BaseTypeMatcher
    {
        private IMatcher ImportPropMatcher; 
        public SclTopStatImportMatcher(IMatcher ImportPropMatcher)
        {
            this.ImportPropMatcher = ImportPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult match; 
            if (compound is SclTopStatImport)
            {
                SclTopStatImport compoundT = (SclTopStatImport)compound; 
                match = new MatchResult(true); 
                IMatchResult propMatch; 
                propMatch = ImportPropMatcher.MatchCompound(compoundT.Import);
                // On failure the caller receives the child's own result; on success the child's
                // bindings are merged into the running result.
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
        /// Yields, in the order the Import matcher produces them, each binding set that it extends
        /// from currBs; an empty child sequence gives no results.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currBindings = currBs; 
            if (compound is SclTopStatImport)
            {
                SclTopStatImport compoundT = (SclTopStatImport)compound; 
                var enumMatch1 = ImportPropMatcher.MultiMatchCompound(compoundT.Import, currBindings, ctxt); 
                foreach (var bindings4CurrentCompound1 in enumMatch1) {
                    currBindings = bindings4CurrentCompound1; 
                    yield return currBindings; 
                }
            }
        }
        /// <summary>
        /// Writes "(SclTopStatImport _: ((@`_.Import` :I)))", where ImportPropMatcher appends I.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTopStatImport _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Import` :");
            ImportPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
}
