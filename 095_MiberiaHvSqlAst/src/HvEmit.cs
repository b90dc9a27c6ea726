/*
 * Builds a DROP partition node: DROP, an optional if-exists part, a comma-separated list of
 * partition clauses made by PartitionClause, an optional IGNORE PROTECTION and an optional PURGE.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDropPartition DropPartition(SqlIfNotExists ifExists = null, Sequence<HvPartitionClause, SqlComma> partitionClauses = null, HvIgnoreProtection ignoreProtection = null, bool? purge = null, Comments comments = default)
        {
            // ?? binds tighter than the conditional, so a null purge first falls back to
            // dropPartitionPurgeDefaultValue and only then chooses the keyword. With the field
            // false, DropPartition() has no PURGE, while DropPartition(purge: true) gets the ANSI
            // PURGE keyword. A null partitionClauses becomes an empty sequence.
            return CreateDropPartition
            (
                drop: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Drop, comments),
                ifExists: Option.New(ifExists),
                partitionClauses: partitionClauses is null ? Sequence<HvPartitionClause, SqlComma>.Empty : partitionClauses,
                ignoreProtection: Option.New(ignoreProtection),
                purge: purge ?? this.dropPartitionPurgeDefaultValue
                ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Purge, comments)
                : Option<SqlKeyword>.Empty
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDropPartition CreateDropPartition(SqlKeyword drop, Option<SqlIfNotExists> ifExists, Sequence<HvPartitionClause, SqlComma> partitionClauses, Option<HvIgnoreProtection> ignoreProtection, Option<SqlKeyword> purge)
        {
            return new HvDropPartition(drop, ifExists, partitionClauses, ignoreProtection, purge);
        }
    }
}
