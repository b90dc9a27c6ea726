using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Classes the members of the date-key equivalence class
/// (<see cref="TestbedDateKeyClosure"/>) that carry no semantic class yet as
/// <c>date_key</c>.
/// </summary>
[Export(typeof(ITestbedTableEnricher))]
public sealed class TestbedDateKeyEnricher : ITestbedTableEnricher
{
    /// <summary>The semantic class given to date-key columns.</summary>
    internal const string DateKeyClass = "date_key";

    /// <summary>
    /// Runs with Order 0 among the exported enrichers.
    /// </summary>
    public int Order => 0;

    /// <summary>
    /// The closure is computed once per Prepare and shared by every table that this enrichment
    /// processes.
    /// </summary>
    public ITestbedTableEnrichment Prepare(TestbedEnrichmentInputs inputs) => new Enrichment(
        TestbedDateKeyClosure.Compute(inputs.AllRecords, inputs.OrderedEdges));

    private sealed class Enrichment(IReadOnlySet<string> dateKeyColumns)
        : ITestbedTableEnrichment
    {
        public TestbedTable Enrich(TestbedTable table)
        {
            var self = table.Object;
            var columns = table.Columns.Select(column => this.Classify(self, column));
            return table with { Columns = columns };
        }

        private TestbedColumn Classify(string self, TestbedColumn column)
        {
            // An existing semantic class always wins. Only unclassified members of the closure
            // become date_key.
            if (column.SemanticClass is null &&
                dateKeyColumns.Contains(TestbedIdentity.ColumnKey(self, column.Name)))
            {
                return column with { SemanticClass = DateKeyClass };
            }

            return column;
        }
    }
}
