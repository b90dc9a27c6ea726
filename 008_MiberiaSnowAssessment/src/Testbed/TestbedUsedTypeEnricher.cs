using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Folds each column's observed used type into the table's columns: a
/// plain string column with no used type, enum domain or check predicate
/// takes the merged observation recorded for its column key.
/// </summary>
[Export(typeof(ITestbedTableEnricher))]
public sealed class TestbedUsedTypeEnricher : ITestbedTableEnricher
{
    /// <inheritdoc/>
    // Before the used-type class stamp (31), which reads the folded UsedType.
    public int Order => 30;

    /// <inheritdoc/>
    public ITestbedTableEnrichment Prepare(TestbedEnrichmentInputs inputs) =>
        new Enrichment(TestbedUsedTypeFold.Build(inputs.AllRecords));

    private sealed class Enrichment(TestbedUsedTypeFold fold)
        : ITestbedTableEnrichment
    {
        /// <summary>
        /// The fold is built once in Prepare and shared across every table this enrichment handles.
        /// </summary>
        public TestbedTable Enrich(TestbedTable table) => fold.Apply(table);
    }
}

/// <summary>
/// The one used-type derivation, shared by the table enrichment
/// (<see cref="TestbedUsedTypeEnricher"/>) and any other consumer. Building
/// once per run makes the index construction a single pass over all
/// observations; consumers hold the fold and apply it per table.
/// </summary>
public sealed class TestbedUsedTypeFold
{
    private readonly IReadOnlyDictionary<string, TestbedColumnUsedType?> usedTypesByColumn;

    private TestbedUsedTypeFold(IReadOnlyDictionary<string, TestbedColumnUsedType?> usedTypesByColumn)
    {
        this.usedTypesByColumn = usedTypesByColumn;
    }

    /// <summary>Whether the assembly carries no used-type observation.</summary>
    public bool IsEmpty => usedTypesByColumn.Count == 0;

    /// <summary>
    /// Builds the per-assembly fold over every record's used-type
    /// observations.
    /// </summary>
    public static TestbedUsedTypeFold Build(
        IReadOnlyDictionary<string, MiningObjectRecord> allRecords) => new(
        TestbedUsedTypeIndex.Compute(allRecords));

    /// <summary>
    /// Stamps <c>used_type</c> onto each string column whose observed
    /// pattern applies, keeping a column the traversal already stamped.
    /// </summary>
    public TestbedTable Apply(TestbedTable table)
    {
        // With no observations, tables pass through untouched.
        if (IsEmpty)
        {
            return table;
        }

        var self = table.Object;
        var columns = table.Columns
            .Select(column => Fold(self, column));
        // Columns is left as a lazy projection, so Fold runs again on each enumeration.
        return table with { Columns = columns };
    }

    private TestbedColumn Fold(string self, TestbedColumn column)
    {
        // A column the traversal already stamped keeps its stamp.
        if (column.UsedType is not null)
        {
            return column;
        }

        // Only a plain string column with no enum domain or check
        // predicate takes the observed pattern.
        if (column.IsString &&
            !column.IsBinary &&
            column.EnumDomain is null &&
            column.CheckPredicate is null)
        {
            // The key is built from this table's name and the column name, matching how the index
            // grouped the observations.
            var key = TestbedIdentity.ColumnKey(self, column.Name);
            if (usedTypesByColumn.TryGetValue(key, out var usedType))
            {
                return column with { UsedType = usedType };
            }
        }

        return column;
    }

}
