/*
 * Builds a SET statement from the ANSI SET keyword, made by SqlEmit with the caller's comments,
 * and a comma-separated list of set items. A null value list becomes an empty sequence, so
 * SetStatement() holds SET alone.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvSetStatement SetStatement(Sequence<HvSetItem, SqlComma>? value = null, Comments comments = default)
        {
            return CreateSetStatement
            (
                set: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments),
                value: value is null ? Sequence<HvSetItem, SqlComma>.Empty : value
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvSetStatement CreateSetStatement(SqlKeyword set, Sequence<HvSetItem, SqlComma> value)
        {
            return new HvSetStatement
            (
                set: set,
                value: value
            );
        }
    }
}
