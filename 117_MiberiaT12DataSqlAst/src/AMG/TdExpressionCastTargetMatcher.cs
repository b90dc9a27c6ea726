/*
 * Matches a TdExpressionCastTarget node by its single Expression property. It delegates to
 * ExpressionPropMatcher both for lazy multi-matching and for writing the pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdExpressionCastTargetMatcher : BaseTypeMatcher
        {
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastResult = currBs;

                // Other node types yield nothing. For a TdExpressionCastTarget, each result of the
                // Expression matcher, seeded with the incoming result, is passed straight through,
                // so an Expression with no match yields nothing.
                if (compound is TdExpressionCastTarget typedCompound_0)
                {
                    foreach (var result in ExpressionPropMatcher.MultiMatchCompound(typedCompound_0.Expression, lastResult, ctxt))
                    {
                        lastResult = result;
                        yield return lastResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces (TdExpressionCastTarget _: ((@`_.Expression` :…))), with the
                // sub-matcher's text in place of the ellipsis.
                builder.Append("(");
                builder.Append("TdExpressionCastTarget _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
