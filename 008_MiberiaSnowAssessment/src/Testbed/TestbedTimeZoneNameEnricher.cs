using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Stamps the <c>time_zone_name</c> facet on a string column evidenced to
/// hold an IANA tag or abbreviation, so a downstream test generator draws
/// zone names rather than an arbitrary string. The evidence is a recorded
/// time-zone-name column, or a column that feeds or binds a time-zone
/// variable.
/// </summary>
[Export(typeof(ITestbedTableEnricher))]
public sealed class TestbedTimeZoneNameEnricher : ITestbedTableEnricher
{
    /// <summary>The semantic class stamped on a time-zone-name column.</summary>
    public const string TimeZoneNameClass = "time_zone_name";

    /// <summary>
    /// A column carrying this class counts as unclassified, and the zone stamp may replace it.
    /// </summary>
    private const string DeferredClass = "flag_for_llm";

    /// <inheritdoc/>
    public int Order => 5;

    /// <inheritdoc/>
    public ITestbedTableEnrichment Prepare(TestbedEnrichmentInputs inputs) =>
        new Enrichment(Collect(inputs.AllRecords));

    private static IReadOnlySet<string> Collect(
        IReadOnlyDictionary<string, MiningObjectRecord> allRecords)
    {
        // Keys compare case-insensitively, so a table or column spelled in different case across
        // records lands on one entry.
        var zoneColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var record in allRecords.Values)
        {
            // Recorded zone-name columns count on their own, even in a record with no time-zone
            // variable.
            foreach (var reference in record.TimeZoneNameColumns)
            {
                zoneColumns.Add(TestbedIdentity.ColumnKey(reference.Table, reference.Column));
            }

            if (record.TimeZoneVariables.IsEmpty)
            {
                continue;
            }

            // A column that feeds or binds a time-zone variable holds a zone name too.
            var variables = new HashSet<string>(record.TimeZoneVariables, StringComparer.OrdinalIgnoreCase);
            // Only value sources whose variable is in the time-zone set count; a source feeding
            // any other variable is skipped.
            foreach (var valueSource in record.VariableValueSources
                .Where(source => variables.Contains(source.Variable)))
            {
                zoneColumns.Add(TestbedIdentity.ColumnKey(valueSource.Table, valueSource.Column));
            }

            foreach (var binding in record.VariableBindings)
            {
                // A binding with a null or empty table or column names no column and is skipped.
                // The variable loses its leading @ or : sigils so it matches the bare names in the
                // set.
                if (binding.Table is { Length: > 0 } table &&
                    binding.Column is { Length: > 0 } column &&
                    variables.Contains(binding.Variable.TrimStart('@', ':')))
                {
                    zoneColumns.Add(TestbedIdentity.ColumnKey(table, column));
                }
            }
        }

        // An empty set makes every later Enrich return its table unchanged.
        return zoneColumns;
    }

    private sealed class Enrichment(
        IReadOnlySet<string> zoneColumns) : ITestbedTableEnrichment
    {
        public TestbedTable Enrich(TestbedTable table)
        {
            // With no zone column anywhere, the table passes through without building a new column
            // sequence.
            if (zoneColumns.Count == 0)
            {
                return table;
            }

            var self = table.Object;
            var columns = table.Columns
                .Select(column => Classify(self, column));
            // Columns stays a lazy projection here, so Classify runs each time the sequence is
            // enumerated.
            return table with { Columns = columns };
        }

        /// <summary>
        /// Stamps a zone column. Only an unclassified column or a deferred
        /// match (<c>flag_for_llm</c>) is stamped; an already-specific class,
        /// a non-string column and an enum domain are left untouched.
        /// </summary>
        private TestbedColumn Classify(string self, TestbedColumn column)
        {
            // The stamp rides a string column. A discrete vocabulary
            // (enum_domain) owns the value set and takes precedence. The
            // eligibility is no class or the deferred one.
            if (!column.IsString || column.EnumDomain != null ||
                (column.SemanticClass is { } existing &&
                 !string.Equals(existing, DeferredClass, StringComparison.Ordinal)))
            {
                return column;
            }

            // The key joins this table's own name with the column name, the same pairing Collect
            // used to build the set.
            return zoneColumns.Contains(TestbedIdentity.ColumnKey(self, column.Name))
                ? column with { SemanticClass = TimeZoneNameClass }
                : column;
        }
    }
}
