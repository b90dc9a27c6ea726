/*
 * Builds a cursor attribute access from a name, a Percent punctuator from SqlEmit and a cursor
 * attribute keyword made by CursorAttributeKeyword. Only the punctuator is created here, so the
 * comments attach to it alone. CreateCursorNameAttribute passes the three parts to the constructor
 * by position.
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
        public HvCursorNameAttribute CursorNameAttribute(SqlName name, HvCursorAttributeKeyword keyword, Comments comments = default)
        {
            return CreateCursorNameAttribute
            (
                name: name,
                percent: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Percent, comments),
                keyword: keyword
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvCursorNameAttribute CreateCursorNameAttribute(SqlName name, SqlPunctuator percent, HvCursorAttributeKeyword keyword)
        {
            return new HvCursorNameAttribute(name, percent, keyword);
        }
    }
}
