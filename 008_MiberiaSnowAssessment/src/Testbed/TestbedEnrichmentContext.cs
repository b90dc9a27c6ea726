/*
 * Builds an ordered pipeline of table enrichments from mined records and applies it to testbed
 * tables. Build collects every record's join edges, sorts them, and bundles them with the records
 * and a key factory. Each enricher, sorted by Order and then by type name, prepares one enrichment
 * from that bundle. Enrich passes a table through those enrichments in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Assessment.Testbed.Models;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Assessment.Testbed;

public sealed class TestbedEnrichmentContext {
	private readonly IReadOnlyList<ITestbedTableEnrichment> enrichments;

	private TestbedEnrichmentContext(IReadOnlyList<ITestbedTableEnrichment> enrichments) {
		this.enrichments = enrichments;
	}

	public static TestbedEnrichmentContext Build(
		IReadOnlyDictionary<string, MiningObjectRecord> allRecords,
		IEnumerable<ITestbedTableEnricher> enrichers,
		SqlSymbolKeyFactory? keyFactory = null) {
		// The sort covers every edge field, so the edge list comes out in the same order whatever
		// order the dictionary yields its records.
		var edges = allRecords.Values
			.SelectMany(record => record.JoinEdges)
			.OrderBy(edge => edge.LeftTable, StringComparer.Ordinal)
			.ThenBy(edge => edge.RightTable, StringComparer.Ordinal)
			.ThenBy(edge => string.Join("|", edge.LeftColumns), StringComparer.Ordinal)
			.ThenBy(edge => string.Join("|", edge.RightColumns), StringComparer.Ordinal)
			.ThenBy(edge => edge.JoinType, StringComparer.Ordinal)
			.ThenBy(edge => edge.IsAnti)
			.ToList();
		var inputs = new TestbedEnrichmentInputs(
			allRecords,
			edges,
			keyFactory ?? SqlSymbolKeyFactory.Instance);
		return new TestbedEnrichmentContext(enrichers
			.OrderBy(enricher => enricher.Order)
			.ThenBy(enricher => enricher.GetType().Name, StringComparer.Ordinal)
			.Select(enricher => enricher.Prepare(inputs))
			.ToList());
	}

	/// <summary>
	/// Each enrichment receives the previous one's output, and with no enrichments the input table
	/// comes back unchanged.
	/// </summary>
	public TestbedTable Enrich(TestbedTable table) {
		var result = table;
		foreach (var enrichment in enrichments) {
			result = enrichment.Enrich(result);
		}

		return result;
	}
}
