/*
 * Builds COMPUTE STATISTICS with an optional FOR clause. AnalyzeTable calls it with no arguments
 * as its default, so COMPUTE and STATISTICS, both from SqlEmit, are always present and only the
 * forClause varies.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvComputeStatistics ComputeStatistics(HvForClause? forClause = null, Comments comments = default)
        {
            // forClause is the only optional part, and it goes through Option.New.
            return CreateComputeStatistics
            (
                compute: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Compute, comments),
                statistics: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Statistics, comments),
                forClause: Option.New(forClause)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvComputeStatistics CreateComputeStatistics(SqlKeyword compute, SqlKeyword statistics, Option<HvForClause> forClause)
        {
            return new HvComputeStatistics
            (
                compute: compute,
                statistics: statistics,
                forClause: forClause
            );
        }
    }
}
