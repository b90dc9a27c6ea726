/*
 * Builds a delimited MAP KEYS option from two keywords and a body made by DelimitedOptionBody.
 * Unlike COLLECTION, FIELDS and LINES, its keywords are ANSI ones from SqlEmit, which is why
 * CreateDelimitedMapKeys takes SqlKeyword parameters. Both keywords get the same comments.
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
        public HvDelimitedMapKeys DelimitedMapKeys(HvDelimitedOptionBody body, Comments comments = default)
        {
            return CreateDelimitedMapKeys
            (
                map: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Map, comments),
                keys: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Keys, comments),
                body: body
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDelimitedMapKeys CreateDelimitedMapKeys(SqlKeyword map, SqlKeyword keys, HvDelimitedOptionBody body)
        {
            return new HvDelimitedMapKeys
            (
                map: map,
                keys: keys,
                body: body
            );
        }
    }
}
