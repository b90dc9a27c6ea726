using DataRow = System.Collections.Generic.IReadOnlyList<string>;
using InvariantCulture = System.Globalization.CultureInfo;

namespace Snowflake.SnowConvert.Testbed.Generation
{
    /// <summary>
    /// Real source rows captured while one table's body is emitted, so the generator covers a
    /// &lt;table&gt; read without scanning the whole dataset again.
    ///
    /// The store keeps the FIRST candidate per ordered projection of the table's columns it
    /// meets — captured rows that project identically only pad the executed corpus without buying
    /// another answer, so they are skipped eagerly (a small key per row, not the rows themselves).
    /// Projections collide often: scanned rows repeat, and a captured row differs only outside the
    /// table's columns. Distinct projections are never displaced once kept, and the number of
    /// candidates a captured table contributes stays bounded by <see cref="MaxCandidates"/>.
    /// </summary>
    internal sealed class TableWitnessStore
    {
        /// <summary>
        /// How many distinct projections are kept per table.
        /// </summary>
        /// <remarks>
        /// Candidates are admitted in <see cref="BranchRowsFirst"/> order, so rows that contribute
        /// new branch arms are kept before the rest; the cap applies to every row alike.
        /// </remarks>
        internal const int MaxCandidates = 100;

        /// <summary>
        /// Rows scanned per column when building an exact-match lookup index. A lookup against an
        /// indexed column finds its value among those rows or not at all.
        /// </summary>
        internal const int MaxIndexedRows = 10000;

        private readonly object _gate = new();
        private readonly List<WitnessRow> _candidates = [];
        private readonly Dictionary<string, Dictionary<string, WitnessRow>> _indexByColumn =
            new(StringComparer.Ordinal);
        private readonly Dictionary<string, List<string>> _samplesByColumn = new(StringComparer.Ordinal);
        private readonly Dictionary<(string Column, ColumnExtentOrder Order), ColumnExtent> _extents = new();
        private readonly IReadOnlyList<string> _columns;
        private readonly HashSet<string> _lookupColumns;
        private readonly Dictionary<string, int> _maxSamplesByColumn;
        private readonly IReadOnlyDictionary<string, IReadOnlySet<ColumnExtentOrder>> _extentOrdersByColumn;
        private string? _sourceTable;
        private string? _sourceIdentity;
        private bool _sourceIsExactMatch;

        public TableWitnessStore(
            IEnumerable<string> columns,
            IEnumerable<string> lookupColumns,
            IReadOnlyDictionary<string, int> maxSamplesByColumn,
            IReadOnlyDictionary<string, IReadOnlySet<ColumnExtentOrder>> extentOrdersByColumn)
        {
            _columns = [.. columns];
            _lookupColumns = new HashSet<string>(lookupColumns, StringComparer.Ordinal);
            _maxSamplesByColumn = new Dictionary<string, int>(maxSamplesByColumn, StringComparer.Ordinal);
            _extentOrdersByColumn = extentOrdersByColumn;
        }

        /// <summary>
        /// Offers a source table's captured rows. An exact-match source for the current table
        /// replaces whatever an embedded-only source offered first; among sources of the same
        /// provenance the ordinally smallest table name wins, then its identity, so the corpus does
        /// not depend on the order the dataset happens to enumerate tables in. Keys use ordinal
        /// order, so lower-case and upper-case tables stay distinct instead of varying by the
        /// current culture's rules.
        /// </summary>
        public void Offer(Emit.TableData table, string normalizedTable, bool isExactMatch)
        {
            lock (_gate)
            {
                if (!Prefers(normalizedTable, table.Object, isExactMatch))
                {
                    return;
                }

                _sourceTable = normalizedTable;
                _sourceIdentity = table.Object;
                _sourceIsExactMatch = isExactMatch;
                Rebuild(table);
            }
        }

        /// <summary>
        /// The captured candidates holding a non-null value for every requested column, one per
        /// distinct projection onto those columns, in candidate order.
        /// </summary>
        public IReadOnlyList<WitnessRow> Witnesses(IReadOnlyList<string> requestedColumns)
        {
            if (requestedColumns.Count == 0)
            {
                return Array.Empty<WitnessRow>();
            }

            // Requested names are normalized the same way as the stored column keys, so quoting
            // and case in the caller's names do not affect matching.
            var keyColumns = requestedColumns
                .Select(NormalizeColumn)
                .ToArray();
            lock (_gate)
            {
                var seen = new HashSet<string>(StringComparer.Ordinal);
                var projections = new List<WitnessRow>();
                foreach (var witness in _candidates)
                {
                    // Rows with a null or absent value in any requested column are skipped, so
                    // every returned witness can answer all of the requested columns.
                    if (keyColumns.All(c => witness.Cells.TryGetValue(c, out var value) && value is not null)
                        && seen.Add(ProjectionKey(witness, keyColumns)))
                    {
                        projections.Add(witness);
                    }
                }

                return projections;
            }
        }

        /// <summary>
        /// Distinct non-null values a captured source table holds for a column, in source order.
        /// </summary>
        public IReadOnlyList<string> Samples(string column)
        {
            lock (_gate)
            {
                // A copy is returned, so the caller's list stays fixed when a later offer rebuilds
                // the store.
                return _samplesByColumn.TryGetValue(NormalizeColumn(column), out var samples)
                    ? [.. samples]
                    : [];
            }
        }

        /// <summary>
        /// The captured source's own range for a column under the requested order —
        /// <see langword="null"/> when the column carries no values that parse in that order.
        /// </summary>
        public ColumnExtent? Extent(string column, ColumnExtentOrder order)
        {
            lock (_gate)
            {
                return _extents.TryGetValue((NormalizeColumn(column), order), out var extent) ? extent : null;
            }
        }

        /// <summary>
        /// A captured row whose value for the column matches (ordinal), or <see langword="null"/>
        /// when the indexed prefix doesn't carry it.
        /// </summary>
        public WitnessRow? Find(string column, string value)
        {
            lock (_gate)
            {
                return _indexByColumn.TryGetValue(NormalizeColumn(column), out var index)
                    && index.TryGetValue(value, out var witness)
                    ? witness
                    : null;
            }
        }

        internal static string NormalizeColumn(string column) =>
            Emit.IdentifierNormalizer.StripPart(column).ToLowerInvariant();

        /// <summary>
        /// Whether this source outranks the current one: exact-match provenance first, then the
        /// ordinally smallest table name, then its identity. Ties (the same table name and
        /// identity) resolve toward the earlier offer, which never displaces its captures.
        /// </summary>
        private bool Prefers(string normalizedTable, string identity, bool isExactMatch)
        {
            if (_sourceTable is null)
            {
                return true;
            }

            // Provenance outranks name: an exact-match source always replaces an embedded-only
            // one, and an embedded-only source never replaces an exact match, whatever their
            // names.
            if (isExactMatch != _sourceIsExactMatch)
            {
                return isExactMatch;
            }

            var byName = string.CompareOrdinal(normalizedTable, _sourceTable);
            // Ties on the normalized name fall to the identity. An identical name and identity
            // compares 0, which is not less than 0, so a repeated offer of the same source never
            // triggers a rebuild.
            return byName == 0 ? string.CompareOrdinal(identity, _sourceIdentity!) < 0 : byName < 0;
        }

        private void Rebuild(Emit.TableData table)
        {
            // Everything derived from the previous source is dropped first. Samples, extents,
            // candidates and indexes must all come from a single source table, never a mix of two.
            _candidates.Clear();
            _indexByColumn.Clear();
            _samplesByColumn.Clear();
            _extents.Clear();
            var cellIndexes = CellIndexes(table);
            CollectSamples(table, cellIndexes);
            CollectExtents(table, cellIndexes);
            var armsByRow = ArmsByRow(table);
            var projected = new WitnessRow?[table.Rows.Count];
            // Projection is memoized per source row, so a row reached both as a candidate and
            // through a lookup index is projected once and both places share the same WitnessRow
            // instance.
            WitnessRow ProjectedRow(int row) => projected[row] ??= Project(table.Rows[row], cellIndexes, armsByRow[row]);
            var seen = new HashSet<string>(StringComparer.Ordinal);
            // The cap is checked before each row, so rows that repeat an already kept projection
            // still cost a scan step but never a slot; at most MaxCandidates distinct projections
            // are kept.
            foreach (var row in BranchRowsFirst(armsByRow))
            {
                if (_candidates.Count >= MaxCandidates)
                {
                    break;
                }

                var witness = ProjectedRow(row);
                if (seen.Add(ProjectionKey(witness, _columns)))
                {
                    _candidates.Add(witness);
                }
            }

            for (var c = 0; c < _columns.Count; c++)
            {
                // Only configured lookup columns that are actually present in the source get an
                // index; Find returns null for any other column.
                if (_lookupColumns.Contains(_columns[c]) && cellIndexes[c] >= 0)
                {
                    _indexByColumn[_columns[c]] = IndexBy(table, cellIndexes[c], ProjectedRow);
                }
            }
        }

        /// <summary>
        /// Distinct non-null values each query column actually holds across the captured table's
        /// rows, in source order — up to the column's sample cap (1 when the column has none).
        /// Cell identity goes through the table's own column list, not the projection.
        /// </summary>
        private void CollectSamples(Emit.TableData table, int[] cellIndexes)
        {
            for (var c = 0; c < _columns.Count; c++)
            {
                var cellIndex = cellIndexes[c];
                // Columns without a configured cap get one sample.
                var limit = _maxSamplesByColumn.GetValueOrDefault(_columns[c], 1);
                var samples = new List<string>();
                var distinct = new HashSet<string>(StringComparer.Ordinal);
                // A column missing from the source table (cell index -1) stops the loop at once,
                // and the column is still stored with an empty sample list.
                for (var r = 0; r < table.Rows.Count && samples.Count < limit && cellIndex >= 0; r++)
                {
                    var cells = table.Rows[r];
                    // Ragged rows shorter than the column's position are skipped rather than read
                    // out of range.
                    if (cellIndex >= cells.Count)
                    {
                        continue;
                    }

                    var value = cells[cellIndex];
                    if (value is not null && distinct.Add(value))
                    {
                        samples.Add(value);
                    }
                }

                _samplesByColumn[_columns[c]] = samples;
            }
        }

        /// <summary>
        /// One ordering's extent per requested column: the smallest and largest captured values
        /// that parse under that ordering; no extent when none of them does.
        /// </summary>
        private void CollectExtents(Emit.TableData table, int[] cellIndexes)
        {
            for (var c = 0; c < _columns.Count; c++)
            {
                if (cellIndexes[c] >= 0 && _extentOrdersByColumn.TryGetValue(_columns[c], out var orders))
                {
                    foreach (var order in orders)
                    {
                        var extent = ExtentOf(table, cellIndexes[c], order);
                        if (extent is not null)
                        {
                            _extents[(_columns[c], order)] = extent;
                        }
                    }
                }
            }
        }

        private static ColumnExtent? ExtentOf(Emit.TableData table, int cellIndex, ColumnExtentOrder order)
        {
            string? minCell = null;
            string? maxCell = null;
            IComparable? min = null;
            IComparable? max = null;
            foreach (var cells in table.Rows)
            {
                if (cellIndex >= cells.Count || cells[cellIndex] is not { } cell)
                {
                    continue;
                }

                // Cells that do not parse under the order are left out of the range, so for a
                // mixed column such as "10", "x", "3" the numeric extent is ("3", "10").
                if (OrderKey(cell, order) is not { } key)
                {
                    continue;
                }

                // Comparison is strict, so among values that compare equal the first cell in
                // source order is the one reported, e.g. "1.0" before "1".
                if (min is null || key.CompareTo(min) < 0)
                {
                    min = key;
                    minCell = cell;
                }

                if (max is null || key.CompareTo(max) > 0)
                {
                    max = key;
                    maxCell = cell;
                }
            }

            // The extent reports the original cell text of the minimum and maximum, not the parsed
            // value.
            return minCell is null || maxCell is null ? null : new ColumnExtent(minCell, maxCell);
        }

        /// <summary>
        /// A cell's comparable key under an ordering, or <see langword="null"/> when the cell does
        /// not parse under the ordering.
        /// </summary>
        private static IComparable? OrderKey(string cell, ColumnExtentOrder order) => order switch
        {
            ColumnExtentOrder.Numeric => decimal.TryParse(cell, System.Globalization.NumberStyles.Float, InvariantCulture.InvariantCulture, out var numeric)
                ? numeric
                : null,
            ColumnExtentOrder.Chronological => DateTime.TryParse(cell, InvariantCulture.InvariantCulture, System.Globalization.DateTimeStyles.NoCurrentDateDefault | System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out var chronological)
                ? chronological
                : null,
            _ => null,
        };

        /// <summary>
        /// First witness per column value among the column's leading rows; many rows may share one
        /// value, so the first wins. The scan is bounded (<see cref="MaxIndexedRows"/>).
        /// </summary>
        private static Dictionary<string, WitnessRow> IndexBy(
            Emit.TableData table,
            int cellIndex,
            Func<int, WitnessRow> projectAt)
        {
            var index = new Dictionary<string, WitnessRow>(StringComparer.Ordinal);
            var scanLimit = Math.Min(table.Rows.Count, MaxIndexedRows);
            for (var row = 0; row < scanLimit; row++)
            {
                var cells = table.Rows[row];
                if (cellIndex >= cells.Count)
                {
                    continue;
                }

                if (cells[cellIndex] is { } value)
                {
                    // TryAdd keeps the first row for each value; a later duplicate never replaces
                    // it.
                    index.TryAdd(value, projectAt(row));
                }
            }

            return index;
        }

        /// <summary>
        /// Cell index per validated column; -1 when the table lacks the column.
        /// </summary>
        private int[] CellIndexes(Emit.TableData table)
        {
            var indexByColumn = new Dictionary<string, int>(StringComparer.Ordinal);
            for (var i = 0; i < table.Columns.Count; i++)
            {
                // When two source columns normalize to the same name, the first one wins.
                indexByColumn.TryAdd(NormalizeColumn(table.Columns[i]), i);
            }

            return _columns
                .Select(c => indexByColumn.TryGetValue(c, out var i) ? i : -1)
                .ToArray();
        }

        /// <summary>
        /// Per-row captured branch arms — the row's own BranchRows entries, falling back to its whole
        /// id set as satisfying arms for a proof predating arm capture.
        /// </summary>
        private static IReadOnlyList<WitnessArm>[] ArmsByRow(Emit.TableData table)
        {
            var armsByRow = new IReadOnlyList<WitnessArm>[table.Rows.Count];
            Array.Fill(armsByRow, Array.Empty<WitnessArm>());
            foreach (var provenance in table.BranchRows ?? Array.Empty<Emit.RowBranchProvenance>())
            {
                // Provenance row numbers are 1-based; entries that fall outside the captured rows
                // once shifted to 0-based are ignored, and those rows keep the empty arm list.
                var row = provenance.Row - 1;
                if (row >= 0 && row < armsByRow.Length)
                {
                    // A non-empty captured arm list can filter down to nothing if every mechanism
                    // parses but none attributes to a branch. That row then has no arms, rather
                    // than falling back to its ids.
                    armsByRow[row] = provenance.BranchArms is { Count: > 0 } captured
                        // Only arms of a mechanism that attributes to a branch; a mechanism that
                        // cannot be parsed stays admitted.
                        ? captured
                            .Where(a =>
                            {
                                var mechanism = Emit.CreditMechanismText.TryParse(a.Mechanism);
                                return mechanism is null || CreditMechanismRules.AttributesToBranch(mechanism.Value);
                            })
                            .Select(a =>
                                new WitnessArm(
                                    a.BranchId,
                                    Emit.BranchArmText.TryParse(a.Arm).GetValueOrDefault()))
                            .ToArray()
                        // No per-row arms: every allowed id counts as satisfying.
                        : [.. from branchId in provenance.BranchIds select new WitnessArm(branchId, BranchArm.Satisfying)];
                }
            }

            return armsByRow;
        }

        /// <summary>
        /// Rows whose arms contribute an arm no earlier row did, in source order, then every
        /// other row. The candidate cap (MaxCandidates) admits projections in this order, so a set
        /// of branch-carrying rows larger than the cap still reaches every branch arm rather than
        /// only the head of source order. Arm identity is (id, arm), so an id already covered
        /// under one arm but not the other still counts as new.
        /// </summary>
        private static IEnumerable<int> BranchRowsFirst(IReadOnlyList<WitnessArm>[] armsByRow)
        {
            var seenArms = new HashSet<WitnessArm>();
            var leading = new List<int>();
            for (var row = 0; row < armsByRow.Length; row++)
            {
                // A row leads only if it adds at least one (id, arm) pair not seen before. A row
                // whose arms are all covered already, or a row with no arms, is ordered after
                // every leading row.
                if (armsByRow[row].Any(arm => !seenArms.Contains(arm)))
                {
                    seenArms.UnionWith(armsByRow[row]);
                    leading.Add(row);
                }
            }

            var isLeading = new HashSet<int>(leading);
            // Each row appears exactly once: leading rows in source order, then the remaining rows
            // in source order.
            return leading.Concat(Enumerable.Range(0, armsByRow.Length).Where(row => !isLeading.Contains(row)));
        }

        private WitnessRow Project(
            DataRow cells,
            int[] cellIndexes,
            IReadOnlyList<WitnessArm> arms)
        {
            var values = new Dictionary<string, string?>(StringComparer.Ordinal);
            for (var c = 0; c < _columns.Count; c++)
            {
                values[_columns[c]] = cellIndexes[c] >= 0 && cellIndexes[c] < cells.Count
                    ? cells[cellIndexes[c]]
                    : null;
            }

            return new WitnessRow(values, arms);
        }

        private static string ProjectionKey(WitnessRow witness, IEnumerable<string> keyColumns) =>
            string.Concat(keyColumns.Select(c =>
            {
                var value = witness.Cells.GetValueOrDefault(c);
                // Length-prefixing each value keeps the key unambiguous: ("ab","c") gives
                // "2:ab1:c" and ("a","bc") gives "1:a2:bc", so two different projections never
                // concatenate to the same key. A null becomes "-1:", which no real value's prefix
                // can produce.
                return value is null ? "-1:" : $"{value.Length}:{value}";
            }));
    }
}
