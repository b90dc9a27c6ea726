/*
 * Adds inferred foreign keys to testbed tables next to the keys they already declare. Prepare runs
 * the inference once over all records and ordered edges, which gives candidate keys for each child
 * table. For each table, Enrichment renames the candidates' child columns to the table's own
 * column names. It then appends only candidates whose column set matches no declared key.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment.Testbed.Models;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Assessment.Testbed;

[Export(typeof(ITestbedTableEnricher))]
public sealed class TestbedForeignKeyEnricher : ITestbedTableEnricher {
	private readonly ICompositeKeyColumns compositeKeyColumns;

	[ImportingConstructor]
	public TestbedForeignKeyEnricher(ICompositeKeyColumns compositeKeyColumns) {
		this.compositeKeyColumns = compositeKeyColumns;
	}

	public int Order => 10;

	public ITestbedTableEnrichment Prepare(TestbedEnrichmentInputs inputs) {
		var inferred = TestbedForeignKeyInference.Infer(
			inputs.AllRecords,
			inputs.OrderedEdges,
			compositeKeyColumns);
		return new Enrichment(inferred, inputs.KeyFactory);
	}

	private sealed class Enrichment : ITestbedTableEnrichment {
		private readonly IReadOnlyDictionary<string, IReadOnlyList<TestbedForeignKey>> inferredByChildTable;
		private readonly SqlSymbolKeyFactory keyFactory;

		public Enrichment(
			IReadOnlyDictionary<string, IReadOnlyList<TestbedForeignKey>> inferredByChildTable,
			SqlSymbolKeyFactory keyFactory) {
			this.inferredByChildTable = inferredByChildTable;
			this.keyFactory = keyFactory;
		}

		public TestbedTable Enrich(TestbedTable table) =>
			table with { ForeignKeys = MergeForeignKeys(table, table.Object) };

		private IEnumerable<TestbedForeignKey>? MergeForeignKeys(TestbedTable table, string self) {
			// Declared keys come first and are kept as they are; an inferred key is dropped when
			// its child columns equal a declared key's as a case-insensitive set, e.g. declared
			// (A,B) blocks inferred (b,a).
			var declared = table.ForeignKeys?.ToList() ?? new List<TestbedForeignKey>();
			var declaredChildColumns = declared
				.Select(fk => TestbedIdentity.ColumnSet(fk.ChildColumns))
				.ToList();

			var inferred = inferredByChildTable.TryGetValue(self, out var inferredForChild)
				? ReconcileInferredForeignKeys(
					table.Columns.Select(column => column.Name),
					inferredForChild)
				: Enumerable.Empty<TestbedForeignKey>();
			var additions = inferred.Where(fk => declaredChildColumns.All(columns =>
				!columns.SetEquals(TestbedIdentity.ColumnSet(fk.ChildColumns))));

			var merged = declared.Concat(additions).ToList();
			// When no keys remain, the result is null rather than an empty list.
			return merged.Count > 0 ? merged : null;
		}

		/// <summary>
		/// A candidate survives only if every child column binds; one unbound column drops the
		/// whole key, and a survivor carries the bound names in place of the mined ones.
		/// </summary>
		private IEnumerable<TestbedForeignKey> ReconcileInferredForeignKeys(
			IEnumerable<string> columnNames,
			IReadOnlyList<TestbedForeignKey> edges) {
			var binder = new TestbedColumnRefBinder(columnNames, keyFactory);
			foreach (var edge in edges) {
				var childColumns = new List<string>();
				foreach (var childColumn in edge.ChildColumns) {
					var bound = binder.Bind(childColumn);
					if (bound == null) {
						childColumns = null;
						break;
					}

					childColumns.Add(bound);
				}

				if (childColumns != null) {
					yield return edge with { ChildColumns = childColumns };
				}
			}
		}
	}
}
