/*
 * Matches any SfMemoizableOption node by its type alone, with no fields to compare. Match reports
 * success or failure, MultiMatchCompound passes the incoming result through once, and
 * GenerateMatchinePattern writes "(SfMemoizableOption _)".
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable disable

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SfMemoizableOptionMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfMemoizableOption theSfMemoizableOption)
                {
                    // The success is a fresh MatchResult with nothing taken from the node.
                    var result = new MatchResult(true);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields exactly one unchanged result on a type match and an empty sequence on a
            /// mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var mr = currBs;
                if (compound is SfMemoizableOption theSfMemoizableOption)
                {
                    yield return mr;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfMemoizableOption _");
                builder.Append(")");
            }
        }
    }
}
