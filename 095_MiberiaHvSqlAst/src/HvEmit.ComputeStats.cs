/*
 * Builds COMPUTE STATS for a name, with an optional column list and an optional table sample
 * clause. COMPUTE is an ANSI keyword from SqlEmit while STATS is a dialect keyword from
 * Instance.Keyword, which is why CreateComputeStats takes a SqlKeyword and an HvKeyword.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvComputeStats ComputeStats(SqlName name, SqlColumnNameList? columnNameList = null, SqlTableSampleClause? tableSampleClause = null, Comments comments = default)
        {
            // Both keywords receive the same comments; the two optional clauses go through
            // Option.New and the name is passed as given.
            return CreateComputeStats
            (
                compute: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Compute, comments),
                stats: Instance.Keyword(Ast.Keyword.Stats, comments),
                name: name,
                columnNameList: Option.New(columnNameList),
                tableSampleClause: Option.New(tableSampleClause)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvComputeStats CreateComputeStats(SqlKeyword compute, HvKeyword stats, SqlName name, Option<SqlColumnNameList> columnNameList, Option<SqlTableSampleClause> tableSampleClause)
        {
            return new HvComputeStats
            (
                compute: compute,
                stats: stats,
                name: name,
                columnNameList: columnNameList,
                tableSampleClause: tableSampleClause
            );
        }
    }
}
