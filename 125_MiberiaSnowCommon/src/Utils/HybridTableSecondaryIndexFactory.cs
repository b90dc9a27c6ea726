/*
 * Builds a synthesized secondary index by passing the index name, key columns and included columns
 * unchanged to SqlSecondaryIndex.CreateSynthesized; the splicer calls it once per recommendation.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Utils
{
    /// <summary>
    /// Factory for Hybrid Table synthesized secondary indexes.
    /// </summary>
    public static class HybridTableSecondaryIndexFactory
    {
        public static SqlSecondaryIndex Create(
            string indexName,
            IReadOnlyList<string> columns,
            IReadOnlyList<string> includeColumns)
        {
            return SqlSecondaryIndex.CreateSynthesized(indexName, columns, includeColumns);
        }
    }
}
