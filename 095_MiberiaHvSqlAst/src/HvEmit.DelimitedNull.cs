/*
 * Builds a delimited NULL option from the ANSI NULL keyword, made by SqlEmit with the caller's
 * comments, and a body made by DelimitedOptionBody. @null is only a verbatim C# identifier, and
 * the internal Create method only calls the constructor.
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
        public HvDelimitedNull DelimitedNull(HvDelimitedOptionBody body, Comments comments = default)
        {
            return CreateDelimitedNull
            (
                @null: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Null, comments),
                body: body
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDelimitedNull CreateDelimitedNull(SqlKeyword @null, HvDelimitedOptionBody body)
        {
            return new HvDelimitedNull
            (
                @null: @null,
                body: body
            );
        }
    }
}
