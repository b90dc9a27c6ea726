using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>
/// Run-scoped accumulator of <see cref="TestbedTable"/> instances discovered while mining an ETL
/// input directory. Stored alongside <see cref="IEtlMiningObjectRegistry"/>, this is the
/// cross-file backing store consumed to synthesize per-mapping DDL.
/// </summary>
/// <remarks>
/// Keys are OS-native relative paths anchored at the ETL input directory (e.g.
/// <c>Models/etl_mappings/m_load_customer/referenced_table_m_load_customer.sql</c>) so a consumer
/// can locate both the ETL-artifact folder and the per-mapping data folder by prefix.
/// </remarks>
public interface ITestbedSchemaStore
{
    /// <summary>
    /// Appends a schema as an ETL-table reference (the default origin). Callers that know the
    /// schema's role should use <see cref="Merge(string,TestbedTable,TestbedSchemaOrigin)"/>.
    /// </summary>
    void Add(string sourceRelativePath, TestbedTable table);

    /// <summary>
    /// Contributes a schema with the given origin role.
    /// </summary>
    void Merge(string sourceRelativePath, TestbedTable table, TestbedSchemaOrigin origin);

    /// <summary>
    /// Per-path matching-declaration evidence.
    /// </summary>
    IReadOnlyDictionary<string, IReadOnlyList<TestbedSchemaEvidence>> Evidence();

    /// <summary>
    /// Returns the current accumulation.
    /// </summary>
    IReadOnlyDictionary<string, TestbedTable> Snapshot();

    /// <summary>Discards every accumulated entry. Called between independent runs.</summary>
    void Clear();
}
