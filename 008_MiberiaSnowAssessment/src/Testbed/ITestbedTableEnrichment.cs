namespace Miberia.Snow.Assessment.Testbed;

using Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Enriches a test-bed table.
/// </summary>
public interface ITestbedTableEnrichment
{
    /// <summary>
    /// Returns the enriched table, which may be a different instance.
    /// </summary>
    TestbedTable Enrich(TestbedTable table);
}
