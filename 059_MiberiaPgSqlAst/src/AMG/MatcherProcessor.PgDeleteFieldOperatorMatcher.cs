/*
 * Writes the pattern text for a PgDeleteFieldOperator matcher: the node type name, then the Left
 * and Right sub-patterns from the two child matchers, joined by & inside nested parentheses.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using System.Diagnostics.CodeAnalysis;
    
    public abstract partial class MatcherProcessor
    {
        public partial class PgDeleteFieldOperatorMatcher
                                        :
                            global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// With child patterns X and Y this appends "(PgDeleteFieldOperator _: ((@`_.Left`
            /// :X)&amp;(@`_.Right` :Y)))", and Left is written before Right.
            /// </summary>
            public override void GenerateMatchinePattern(
                            System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgDeleteFieldOperator ");

                builder.Append("_");
                builder.Append(": ");
                builder.Append("(");
                builder.Append("(");
                
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
