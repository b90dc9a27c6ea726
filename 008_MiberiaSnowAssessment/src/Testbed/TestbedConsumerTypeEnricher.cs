using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Completes a table's column types from their consumption, applying a fold built over all
/// mining records.
/// </summary>
[System.ComponentModel.Composition.Export(typeof(ITestbedTableEnricher))]
public sealed class TestbedConsumerTypeEnricher : ITestbedTableEnricher
{
    /// <summary>
    /// This runs after the bound and inline enrichers at orders 6 and 7, which assumes enrichers
    /// are applied in ascending Order.
    /// </summary>
    public int Order => 40;

    /// <summary>
    /// The fold is built once over all records for each Prepare call and then applied to each
    /// table.
    /// </summary>
    public ITestbedTableEnrichment Prepare(TestbedEnrichmentInputs inputs)
        => new Enrichment(TestbedConsumerTypeFold.Build(inputs.AllRecords, inputs.KeyFactory));

    private sealed class Enrichment : ITestbedTableEnrichment
    {
        private readonly TestbedConsumerTypeFold fold;

        public Enrichment(TestbedConsumerTypeFold fold) => this.fold = fold;

        public TestbedTable Enrich(TestbedTable table) => fold.Apply(table);
    }
}
