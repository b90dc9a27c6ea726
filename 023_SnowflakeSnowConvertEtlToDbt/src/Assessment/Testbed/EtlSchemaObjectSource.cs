using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>Emits one <see cref="TestbedTable"/> per table in the schema store, merged from all of its
/// recorded evidence. Emits nothing when no schema evidence exists. The table column types are annotated
/// (<see cref="TestbedUsedTypeFold.Apply"/>) from the mining store's snapshot, or from an empty snapshot
/// when no mining store is available.</summary>
[Export(typeof(ITestbedObjectSource))]
public sealed class EtlSchemaObjectSource : ITestbedObjectSource
{
    private readonly ITestbedSchemaStore schemaStore;
    private readonly ITestbedMiningStore miningStore;

    [ImportingConstructor]
    public EtlSchemaObjectSource(
        ITestbedSchemaStore schemaStore,
        [Import(AllowDefault = true)] ITestbedMiningStore miningStore)
    {
        this.schemaStore = schemaStore;
        this.miningStore = miningStore;
    }

    public IEnumerable<TestbedObjectToEmit> Enumerate()
    {
        // Without a mining store the fold is built from an empty snapshot, so tables are still
        // emitted with unannotated column types.
        IReadOnlyDictionary<string, MiningObjectRecord> mined = miningStore?.Snapshot()
            ?? new Dictionary<string, MiningObjectRecord>();
        TestbedUsedTypeFold usedTypes = TestbedUsedTypeFold.Build(mined);

        foreach ((string mappingKey, TestbedTable? table) in MergedTables())
        {
            // Each table is annotated once here, and the delegate returns that same instance on
            // every call.
            TestbedTable enriched = usedTypes.Apply(table);
            yield return new TestbedObjectToEmit(enriched.Object, mappingKey, () => enriched);
        }
    }

    private IEnumerable<(string MappingKey, TestbedTable Table)> MergedTables()
    {
        TestbedSchemaMerger merger = new();
        Dictionary<string, List<TestbedSchemaEvidence>> byKey = schemaStore.Evidence()
            .Where(entry => entry.Value.Count > 0)
            .ToDictionary(entry => entry.Key, entry => entry.Value.ToList(), StringComparer.OrdinalIgnoreCase);
        Dictionary<string, (TestbedTable Table, TestbedSchemaOrigin Origin)> merged = byKey
            .ToDictionary(entry => entry.Key, entry => merger.Merge(entry.Value), StringComparer.OrdinalIgnoreCase);

        // A table not of Source origin whose directory holds exactly one Source-origin table with the
        // same bare name names that same table, so its evidence folds into the Source table's key.
        foreach ((string key, (TestbedTable table, TestbedSchemaOrigin origin)) in merged.OrderBy(entry => entry.Key, StringComparer.Ordinal))
        {
            if (origin == TestbedSchemaOrigin.Source)
                continue;

            string directory = Path.GetDirectoryName(key);
            List<string> inventoryOnly = merged
                .Where(candidate => candidate.Value.Origin == TestbedSchemaOrigin.Source
                    && string.Equals(Path.GetDirectoryName(candidate.Key), directory, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(EtlTestbedPaths.BareName(candidate.Value.Table.Object), EtlTestbedPaths.BareName(table.Object), StringComparison.OrdinalIgnoreCase))
                .Select(candidate => candidate.Key)
                .ToList();

            // A fold happens only when exactly one match exists; with none or several, the table
            // keeps its own key.
            if (inventoryOnly.Count == 1)
            {
                // The source list comes from byKey, not merged, so evidence already folded into
                // this key moves with it.
                byKey[inventoryOnly[0]].AddRange(byKey[key]);
                byKey.Remove(key);
            }
        }

        // Each table is merged again from its combined evidence; the earlier merge only served to
        // find origins and names.
        return byKey
            .OrderBy(entry => entry.Key, StringComparer.Ordinal)
            .Select(entry => (entry.Key, merger.Merge(entry.Value).Table))
            .ToList();
    }
}
