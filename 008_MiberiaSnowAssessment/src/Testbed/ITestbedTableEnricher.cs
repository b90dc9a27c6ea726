namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Prepares a table enrichment.
/// </summary>
public interface ITestbedTableEnricher
{
    /// <summary>
    /// Enrichers run by Order; each prepares an enrichment from the shared inputs.
    /// </summary>
    int Order { get; }

    ITestbedTableEnrichment Prepare(TestbedEnrichmentInputs inputs);
}
