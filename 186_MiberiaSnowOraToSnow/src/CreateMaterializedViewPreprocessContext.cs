/*
 * Mutable facts gathered about one materialized view definition: three flags and a set of column
 * names that starts empty and ignores duplicate adds.
 */
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
    // Collects per-CREATE-MATERIALIZED-VIEW facts during the pre-process pass.
    public class CreateMaterializedViewPreprocessContext
    {
        public bool IsEmbeddedInMaterializedView { get; set; }
        public bool HasSfMaterializedViewLimitation { get; set; }
        public bool HasAggregateFunction { get; set; }

        public HashSet<string> ColumnsWithNoAggregateFunctions { get; set; } = new HashSet<string>();
    }
}
