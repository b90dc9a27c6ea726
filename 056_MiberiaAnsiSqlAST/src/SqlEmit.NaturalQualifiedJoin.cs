/*
 * Builds a qualified join node. Its pieces are optional partitioning before and after, an optional
 * NATURAL keyword, an optional join type, the JOIN keyword, a second table reference and an
 * optional join specification.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlNaturalQualifiedJoin NaturalQualifiedJoin(SqlPartitionedJoinTable partitionBy = null, bool? natural = null, SqlJoinType type = null, SqlTableReference tableReference2 = null, SqlPartitionedJoinTable partitionBy2 = null, SqlJoinSpecification specification = null, Comments comments = default)
    {
        // JOIN is created unconditionally. NATURAL is created only when the natural flag is true,
        // or when naturalQualifiedJoinNaturalDefaultValue is true and the flag is null. Each
        // remaining argument is wrapped with Option.New, and all seven pieces go to the internal
        // creator in source order.
        return CreateNaturalQualifiedJoin(
            Option.New(partitionBy),
            (natural ?? naturalQualifiedJoinNaturalDefaultValue) ? Instance.Keyword(AST.Keyword.Natural, comments) : Option<SqlKeyword>.Empty,
            Option.New(type),
            Instance.Keyword(AST.Keyword.Join, comments),
            Option.New(tableReference2),
            Option.New(partitionBy2),
            Option.New(specification)
        );
    }

    [ExcludeFromCodeCoverage]
    internal SqlNaturalQualifiedJoin CreateNaturalQualifiedJoin(Option<SqlPartitionedJoinTable> partitionBy, Option<SqlKeyword> natural, Option<SqlJoinType> type, SqlKeyword join, Option<SqlTableReference> tableReference2, Option<SqlPartitionedJoinTable> partitionBy2, Option<SqlJoinSpecification> specification)
    {
        return new SqlNaturalQualifiedJoin(partitionBy, natural, type, join, tableReference2, partitionBy2, specification);
    }
}
