/*
 * Writes the pattern text for a TdEndFunction matcher, joining the PeriodExpression and IsFunction
 * sub-patterns with & inside one group.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using static Zenletia.Common.Tools.Matching.MatchResult;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TdEndFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// For example, if the two property matchers write P and F, the output is
            /// (TdEndFunction _: ((@`_.PeriodExpression` :P)&amp;(@`_.IsFunction` :F))). The final
            /// closing parentheses must stay in step with the openings.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdEndFunction _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append(@"@`_.PeriodExpression` :");
                this.PeriodExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append(@"@`_.IsFunction` :");
                this.IsFunctionPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
                builder.Append(")");
               builder.Append(")");
            }
        }
    }
}
