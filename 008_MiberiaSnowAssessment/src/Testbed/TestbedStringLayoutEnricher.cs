/*
 * Attaches observed string layouts to table columns. Prepare builds one column-keyed layout index
 * from every mining record, and each table is then passed through Enrich, which copies the index's
 * layout onto the columns that qualify. Order 20 positions this enricher among the other imported
 * table enrichers.
 */
using System.ComponentModel.Composition;

using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

[Export(typeof(ITestbedTableEnricher))]
public sealed class TestbedStringLayoutEnricher : ITestbedTableEnricher
{
    public int Order => 20;

    public ITestbedTableEnrichment Prepare(TestbedEnrichmentInputs inputs)
    {
        return new Enrichment(TestbedStringLayoutIndex.Compute(inputs.AllRecords));
    }

    private sealed class Enrichment : ITestbedTableEnrichment
    {
        private readonly IReadOnlyDictionary<string, TestbedStringLayout> layoutsByColumn;

        public Enrichment(IReadOnlyDictionary<string, TestbedStringLayout> layoutsByColumn)
        {
            this.layoutsByColumn = layoutsByColumn;
        }

        public TestbedTable Enrich(TestbedTable table)
        {
            var self = table.Object;
            var columns = table.Columns.Select(column => Fold(self, column));
            return table with { Columns = columns };
        }

        private TestbedColumn Fold(string self, TestbedColumn column)
        {
            // A column is filled only when it is a non-binary string with no layout, enum domain
            // or check predicate yet, so existing constraints are never overwritten. The lookup is
            // case-insensitive because Compute builds its index with OrdinalIgnoreCase.
            if (column.StringLayout is null
                && column.IsString
                && !column.IsBinary
                && column.EnumDomain is null
                && column.CheckPredicate is null
                && layoutsByColumn.TryGetValue(TestbedIdentity.ColumnKey(self, column.Name), out var layout))
            {
                return column with { StringLayout = layout };
            }

            return column;
        }
    }
}
