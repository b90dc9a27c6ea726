/*
 * Builds a PARTITIONED BY clause with parentheses around a comma-separated list of column
 * definitions. PARTITIONED is a dialect keyword from Instance.Keyword, while BY and both
 * parentheses come from SqlEmit, matching the parameter types of CreatePartitionedBy.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvPartitionedBy PartitionedBy(Sequence<SqlColumnDefinition, SqlComma>? columns = null, Comments comments = default)
        {
            // The parentheses are always present, and a null columns list becomes an empty
            // sequence, so PartitionedBy() yields PARTITIONED BY with nothing between the
            // parentheses.
            return CreatePartitionedBy
            (
                partitioned: Instance.Keyword(Ast.Keyword.Partitioned, comments),
                by: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments),
                lpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                columns: columns is null ? Sequence<SqlColumnDefinition, SqlComma>.Empty : columns,
                rpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvPartitionedBy CreatePartitionedBy(HvKeyword partitioned, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnDefinition, SqlComma> columns, SqlPunctuator rpar)
        {
            return new HvPartitionedBy
            (
                partitioned: partitioned,
                by: by,
                lpar: lpar,
                columns: columns,
                rpar: rpar
            );
        }
    }
}
