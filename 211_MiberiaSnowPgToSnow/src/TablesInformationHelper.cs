/*
 * Collects table lineage during conversion: inheritance edges, foreign-key edges and
 * generated-sequence info per table column, and saves or reloads them as one JSON item in a
 * Repository checkpoint. Two directed graphs hold edges from the parent table to the dependent
 * one, and a nested dictionary holds sequence info keyed by table, then column. Store flattens
 * each graph to node-to-children lists; Restore reads that item back and replays it through the
 * same add methods, so restored data merges with whatever was already collected.
 */
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.Graph;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.Json;

namespace Miberia.Snow.PgToSnow
{
    [Export]
    [Export(typeof(ILineageCheckpointState))]
    public class TablesInformationHelper : ILineageCheckpointState
    {
        /// <summary>
        /// Repository key that Store writes and Restore reads; with a different key, Restore finds
        /// no earlier checkpoint and restores nothing.
        /// </summary>
        public const string ItemName = "Lineage/PgTablesInformation";

        /// <summary>
        /// Edges run from the base table to the inheriting table.
        /// </summary>
        private IDirectedGraph<string> tableInheritancesGraph;
        /// <summary>
        /// Edges run from the referenced table to the table holding the foreign key.
        /// </summary>
        private IDirectedGraph<string> foreignKeysReferenceGraph;
        //Dictionary(tables, (Dictionary(columns, sequence)))
        Dictionary<string, Dictionary<string, ColumnGeneratedProcessedInfo>> tableGeneratedSequences;

        [ImportingConstructor]
        public TablesInformationHelper(ILogger logger)
        {
            tableInheritancesGraph = new DirectedGraph(logger);
            foreignKeysReferenceGraph = new DirectedGraph(logger);
            tableGeneratedSequences = new Dictionary<string, Dictionary<string, ColumnGeneratedProcessedInfo>>();
        }

        /// <summary>
        /// Adding both nodes makes each table appear in Nodes, which Store walks, even when it ends
        /// up with no children.
        /// </summary>
        public void AddTableInherited(string baseTable, string inheritTable)
        {
            tableInheritancesGraph.AddNode(baseTable);
            tableInheritancesGraph.AddNode(inheritTable);
            tableInheritancesGraph.AddEdge(baseTable, inheritTable);
        }

        public void AddTableForeignKeyReference(string referencedTable, string tableWithReference)
        {
            foreignKeysReferenceGraph.AddNode(referencedTable);
            foreignKeysReferenceGraph.AddNode(tableWithReference);
            foreignKeysReferenceGraph.AddEdge(referencedTable, tableWithReference);
        }

        /// <summary>
        /// The first entry for a column wins: a later info for the same table and column is
        /// ignored, not overwritten. Example: adding id twice for orders keeps the first id info.
        /// </summary>
        public void AddGeneratedSequenceForTable(string tableName, ColumnGeneratedProcessedInfo sequence)
        {
            if (!tableGeneratedSequences.TryGetValue(tableName, out var tableGeneratedSequence))
            {
                //does not exists sequences for this table
                tableGeneratedSequence = new Dictionary<string, ColumnGeneratedProcessedInfo>();
                tableGeneratedSequences.Add(tableName, tableGeneratedSequence);
            }

            if (!tableGeneratedSequence.ContainsKey(sequence.ColumnName))
            {
                tableGeneratedSequence.Add(sequence.ColumnName, sequence);
            }
        }

        public IEnumerable<string> GetBaseTablesList(string tableName)
        {
            /* search in the inheritances graph searching for the tables
             * that the given table inherits
             **/
            return this.tableInheritancesGraph.GetChildsFrom(tableName);
        }

        public IEnumerable<string> GetTableForeignKeys(string tableName)
        {
            /* search in the Foreign keys graph which tables the given table reference
             */
            return this.foreignKeysReferenceGraph.GetChildsFrom(tableName);
        }

        /// <summary>
        /// Reads without adding anything: returns a fresh list of the table's sequence infos, or an
        /// empty list for an unknown table, never null.
        /// </summary>
        public List<ColumnGeneratedProcessedInfo> AddGeneratedSequenceForTable(string tableName)
        {
            if (this.tableGeneratedSequences.TryGetValue(tableName, out var sequences))
                return sequences.Values.ToList();

            return new List<ColumnGeneratedProcessedInfo>();
        }

        /// <summary>
        /// Only the info values are written per table; Restore rebuilds the column keys from each
        /// info's ColumnName.
        /// </summary>
        public void Store(Repository repository)
        {
            var ser = new StoredTables(
                Inheritances: Edges(tableInheritancesGraph),
                ForeignKeyReferences: Edges(foreignKeysReferenceGraph),
                GeneratedSequences: this.tableGeneratedSequences.ToDictionary(
                    table => table.Key,
                    table => table.Value.Values.ToList()));
            repository.Store(ItemName, JsonSerializer.Serialize(ser));
        }

        public void Restore(Repository repository)
        {
            // A missing item or a JSON null leaves the helper unchanged; malformed JSON makes
            // Deserialize throw.
            if (LineageCheckpoint.TryRetrieve<string>(repository, ItemName, out var json)
                && JsonSerializer.Deserialize<StoredTables>(json) is { } tables)
            {
                AddEdges(tableInheritancesGraph, tables.Inheritances);
                AddEdges(foreignKeysReferenceGraph, tables.ForeignKeyReferences);

                // Going through AddGeneratedSequenceForTable means a column already collected
                // keeps its current info over the restored one.
                foreach (var (table, sequences) in tables.GeneratedSequences)
                {
                    foreach (var sequence in sequences)
                    {
                        AddGeneratedSequenceForTable(table, sequence);
                    }
                }
            }
        }

        /// <summary>
        /// A null child set is stored as an empty list, so every node, leaves included, is written.
        /// </summary>
        private static Dictionary<string, List<string>> Edges(IDirectedGraph<string> graph)
            => graph.Nodes.ToDictionary(node => node, node => graph.GetChildsFrom(node)?.ToList() ?? new List<string>());

        /// <summary>
        /// Each key is added as a node even when its child list is empty, so leaf tables written by
        /// Edges come back as nodes.
        /// </summary>
        private static void AddEdges(IDirectedGraph<string> graph, Dictionary<string, List<string>> edges)
        {
            foreach (var (node, children) in edges)
            {
                graph.AddNode(node);

                foreach (var child in children)
                {
                    graph.AddEdge(node, child);
                }
            }
        }

        /// <summary>
        /// Serialized checkpoint shape: each graph as node to child list, and generated sequences
        /// as table to list of infos.
        /// </summary>
        private sealed record StoredTables(
            Dictionary<string, List<string>> Inheritances,
            Dictionary<string, List<string>> ForeignKeyReferences,
            Dictionary<string, List<ColumnGeneratedProcessedInfo>> GeneratedSequences);
    }
}
