using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Stamps the <c>year</c> facet onto an unclassified integer column whose
/// observed used type reads as a calendar year. The year gate lives in
/// <see cref="TestbedSemanticClassifier"/>, so this adapts a column to the
/// classifier without re-deriving its evidence.
/// </summary>
[Export(typeof(ITestbedTableEnricher))]
[method: ImportingConstructor]
public sealed class TestbedUsedTypeClassEnricher(
    TestbedSemanticClassifier classifier) : ITestbedTableEnricher
{
    /// <summary>The year semantic class.</summary>
    public const string YearClass = "year";

    /// <inheritdoc/>
    // After the used-type fold (30), so the classifier sees the folded observation.
    public int Order => 31;

    /// <inheritdoc/>
    public ITestbedTableEnrichment Prepare(TestbedEnrichmentInputs inputs) =>
        new Enrichment(classifier, inputs.KeyFactory);

    private sealed class Enrichment(
        TestbedSemanticClassifier classifier,
        SqlSymbolKeyFactory keyFactory) : ITestbedTableEnrichment
    {
        public TestbedTable Enrich(TestbedTable table)
        {
            // A pre-check, since an unevidenced column is the common case.
            if (!table.Columns.Any(IsUnclassifiedIntegerUse))
            {
                return table;
            }

            return table with { Columns = table.Columns.Select(Classify).ToList() };
        }

        /// <summary>
        /// The only shape the year gate reads: a stampless integer column that
        /// carries a non-empty observed used type.
        /// </summary>
        private static bool IsUnclassifiedIntegerUse(TestbedColumn column) =>
            column is { SemanticClass: null, UsedType: { IsInteger: true, Type.Length: > 0 } };

        private TestbedColumn Classify(TestbedColumn column)
        {
            // The eligibility test repeats per column, because the pre-check only proves that at
            // least one column qualifies.
            if (!IsUnclassifiedIntegerUse(column) || column.UsedType is not { } usedType)
            {
                return column;
            }

            // When the factory returns no key, the raw column name is used in its place.
            var key = keyFactory.CreateKey(column.Name)?.Key ?? column.Name;

            // The category is fixed as integer-numeric, since eligibility already required an
            // integer used type. The type text is lower-cased so the classifier sees one casing.
            var stamp = classifier.Classify(
                key,
                usedType.Type.ToLowerInvariant(),
                new TestbedTypeCategory(
                    IsNumber: true, IsInteger: true, IsString: false, IsDate: false,
                    IsDatetime: false, IsBoolean: false, IsBinary: false, IsTime: false,
                    IsXml: false),
                hasEnumDomain: false,
                hasCheck: false,
                hasFormat: false);

            // Only the year class is copied onto the column; any other answer from the classifier
            // is dropped.
            return stamp == YearClass
                ? column with { SemanticClass = YearClass }
                : column;
        }
    }
}
