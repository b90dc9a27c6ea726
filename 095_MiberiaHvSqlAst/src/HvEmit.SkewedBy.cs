/*
 * Builds a SKEWED BY clause: SKEWED, BY, a column name list, ON, a comma-separated list of values
 * and an optional stored part made by Stored. SKEWED is a dialect keyword while BY and ON are ANSI
 * keywords, and all three get the same comments.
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
        public HvSkewedBy SkewedBy(SqlColumnNameList? columnList = null, Sequence<SqlExpr, SqlComma>? onValues = null, HvStored? storedAs = null, Comments comments = default)
        {
            HvKeyword skewedHiveKeyword = Instance.Keyword(Ast.Keyword.Skewed, comments);
            SqlKeyword byPartitionKeyword = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments);
            SqlColumnNameList columnListColumnNameList = columnList;
            // A null columnList is replaced with SqlEmit.Instance.ColumnNameList() called with no
            // arguments, and a null onValues with an empty sequence. So SkewedBy() still yields
            // SKEWED BY, a column list, ON and an empty value list.
            if (columnList == null)
            {
                columnListColumnNameList = SqlEmit.Instance.ColumnNameList();
            }
            return CreateSkewedBy
            (
                skewed: skewedHiveKeyword,
                by: byPartitionKeyword,
                columnList: columnListColumnNameList,
                on: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.On, comments),
                onValues: onValues is null ? Sequence<SqlExpr, SqlComma>.Empty : onValues,
                storedAs: Option.New(storedAs)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvSkewedBy CreateSkewedBy(HvKeyword skewed, SqlKeyword by, SqlColumnNameList columnList, SqlKeyword on, Sequence<SqlExpr, SqlComma> onValues, Option<HvStored> storedAs)
        {
            return new HvSkewedBy
            (
                skewed: skewed,
                by: by,
                columnList: columnList,
                on: on,
                onValues: onValues,
                storedAs: storedAs
            );
        }
    }
}
