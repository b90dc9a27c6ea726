/*
 * Builds a type attribute access from a name, a Percent punctuator from SqlEmit and a keyword made
 * by RowTypeTypeKeyword, in the same shape as CursorNameAttribute. Only the punctuator is created,
 * so the comments attach to it alone, and CreateTypeAttributeAccess passes the three parts to the
 * constructor by position.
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
        public HvTypeAttributeAccess TypeAttributeAccess(SqlName name, HvRowTypeTypeKeyword keyword, Comments comments = default)
        {
            return CreateTypeAttributeAccess
            (
                name: name,
                percent: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Percent, comments),
                keyword: keyword
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvTypeAttributeAccess CreateTypeAttributeAccess(SqlName name, SqlPunctuator percent, HvRowTypeTypeKeyword keyword)
        {
            return new HvTypeAttributeAccess(name, percent, keyword);
        }
    }
}
