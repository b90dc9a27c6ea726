/*
 * Builds a SORT BY clause from the dialect SORT keyword, the ANSI BY keyword and a comma-separated
 * list of order-by values. The keyword sources match the HvKeyword and SqlKeyword parameters of
 * CreateSortBy, and a null columns list becomes an empty sequence.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvSortBy SortBy(Sequence<SqlOrderByValue, SqlComma>? columns = null, Comments comments = default)
        {
            return CreateSortBy
            (
                sort: Instance.Keyword(Ast.Keyword.Sort, comments),
                by: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments),
                columns: columns is null ? Sequence<SqlOrderByValue, SqlComma>.Empty : columns
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvSortBy CreateSortBy(HvKeyword sort, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns)
        {
            return new HvSortBy
            (
                sort: sort, 
                by: by, 
                columns: columns
            );
        }
    }
}
