/*
 * Matches a TdLocalValue node by its type alone, since this matcher takes no property
 * sub-matchers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class TdLocalValueMatcher : BaseTypeMatcher
        {
            public TdLocalValueMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdLocalValue typedCompound)
                {
                    // There are no properties to check, so any TdLocalValue gives a plain
                    // successful result.
                    var baseResult = new MatchResult(true);
                    return baseResult;
                }
                return MatchResult.Fail;
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastResult = currBs;

                // Yields the incoming result unchanged exactly once, and nothing for other node
                // types.
                if (compound is TdLocalValue typedCompound)
                {
                    yield return lastResult;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The whole pattern is the fixed text (TdLocalValue _), with no property section.
                builder.Append("(");
                builder.Append("TdLocalValue _");
                builder.Append(")");
            }

        }
    }
}
