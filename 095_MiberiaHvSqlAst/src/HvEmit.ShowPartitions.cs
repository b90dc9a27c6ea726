/*
 * Builds a SHOW PARTITIONS statement for a name, with four optional parts: a partition clause, a
 * WHERE clause, an ORDER BY and a LIMIT clause. SHOW and PARTITIONS are ANSI keywords from SqlEmit
 * with the same comments. Each optional part goes through Option.New, and the internal method only
 * calls the constructor.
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
        public HvShowPartitions ShowPartitions(SqlName name, HvPartitionClause? partitionClause = null, SqlWhereClause? whereClause = null, SqlOrderBy? orderBy = null, SqlLimitClause? limitClause = null, Comments comments = default)
        {
            // The optional parts are passed in the order partition, where, order by, limit. That
            // is also the parameter order of CreateShowPartitions and of its constructor call, so
            // ShowPartitions(n, whereClause: w) fills only the where slot.
            return CreateShowPartitions
            (
                show: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Show, comments),
                partitions: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Partitions, comments),
                name: name,
                partitionClause: Option.New(partitionClause),
                whereClause: Option.New(whereClause),
                orderBy: Option.New(orderBy),
                limitClause: Option.New(limitClause)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvShowPartitions CreateShowPartitions
        (
            SqlKeyword show, SqlKeyword partitions, SqlName name, Option<HvPartitionClause> partitionClause, 
            Option<SqlWhereClause> whereClause, Option<SqlOrderBy> orderBy, Option<SqlLimitClause> limitClause
        )
        {
            return new HvShowPartitions
            (
                show: show,
                partitions: partitions,
                name: name,
                partitionClause: partitionClause,
                whereClause: whereClause,
                orderBy: orderBy,
                limitClause: limitClause
            );
        }
    }
}
