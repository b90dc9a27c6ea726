/*
 * Builds the pattern text for the nested TdSetRoleNameMatcher: a TdSetRoleName header plus one
 * Name property clause, whose body NamePropMatcher writes.
 */
using System.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdSetRoleNameMatcher
        {
            /// <summary>
            /// Three parentheses open before the nested call and three close after it, so a nested
            /// text X gives (TdSetRoleName _: ((@`_.Name` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSetRoleName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
