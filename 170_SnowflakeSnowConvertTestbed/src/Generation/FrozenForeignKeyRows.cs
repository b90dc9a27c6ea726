using System.Globalization;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Spec.Enrichment;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Novel foreign-key rows over a frozen table. Every foreign-key group takes
/// its parent values together as one tuple.
/// </summary>
internal sealed class FrozenForeignKeyRows
{
    private readonly IReadOnlyList<Binding> _bindings;

    public FrozenForeignKeyRows(FrozenTableData frozen, IReadOnlyList<FrozenTableData> parents)
    {
        var resolver = new EtlEdgeTableResolver<FrozenTableData>(parents, parent => parent.Table.Object);
        var slots = Slots(frozen.Header);
        var domain = new FrozenRowDomain(frozen.Table);
        // Ungrouped keys with no Confidence join as one-column groups, so one pass over groups
        // covers both kinds.
        var groups = frozen.Table.ForeignKeyGroups
            .Concat(frozen.Table.ForeignKeys.Where(key => key.Confidence is null)
                .Select(key => new ForeignKeyGroupState
                {
                    ChildColumns = [key.Column],
                    ParentTable = key.ParentTable,
                    ParentColumns = [key.ReferencedColumn],
                }))
            .ToArray();
        _bindings =
        [
            .. groups.Select(group => Bind(group, frozen, resolver, slots, domain)),
        ];
        // Names are stripped and compared ignoring case, matching how Slots keys the header.
        Columns = new HashSet<string>(
            groups.SelectMany(group => group.ChildColumns).Select(IdentifierNormalizer.StripPart),
            StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The child columns that may be drawn as a tuple.
    /// </summary>
    public IReadOnlySet<string> Columns { get; }

    /// <summary>
    /// Rows over the header with every non-pinned foreign-key tuple taken
    /// from a parent, pinned columns left as given.
    /// </summary>
    public IEnumerable<string[]> Candidates(string[] row, IReadOnlySet<string> pinned)
    {
        var assigned = new HashSet<int>();
        foreach (var binding in _bindings)
        {
            for (var index = 0; index < binding.Slots.Count; index++)
            {
                if (pinned.Contains(binding.Columns[index]))
                {
                    assigned.Add(binding.Slots[index]);
                }
            }
        }

        // Pinned slots count as already assigned, so every tuple must agree with the value the row
        // already holds there.
        return Expand(0, row, assigned);
    }

    /// <summary>
    /// Depth-first product over the bindings: each level picks one tuple for one binding. No
    /// bindings yields the row unchanged, and a binding whose Tuples list is empty yields no rows
    /// at all.
    /// </summary>
    private IEnumerable<string[]> Expand(int index, string[] row, IReadOnlySet<int> assigned)
    {
        if (index == _bindings.Count)
        {
            yield return row;
            yield break;
        }

        var binding = _bindings[index];
        foreach (var tuple in binding.Tuples)
        {
            // A tuple that disagrees with a pinned column, or with a value an
            // earlier binding gave, is skipped.
            if (binding.Slots.Where((slot, position) =>
                    assigned.Contains(slot) &&
                    !string.Equals(row[slot], tuple[position], StringComparison.Ordinal))
                .Any())
            {
                continue;
            }

            // Each branch writes into its own copy so sibling tuples never see one another's
            // values.
            var candidate = row.ToArray();
            for (var i = 0; i < binding.Slots.Count; i++)
            {
                candidate[binding.Slots[i]] = tuple[i];
            }

            // A fresh set per branch keeps one branch's assignments out of its siblings' checks.
            var next = new HashSet<int>(assigned);
            next.UnionWith(binding.Slots);
            foreach (var expanded in Expand(index + 1, candidate, next))
            {
                yield return expanded;
            }
        }
    }

    private static Binding Bind(
        ForeignKeyGroupState group,
        FrozenTableData frozen,
        EtlEdgeTableResolver<FrozenTableData> resolver,
        IReadOnlyDictionary<string, int> slots,
        FrozenRowDomain domain)
    {
        var columns = group.ChildColumns.Select(IdentifierNormalizer.StripPart).ToArray();
        if (columns.Any(column => !slots.ContainsKey(column)))
        {
            // A child column missing from the header leaves a binding with no slots.
            return new Binding(columns, [], []);
        }

        var childSlots = columns.Select(column => slots[column]).ToArray();
        // Each child tuple lists cells in childSlots order, so position i lines up with
        // columns[i].
        var childTuples = frozen.Rows
            .Select(row => (IReadOnlyList<string>)childSlots.Select(slot => row[slot]).ToList())
            .ToList();

        var parent = resolver.Resolve(group.ParentTable);
        if (parent is null ||
            group.ParentColumns.Any(column => IsComputed(parent, column)))
        {
            // With no parent, or one that computes the referenced columns, the
            // child's own tuples that fit the domain stand in.
            return new Binding(columns, childSlots, childTuples
                .Where(tuple => columns
                    .Select((column, index) => domain.Fits(column, tuple[index]))
                    .All(fits => fits))
                .ToList());
        }

        var parentSlots = Slots(parent.Header);
        var parentColumns = group.ParentColumns.Select(IdentifierNormalizer.StripPart).ToArray();
        if (parentColumns.Length != childSlots.Length ||
            parentColumns.Any(column => !parentSlots.ContainsKey(column)))
        {
            // When the parent columns differ in count from the child columns, or one is absent
            // from the parent header, the binding keeps its slots but has no tuples.
            return new Binding(columns, childSlots, []);
        }

        // Child tuples holding a null are kept next to the parent rows; a parent row alone never
        // supplies one. Both then go through the same domain filter.
        var tuples = childTuples
            .Where(tuple => tuple.Any(value => value is null))
            .Concat(parent.Rows.Select(row => (IReadOnlyList<string>)
                parentColumns.Select(column => row[parentSlots[column]]).ToList()))
            // A value the column's domain refuses is kept out of the pool.
            .Where(tuple => columns.Select((column, index) => domain.Fits(column, tuple[index]))
                .All(fits => fits))
            .ToList();
        return new Binding(columns, childSlots, tuples);
    }

    private static bool IsComputed(FrozenTableData table, string column) =>
        table.Table.ComputedColumns.Any(computed =>
            string.Equals(IdentifierNormalizer.StripPart(computed.Name),
                IdentifierNormalizer.StripPart(column), StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// ToDictionary throws when two header names are equal once stripped and compared ignoring
    /// case.
    /// </summary>
    private static Dictionary<string, int> Slots(IReadOnlyList<string> header) =>
        header.Select((column, index) => (Column: IdentifierNormalizer.StripPart(column), Index: index))
            .ToDictionary(column => column.Column, column => column.Index,
                StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// One foreign-key group over a header, with the value tuples it may take.
    /// </summary>
    private sealed record Binding(
        IReadOnlyList<string> Columns,
        IReadOnlyList<int> Slots,
        IReadOnlyList<IReadOnlyList<string>> Tuples);
}

/// <summary>What may sit in a column's slot of a frozen table.</summary>
internal sealed class FrozenRowDomain
{
    private readonly TestbedTableState _table;
    private readonly ColumnDomain _domain;
    private readonly ColumnFacetValidator _facets;

    public FrozenRowDomain(TestbedTableState table)
    {
        _table = table;
        _domain = new ColumnDomain(_table, new bool[_table.Columns.Count]);
        _facets = new ColumnFacetValidator();
    }

    public bool Fits(string name, string value)
    {
        // A name the domain cannot index never fits.
        if (!_domain.TryIndex(name, out var index))
        {
            return false;
        }

        var column = _table.Columns[index];

        // NULL is the absence of a value, not a member of the domain: a
        // nullable, non-unique, non-key column may take it, and nothing else.
        if (value is null)
        {
            // Uniqueness or primary-key membership refuses NULL even when the column is declared
            // nullable.
            return column.Nullable && !column.Unique &&
                !_table.PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase);
        }

        if (!_domain.IsAllowed(index, value) || !_facets.FitsDeclaredFacets(column, value, out _))
        {
            return false;
        }

        // A binary value must be an even-length hexadecimal spelling.
        if (column.IsBinary && (value.Length % 2 != 0 || !value.All(Uri.IsHexDigit)))
        {
            return false;
        }

        // A numeric value that parses to infinity or NaN is refused.
        if (column.IsNumber &&
            double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) &&
            !double.IsFinite(number))
        {
            return false;
        }

        // An integer column with a declared range takes only integers inside it.
        if (column.IntegerRange is (var low, var high))
        {
            // Bounds are inclusive, and text long cannot parse, such as "1.5" or a value outside
            // long's range, is refused. For a range of 0 to 255, "255" fits and "256" does not.
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture,
                    out var integer) &&
                integer >= low &&
                integer <= high;
        }

        return true;
    }

    /// <summary>A recorded row fits when every column of its header may hold its cell.</summary>
    public bool Fits(IReadOnlyList<string> header, IReadOnlyList<string> row)
    {
        // Header names the domain cannot index are skipped rather than refused, and row needs at
        // least as many cells as header.
        for (var i = 0; i < header.Count; i++)
        {
            if (_domain.TryIndex(header[i], out _) && !Fits(header[i], row[i]))
            {
                return false;
            }
        }

        return true;
    }
}
