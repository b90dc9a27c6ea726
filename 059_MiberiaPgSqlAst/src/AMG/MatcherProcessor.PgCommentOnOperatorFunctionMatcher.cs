/*
 * Writes the text pattern for PgCommentOnOperatorFunction nodes. It puts the node type bound to _
 * first, then an &-joined group of ObjectName, TypeOrNone and TypeOrNone2 checks, and each
 * property's matcher appends its own sub-pattern into the same builder.
 */
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Tipo matcher for PgCommentOnOperatorFunction
        /// </summary>
        public partial class PgCommentOnOperatorFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Nesting must stay balanced: the two closing ')' at the end close ': (' and the outer
            /// '(', so any added property group needs its own parentheses and a leading '&amp;'.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCommentOnOperatorFunction _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.TypeOrNone` :");
                TypeOrNonePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.TypeOrNone2` :");
                TypeOrNone2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
