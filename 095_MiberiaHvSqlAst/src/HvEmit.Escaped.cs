/*
 * Builds ESCAPED BY followed by a character literal, for use as the optional last part of
 * DelimitedFields. ESCAPED is a dialect keyword and BY an ANSI one, matching the HvKeyword and
 * SqlKeyword parameters of CreateEscaped. Both keywords receive the same comments.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvEscaped Escaped(SqlLiteralExpr @char, Comments comments = default)
        {
            return CreateEscaped
            (
                escaped: Instance.Keyword(Ast.Keyword.Escaped, comments),
                by: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments),
                @char: @char
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvEscaped CreateEscaped(HvKeyword escaped, SqlKeyword by, SqlLiteralExpr @char)
        {
            return new HvEscaped
            (
                escaped: escaped,
                by: by,
                @char: @char
            );
        }
    }
}
