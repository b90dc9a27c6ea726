using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;

using Miberia.Snow.Assessment.Testbed.Models;

namespace Miberia.Snow.Assessment.Testbed
{
    /// <summary>
    /// Container-level answer to "does this container table anchor at least one type?".
    /// <see cref="IsAnchor"/> collects the parent side of every table-level foreign key
    /// in the mining snapshot, then adds the parent side of every relation inferred by
    /// <see cref="TestbedForeignKeyInference"/> from the snapshot's join edges.
    /// </summary>
    /// <remarks>
    /// Table statements mutate the store as mining progresses, so the anchor set is
    /// keyed on the <see cref="ITestbedMiningStore.Snapshot"/> instance it was computed
    /// from (a <see cref="ConditionalWeakTable{TKey,TValue}"/> reference equality): a new
    /// snapshot recomputes, and the set goes with its snapshot.
    /// </remarks>
    [Export(typeof(ITestbedAnchorTableIndex))]
    public sealed class TestbedAnchorTableIndex : ITestbedAnchorTableIndex
    {
        /// <summary>
        /// Weak keys let a replaced snapshot and its anchor set be collected together; a mutated
        /// but same-instance dictionary would keep its old set.
        /// </summary>
        private readonly ConditionalWeakTable<IReadOnlyDictionary<string, MiningObjectRecord>, IReadOnlySet<string>> anchorsBySnapshot = new();
        private readonly ITestbedMiningStore store;
        private readonly ICompositeKeyColumns compositeKeyColumns;

        [ImportingConstructor]
        public TestbedAnchorTableIndex(ITestbedMiningStore store, ICompositeKeyColumns compositeKeyColumns)
        {
            this.store = store;
            this.compositeKeyColumns = compositeKeyColumns;
        }

        public bool IsAnchor(string table)
        {
            // Null and empty names are never anchors and skip computing the set.
            if (string.IsNullOrEmpty(table))
            {
                return false;
            }

            return Anchors().Contains(table);
        }

        private static IReadOnlySet<string> Compute(IReadOnlyDictionary<string, MiningObjectRecord> snapshot, ICompositeKeyColumns compositeKeyColumns)
        {
            // Case-insensitive, so foreign keys and lookups that differ only in table-name case
            // still match.
            var anchors = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var record in snapshot.Values)
            {
                // Records without a table, or tables with no foreign keys, add no declared
                // anchors.
                var foreignKeys = record.Table?.ForeignKeys;
                if (foreignKeys is null)
                {
                    continue;
                }

                foreach (var foreignKey in foreignKeys)
                {
                    anchors.Add(foreignKey.ParentTable);
                }
            }

            // Edges are sorted so the inference does not depend on snapshot load order.
            var edges = snapshot.Values
                .SelectMany(record => record.JoinEdges)
                .OrderBy(edge => edge.LeftTable, System.StringComparer.Ordinal)
                .ThenBy(edge => edge.RightTable, System.StringComparer.Ordinal)
                .ThenBy(edge => string.Join("|", edge.LeftColumns), System.StringComparer.Ordinal)
                .ThenBy(edge => string.Join("|", edge.RightColumns), System.StringComparer.Ordinal)
                .ThenBy(edge => edge.JoinType, System.StringComparer.Ordinal)
                .ThenBy(edge => edge.IsAnti)
                .ToList();
            // Inferred relations only add parents; declared anchors are never removed.
            var inference = TestbedForeignKeyInference.Infer(snapshot, edges, compositeKeyColumns);
            foreach (var implied in inference.Values)
            {
                foreach (var foreignKey in implied)
                {
                    anchors.Add(foreignKey.ParentTable);
                }
            }

            return anchors;
        }

        private IReadOnlySet<string> Anchors()
        {
            // GetValue computes once per snapshot instance; later calls with the same instance
            // reuse the stored set.
            return anchorsBySnapshot.GetValue(store.Snapshot(), snapshot => Compute(snapshot, compositeKeyColumns));
        }
    }
}
