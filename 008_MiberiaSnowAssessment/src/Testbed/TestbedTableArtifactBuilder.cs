/*
 * Builds the TABLE artifact for a code unit by reading its mining record and running enrichments
 * over the stored table. The enrichment context is built once for each store snapshot instance and
 * cached, so later tables from the same snapshot reuse it. TestbedStringLayoutIndex and
 * TestbedStringLayoutMerge supply the string-layout index: every layout observation for a
 * table/column is merged into one layout.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed;

[Export(typeof(ITestbedObjectArtifactBuilder))]
public sealed class TestbedTableArtifactBuilder : ITestbedObjectArtifactBuilder
{
    private readonly ITestbedMiningStore store;
    private readonly Miberia.Snow.Assessment.ISymbolTableProvider symbolTableProvider;
    private readonly Miberia.Snow.Assessment.IMigrationDataService migrationDataService;
    private readonly IEnumerable<ITestbedTableEnricher> enrichers;
    /// <summary>
    /// Keyed by snapshot reference identity, not contents, and held weakly, so an entry disappears
    /// once its snapshot is no longer referenced and a new snapshot instance gets a fresh context.
    /// </summary>
    private readonly ConditionalWeakTable<IReadOnlyDictionary<string, MiningObjectRecord>, TestbedEnrichmentContext> enrichmentBySnapshot = new();

    [ImportingConstructor]
    public TestbedTableArtifactBuilder(
        ITestbedMiningStore store,
        Miberia.Snow.Assessment.ISymbolTableProvider symbolTableProvider,
        Miberia.Snow.Assessment.IMigrationDataService migrationDataService,
        [ImportMany] IEnumerable<ITestbedTableEnricher> enrichers)
    {
        this.store = store;
        this.symbolTableProvider = symbolTableProvider;
        this.migrationDataService = migrationDataService;
        this.enrichers = enrichers;
    }

    public string ObjectType => "TABLE";

    public ITestbedObjectModel? Build(ICodeUnitItem item)
    {
        // Returns null when the record is missing or carries no TestbedTable.
        if (!store.TryGet(item.ObjectId, out var @record) || @record.Table is not TestbedTable table)
        {
            return null;
        }

        var snapshot = store.Snapshot();
        // The factory runs only the first time a snapshot is seen, so ResolveKeyFactory and the
        // enricher preparation happen once per snapshot rather than once per table.
        var enrichment = enrichmentBySnapshot.GetValue(
            snapshot,
            (IReadOnlyDictionary<string, MiningObjectRecord> candidate) =>
                TestbedEnrichmentContext.Build(candidate, enrichers, ResolveKeyFactory()));
        return enrichment.Enrich(table);
    }

    /// <summary>
    /// Yields null when the symbol table is null or its resolver is not an IAnsiSymbolResolver; the
    /// context is then built without a key factory.
    /// </summary>
    private SqlSymbolKeyFactory? ResolveKeyFactory()
    {
        var resolver = ((ISymbolTable)symbolTableProvider.GetSymbolTable(migrationDataService.SourceLanguage))
            ?.CreateSymbolResolver() as IAnsiSymbolResolver;
        return resolver?.KeyFactory;
    }
}

/// <summary>
/// Groups every record's layout observations by a case-insensitive table/column key and merges each
/// group; groups whose merge is null are dropped, so every entry holds a layout.
/// </summary>
internal static class TestbedStringLayoutIndex
{
    public static IReadOnlyDictionary<string, TestbedStringLayout> Compute(
        IReadOnlyDictionary<string, MiningObjectRecord> allRecords)
    {
        return allRecords.Values
            .SelectMany(record => record.StringLayouts)
            .GroupBy(reference => TestbedIdentity.ColumnKey(reference.Table, reference.Column), StringComparer.OrdinalIgnoreCase)
            .Select(group => (
                Key: group.Key,
                Layout: TestbedStringLayoutMerge.Merge(group.Select(reference => reference.Layout))))
            .Where(entry => entry.Layout is not null)
            .ToDictionary(entry => entry.Key, entry => entry.Layout!, StringComparer.OrdinalIgnoreCase);
    }
}

internal static class TestbedStringLayoutMerge
{
    /// <summary>
    /// The minimum length is the largest observed, e.g. 3, unset and 5 give 5; the cast to int?
    /// makes Max return null on no values instead of throwing. Null is returned only when every
    /// merged part is empty.
    /// </summary>
    public static TestbedStringLayout? Merge(IEnumerable<TestbedStringLayout> observations)
    {
        var materialized = observations.ToList();
        var minLength = materialized.Where(observation => observation.MinLength.HasValue)
            .Select(observation => observation.MinLength!.Value)
            .Cast<int?>()
            .Max();

        var prefixes = MergeStrings(materialized.SelectMany(observation => observation.Prefixes ?? Enumerable.Empty<string>()));
        var suffixes = MergeStrings(materialized.SelectMany(observation => observation.Suffixes ?? Enumerable.Empty<string>()));
        var requiredLiterals = MergeRequiredLiterals(materialized.SelectMany(observation => observation.RequiredLiterals ?? Enumerable.Empty<TestbedRequiredLiteral>()));
        var segments = MergeSegments(materialized.SelectMany(observation => observation.Segments ?? Enumerable.Empty<TestbedStringSegment>()));
        var middleValues = MergeMiddleValues(materialized.SelectMany(observation => observation.MiddleValues ?? Enumerable.Empty<TestbedMiddleValue>()));

        return minLength is null && prefixes is null && suffixes is null && requiredLiterals is null && segments is null && middleValues is null
            ? null
            : new TestbedStringLayout(minLength, prefixes, suffixes, requiredLiterals, segments, middleValues);
    }

    /// <summary>
    /// Distinct values in ordinal order; an empty result becomes null so the caller can tell that
    /// the part is absent.
    /// </summary>
    private static IEnumerable<string>? MergeStrings(IEnumerable<string> values)
    {
        var merged = values.Distinct(StringComparer.Ordinal).OrderBy(value => value, StringComparer.Ordinal).ToList();
        return merged.Count == 0 ? null : merged;
    }

    /// <summary>
    /// Each literal keeps its largest MinPosition, e.g. "-" seen at 2 and at 4 becomes one "-" at
    /// 4.
    /// </summary>
    private static IEnumerable<TestbedRequiredLiteral>? MergeRequiredLiterals(IEnumerable<TestbedRequiredLiteral> literals)
    {
        var merged = literals
            .GroupBy(literal => literal.Literal, StringComparer.Ordinal)
            .Select(group => new TestbedRequiredLiteral(group.Key, group.Max(literal => literal.MinPosition)))
            .OrderBy(literal => literal.Literal, StringComparer.Ordinal)
            .ThenBy(literal => literal.MinPosition)
            .ToList();

        return merged.Count == 0 ? null : merged;
    }

    /// <summary>
    /// Segments sharing an offset and width collapse into one, keeping the ordinally smallest
    /// non-null domain, e.g. "B", null and "A" give "A"; if all are null the domain stays null.
    /// </summary>
    private static IEnumerable<TestbedStringSegment>? MergeSegments(IEnumerable<TestbedStringSegment> segments)
    {
        var merged = segments
            .GroupBy(segment => (segment.OffsetFromEnd, segment.Width))
            .Select(group => new TestbedStringSegment(
                group.Key.OffsetFromEnd,
                group.Key.Width,
                group.Select(segment => segment.ValueDomain).Where(domain => domain is not null).OrderBy(domain => domain, StringComparer.Ordinal).FirstOrDefault()))
            .OrderBy(segment => segment.OffsetFromEnd)
            .ThenBy(segment => segment.Width)
            .ThenBy(segment => segment.ValueDomain, StringComparer.Ordinal)
            .ToList();

        return merged.Count == 0 ? null : merged;
    }

    /// <summary>
    /// Duplicates are removed by the type's default equality, and the result is ordered by
    /// position, then value.
    /// </summary>
    private static IEnumerable<TestbedMiddleValue>? MergeMiddleValues(IEnumerable<TestbedMiddleValue> middleValues)
    {
        var merged = middleValues
            .Distinct()
            .OrderBy(middleValue => middleValue.Position)
            .ThenBy(middleValue => middleValue.Value, StringComparer.Ordinal)
            .ToList();

        return merged.Count == 0 ? null : merged;
    }
}
