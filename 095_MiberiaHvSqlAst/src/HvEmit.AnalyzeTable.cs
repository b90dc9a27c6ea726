/*
 * Builds an ANALYZE TABLE node from a table name, a partition clause and a compute-statistics
 * part. Both keywords are created through SqlEmit before everything is passed to the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvAnalyzeTable AnalyzeTable(SqlName name, HvPartitionClause partitionClause = null, HvComputeStatistics computeStatistics = null, Comments comments = default)
        {
            SqlKeyword analyzeKeyword = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Analyze, comments);
            SqlKeyword tableKeyword = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Table, comments);
            SqlName nameOfTable = name;
            Option<HvPartitionClause> partitionClauseOption = Option.New(partitionClause);
            HvComputeStatistics computeStatisticsTable = computeStatistics;
            // A missing computeStatistics is replaced with ComputeStatistics() called with no
            // arguments, so the node always carries COMPUTE STATISTICS. partitionClause, by
            // contrast, is only wrapped with Option.New and gets no default.
            if (computeStatistics == null)
            {
                computeStatisticsTable = Instance.ComputeStatistics();
            }
            return CreateAnalyzeTable(analyzeKeyword, tableKeyword, nameOfTable, partitionClauseOption, computeStatisticsTable);
        }
        [ExcludeFromCodeCoverage]
        internal HvAnalyzeTable CreateAnalyzeTable(SqlKeyword analyze, SqlKeyword table, SqlName name, Option<HvPartitionClause> partitionClause, HvComputeStatistics computeStatistics)
        {
            return new HvAnalyzeTable(analyze, table, name, partitionClause, computeStatistics);
        }
    }
}
