/*
 * Builds a PARTITION clause: PARTITION, parentheses around a comma-separated expression list, and
 * an optional if-not-exists part. Several other factories in HvEmit take the result as an optional
 * partition, and DropPartition takes a list of them.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvPartitionClause PartitionClause(Sequence<SqlExpr, SqlComma>? expr = null, SqlIfNotExists? ifNotExists = null, Comments comments = default)
        {
            // The parentheses are always created, so PartitionClause() with no arguments yields
            // PARTITION followed by an empty list between them. All three tokens get the same
            // comments.
            return CreatePartitionClause
            (
                partition: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Partition, comments),
                lpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                expr: expr is null ? Sequence<SqlExpr, SqlComma>.Empty : expr,
                rpar: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments),
                ifNotExists: Option.New(ifNotExists)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvPartitionClause CreatePartitionClause(SqlKeyword partition, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar, Option<SqlIfNotExists> ifNotExists)
        {
            return new HvPartitionClause
            (
                partition: partition,
                lpar: lpar,
                expr: expr, 
                rpar: rpar, 
                ifNotExists: ifNotExists
            );
        }
    }
}
