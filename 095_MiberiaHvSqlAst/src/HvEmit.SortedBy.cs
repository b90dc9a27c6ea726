/*
 * Builds a SORTED BY clause with parentheses around a comma-separated list of column name
 * elements; ClusteredBy takes it as its optional sortedBy part. SORTED is a dialect keyword from
 * Instance.Keyword, while BY and the parentheses come from SqlEmit, all with the same comments.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvSortedBy SortedBy(Sequence<SqlColumnNameElement, SqlComma>? columns = null, Comments comments = default)
        {
            // The parentheses are always created, unlike those of ClusteredBy, so SortedBy()
            // yields SORTED BY with an empty list between them.
            return CreateSortedBy
            (
                sorted: Instance.Keyword(Ast.Keyword.Sorted, comments),
                by: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments),
                lpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                columns: columns is null ? Sequence<SqlColumnNameElement, SqlComma>.Empty : columns,
                rpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvSortedBy CreateSortedBy(HvKeyword sorted, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columns, SqlPunctuator rpar)
        {
            return new HvSortedBy
            (
                sorted: sorted,
                by: by,
                lpar: lpar,
                columns: columns,
                rpar: rpar
            );
        }
    }
}
