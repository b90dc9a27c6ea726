/*
 * Gathers column sample requests, groups them by normalized table name, and builds one
 * TableWitnessStore per requested table. Captured TableData is routed to every requested table
 * that shares the captured object's last name segment. The query methods then read from those
 * stores. All stores are built in the constructor, so tables not requested there are never
 * captured and queries for them return empty results or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Generation
{
    internal sealed record ColumnExtent(string Min, string Max);

    internal sealed record ColumnSampleRequest(
        string Table,
        string Column,
        int MaxSamples,
        bool IsLookupKey = false,
        ColumnExtentOrder? Extent = null);

    internal sealed class ColumnSampleCollector : IColumnSampleView
    {
        /// <summary>
        /// Merged demand for one table, built up from every request that names it before its store
        /// is created.
        /// </summary>
        private sealed class TableDemand
        {
            /// <summary>
            /// A list rather than a set so columns keep first-request order; duplicates are skipped
            /// by the ordinal Contains check in the constructor.
            /// </summary>
            public List<string> Columns { get; } = [];
            public HashSet<string> LookupColumns { get; } =
                new(StringComparer.Ordinal);
            public Dictionary<string, int> MaxSamplesByColumn { get; } =
                new(StringComparer.Ordinal);
            public Dictionary<string, HashSet<ColumnExtentOrder>> ExtentOrdersByColumn { get; } =
                new(StringComparer.Ordinal);
        }

        private readonly Dictionary<string, TableWitnessStore> _stores
            = new(StringComparer.Ordinal);

        private readonly Dictionary<string, List<string>> _requestedByLeaf = new(StringComparer.Ordinal);

        public ColumnSampleCollector(IEnumerable<ColumnSampleRequest> requests)
        {
            Dictionary<string, TableDemand> demand = new(StringComparer.Ordinal);
            foreach (ColumnSampleRequest request in requests)
            {
                // Table and column names are normalized before grouping, so requests that differ
                // only in ways the normalizers remove are merged.
                string table = TableNameComparer.Normalize(request.Table);
                string column = TableWitnessStore.NormalizeColumn(request.Column);
                if (!demand.TryGetValue(table, out TableDemand? columns))
                    demand[table] = columns = new TableDemand();
                if (!columns.Columns.Contains(column, StringComparer.Ordinal))
                    columns.Columns.Add(column);
                if (request.IsLookupKey)
                    columns.LookupColumns.Add(column);
                if (request.Extent is { } order)
                {
                    if (!columns.ExtentOrdersByColumn.TryGetValue(column, out HashSet<ColumnExtentOrder>? orders))
                        columns.ExtentOrdersByColumn[column] = orders = [];
                    orders.Add(order);
                }
                // Keeps the largest request per column, with each request counting as at least 1:
                // requests of 0 then 5 give max(0,1)=1, then max(1,5)=5.
                columns.MaxSamplesByColumn[column] =
                    Math.Max(columns.MaxSamplesByColumn.GetValueOrDefault(column), Math.Max(1, request.MaxSamples));
            }
            foreach ((string table, TableDemand demandForTable) in demand)
            {
                _stores[table] = new TableWitnessStore(
                    demandForTable.Columns,
                    demandForTable.LookupColumns,
                    demandForTable.MaxSamplesByColumn,
                    demandForTable.ExtentOrdersByColumn.ToDictionary(
                        pair => pair.Key,
                        pair => (IReadOnlySet<ColumnExtentOrder>)pair.Value,
                        StringComparer.Ordinal));
                // Indexing by last segment lets Capture find candidate tables for an object named
                // with a different qualifier.
                string leaf = BranchAtomBinder.LastSegment(table);
                if (!_requestedByLeaf.TryGetValue(leaf, out List<string>? forLeaf))
                    _requestedByLeaf[leaf] = forLeaf = [];
                forLeaf.Add(table);
            }
        }

        public void Capture(TableData table)
        {
            string object_ = TableNameComparer.Normalize(table.Object);
            // Objects whose leaf was never requested match nothing, and the loop runs over an
            // empty list.
            foreach (string requested in _requestedByLeaf.GetValueOrDefault(BranchAtomBinder.LastSegment(object_))
                ?? [])
            {
                // root is true only for an exact normalized name match; other tables sharing the
                // leaf are still offered the data with root false.
                bool root = string.Equals(requested, object_, StringComparison.Ordinal);
                _stores[requested].Offer(table, object_, root);
            }
        }

        public IReadOnlyList<string> Samples(string table, string column)
            => StoreFor(table)?.Samples(column) ?? [];

        public IReadOnlyList<WitnessRow> Witnesses(string table, IReadOnlyList<string> columns)
            => StoreFor(table)?.Witnesses(columns) ?? [];
        public WitnessRow? Find(string table, string column, string value)
            => StoreFor(table)?.Find(column, value);
        public ColumnExtent? Extent(string table, string column, ColumnExtentOrder order)
            => StoreFor(table)?.Extent(column, order);

        /// <summary>
        /// Normalizes with the same comparer as the constructor so lookups match however the caller
        /// spells the table.
        /// </summary>
        private TableWitnessStore? StoreFor(string table)
            => _stores.GetValueOrDefault(TableNameComparer.Normalize(table));
    }
}
