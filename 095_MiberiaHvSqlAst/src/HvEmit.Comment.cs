/*
 * Builds a COMMENT node from the ANSI COMMENT keyword and a literal expression; TableComment and
 * ViewComment take the HvComment it returns.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvComment Comment(SqlLiteralExpr literal, Comments comments = default)
        {
            // The comments argument goes to the keyword only; the literal is passed as given.
            return CreateComment
            (
                comment: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Comment, comments),
                literal: literal
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvComment CreateComment(SqlKeyword comment, SqlLiteralExpr literal)
        {
            return new HvComment
            (
                comment: comment,
                literal: literal
            );
        }
    }
}
