/*
 * Matches a TdFormatArgument node by its one required property, FormatAttribute. Match type-checks
 * the node and returns either the sub-matcher's failure or its success combined into a fresh
 * successful result. MultiMatchCompound yields each alternative the sub-matcher produces from the
 * incoming result. GenerateMatchinePattern writes the pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class TdFormatArgumentMatcher : BaseTypeMatcher
        {
            private IMatcher FormatAttributePropMatcher;

            public TdFormatArgumentMatcher(IMatcher FormatAttributePropMatcher)
            {
                this.FormatAttributePropMatcher = FormatAttributePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdFormatArgument typedCompound)
                {
                    var baseResult = new MatchResult(true);
                    var currResult_0 = FormatAttributePropMatcher.MatchCompound(typedCompound.FormatAttribute);
                    // A failed attribute match is returned unchanged rather than being replaced
                    // with MatchResult.Fail.
                    if (!currResult_0.Success) return currResult_0;
                    baseResult = baseResult.Combine(currResult_0);
                    return baseResult;
                }
                return MatchResult.Fail;
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastResult = currBs;

                // For any other node type the sequence is empty. For a TdFormatArgument there are
                // as many results as the FormatAttribute matcher yields, which may be none.
                if (compound is TdFormatArgument typedCompound_0)
                {
                    foreach (var result in FormatAttributePropMatcher.MultiMatchCompound(typedCompound_0.FormatAttribute, lastResult, ctxt))
                    {
                        lastResult = result;
                        yield return lastResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Example output: (TdFormatArgument _: ((@`_.FormatAttribute` :…))), where the
                // ellipsis is the sub-matcher's own text.
                builder.Append("(");
                builder.Append("TdFormatArgument _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FormatAttribute` :");
                FormatAttributePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
