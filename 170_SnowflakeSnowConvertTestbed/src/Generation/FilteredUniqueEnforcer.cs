using Snowflake.SnowConvert.Testbed.Spec.Enrichment;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Holds <see cref="FilteredUniqueState"/>: at most one row among those whose flag column
/// equals its value may carry each key, demoting every surplus row to another flag value
/// the column admits — another enum value, a neighbouring value, the opposite boolean, or
/// null when the column is nullable.
/// </summary>
/// <remarks>
/// When two flagged rows share a key, a later row branch-bound on the flag is kept over an
/// earlier row that is not; otherwise the earlier row is kept.
/// </remarks>
internal static class FilteredUniqueEnforcer
{
    /// <summary>
    /// Enforces every filtered unique index by demoting rows and returns the demoted rows
    /// whose flag cell was branch-bound.
    /// </summary>
    public static IReadOnlySet<int> Enforce(
        TestbedTableState table,
        GenerationBuffers buffers,
        int rowCount,
        ICollection<string> warnings,
        LikeSyntax likeSyntax,
        Func<int, bool>? invertsParentWindow = null)
    {
        var demoted = new HashSet<int>();
        // With no filtered unique constraints nothing is demoted and the empty set is returned.
        if (table.FilteredUniques is not { Count: > 0 } constraints)
        {
            return demoted;
        }

        var cells = buffers.Cells;
        var domain = new ColumnDomain(table, buffers.FkColumn);

        var checks = new RowChecks(table, domain, likeSyntax);
        var demoter = new Demoter(cells, checks, invertsParentWindow ?? (_ => false));
        foreach (var constraint in constraints)
        {
            var label = Label(constraint, table.Object);
            var keys = new List<int>(constraint.Columns.Count);
            foreach (var name in constraint.Columns)
            {
                if (domain.TryIndex(name, out var keyIndex))
                {
                    keys.Add(keyIndex);
                }
            }

            // Every key column and the flag column must resolve; one missing name skips the whole
            // constraint rather than enforcing a narrower key.
            if (keys.Count != constraint.Columns.Count || !domain.TryIndex(constraint.WhereColumn, out var flag))
            {
                warnings.Add($"{label}: a column no longer exists; not enforced.");
                continue;
            }

            var flagValue = new FlagValue(
                flag, domain.Kind(flag), constraint.WhereValue);
            // A protected flag column gets no off values, so its constraint is reported and
            // skipped.
            var offValues = domain.IsProtected(flag) ? [] : OffValues(domain, flagValue);
            if (offValues.Count == 0)
            {
                warnings.Add($"{label}: {constraint.WhereColumn} has no value other than " +
                    $"'{constraint.WhereValue}' generation may write; not enforced.");
                continue;
            }

            var seen = new Dictionary<string, int>(StringComparer.Ordinal);
            var demote = new List<int>();
            for (var row = 0; row < rowCount; row++)
            {
                if (!flagValue.IsHeldBy(cells, row))
                {
                    continue;
                }

                // A row with a null key cell carries no index entry, so it never counts as a
                // duplicate.
                var key = KeyOf(cells, keys, row);
                if (key is null)
                {
                    continue;
                }

                if (!seen.TryGetValue(key, out var first))
                {
                    seen[key] = row;
                }
                else if (buffers.BranchBound[flag][row] && !buffers.BranchBound[flag][first])
                {
                    seen[key] = row;
                    // The displaced first row is demoted. A third row with the same key is
                    // compared against the new holder.
                    demote.Add(first);
                }
                else
                {
                    demote.Add(row);
                }
            }

            var stuck = 0;
            foreach (var row in demote)
            {
                if (demoter.TryDemote(flag, row, offValues))
                {
                    // Only rows whose flag was branch-bound are reported, since only those break a
                    // branch the caller placed.
                    if (buffers.BranchBound[flag][row])
                    {
                        demoted.Add(row);
                    }
                }
                else
                {
                    stuck++;
                }
            }

            if (stuck > 0)
            {
                warnings.Add($"{label}: {stuck} row(s) keep the flag; every off " +
                    $"value would break a table CHECK, an earlier {"unique_where"} or a parent window.");
            }

            // Registered after its own demotions, so this constraint's flag map is built from the
            // final cells and checked by later constraints' demotions only.
            demoter.Add(new Enforced(keys, flagValue, cells, rowCount));
        }

        return demoted;
    }

    private static string Label(FilteredUniqueState constraint, string table)
    {
        var columns = constraint.Columns.Count == 0
            ? "at most one row"
            : "(" + string.Join(", ", constraint.Columns) + ")";
        return $"{"unique_where"} {columns} where {constraint.WhereColumn} = " +
            $"{constraint.WhereValue} on '{table}'";
    }

    private static string? KeyOf(object?[][] cells, List<int> keys, int row)
    {
        var parts = new string[keys.Count];
        for (var i = 0; i < keys.Count; i++)
        {
            var value = ValueStringifier.Stringify(cells[keys[i]][row]);
            if (value is null)
            {
                return null;
            }

            parts[i] = value;
        }

        // Unit separator joins key parts so ("a","bc") and ("ab","c") yield different keys.
        return string.Join('\u001F', parts);
    }

    /// <summary>
    /// The values a flagged row may be demoted to: the column's declared enum values and,
    /// for a boolean flag, the opposite literal, otherwise the values one step either side
    /// of the flag value — each kept only when it differs from the flag value, the column
    /// allows it, it fits the declared facets and it coerces to the flag's kind — followed
    /// by null when the column is nullable.
    /// </summary>
    private static List<object?> OffValues(ColumnDomain domain, FlagValue flagValue)
    {
        var (index, kind, on) = flagValue;
        var column = domain.Columns[index];
        // For example, an integer flag equal to 5 with no enum tries 4 and 6, and a boolean flag
        // of true tries false.
        IEnumerable<string?> candidates = kind == ValueKind.Boolean && BooleanLiteral.TryParse(on, out var isTrue)
            ? [.. column.Enum ?? Array.Empty<string>(), isTrue ? "false" : "true"]
            : [.. column.Enum ?? Array.Empty<string>(), ColumnDomain.Step(kind, on, -1), ColumnDomain.Step(kind, on, 1)];

        var validator = new ColumnFacetValidator();
        var values = new List<object?>();
        foreach (var candidate in candidates)
        {
            if (candidate is not null
                && !kind.ValuesEqual(candidate, on)
                && domain.IsAllowed(index, candidate)
                && validator.FitsDeclaredFacets(column, candidate, out _)
                && kind.TryCoerce(candidate, out var value)
                && !values.Contains(value))
            {
                values.Add(value);
            }
        }

        if (column.Nullable)
        {
            // Null goes last, so a non-null off value is preferred when one passes the row checks.
            values.Add(null);
        }

        return values;
    }

    /// <summary>
    /// One maintained constraint: the keys it indexes, its flag, and the keys currently
    /// carrying the flag. Demotion moves entries through this, so the check-before-demote
    /// that keeps two index entries distinct holds everywhere rows change.
    /// </summary>
    private sealed class Enforced
    {
        private readonly List<int> _keys;
        private readonly FlagValue _flag;
        private readonly Dictionary<string, int> _flagged = new(StringComparer.Ordinal);

        public Enforced(List<int> keys, FlagValue flag, object?[][] cells, int rowCount)
        {
            _keys = keys;
            _flag = flag;
            for (var row = 0; row < rowCount; row++)
            {
                // Passing from as null counts every currently flagged row once; unflagged rows
                // yield null and are ignored.
                Move(null, FlaggedKey(cells, row));
            }
        }

        public bool Touches(int column) => column == _flag.Column || _keys.Contains(column);

        /// <summary>
        /// Counts above one can occur for rows left stuck on the flag; a key is flagged while any
        /// row carries it.
        /// </summary>
        public bool IsFlagged(string key) => _flagged.GetValueOrDefault(key) > 0;

        public string? FlaggedKey(object?[][] cells, int row) =>
            _flag.IsHeldBy(cells, row) ? KeyOf(cells, _keys, row) : null;

        public void Move(string? from, string? to)
        {
            // Also covers a row that stays unflagged before and after, where both keys are null.
            if (from == to)
            {
                return;
            }

            if (from is not null)
            {
                // The from key was counted at construction or by an earlier Move, so it is present
                // in the map.
                _flagged[from]--;
            }

            if (to is not null)
            {
                _flagged[to] = _flagged.GetValueOrDefault(to) + 1;
            }
        }
    }

    /// <summary>
    /// Demotes rows and keeps every maintained constraint's flag map truthful, so a demotion
    /// that frees a key — or parks a row under one — is never missed.
    /// </summary>
    private sealed class Demoter(object?[][] cells, RowChecks checks, Func<int, bool> invertsParentWindow)
    {
        private readonly List<Enforced> _enforced = [];

        public void Add(Enforced constraint) => _enforced.Add(constraint);

        /// <summary>
        /// Rewrites the row one off value at a time, keeping the first off value that breaks
        /// nothing — no table rule, no earlier constraint, no parent window. Returns false
        /// when none does, leaving the row untouched.
        /// </summary>
        public bool TryDemote(int flag, int row, IReadOnlyList<object?> offValues)
        {
            // Only constraints keyed or flagged on this column can change their entry when this
            // cell changes.
            var touched = _enforced.Where(e => e.Touches(flag)).ToList();
            var before = touched.Select(e => e.FlaggedKey(cells, row)).ToArray();
            // Checks the row already fails are ignored, so demotion is blocked only by checks it
            // newly breaks.
            var failedBefore = checks.FailedBefore(cells, row);
            var invertsBefore = invertsParentWindow(row);

            var original = cells[flag][row];
            foreach (var value in offValues)
            {
                cells[flag][row] = value;
                // A row that already inverted its parent window before demotion is not held
                // against any off value.
                var invertsAfter = !invertsBefore && invertsParentWindow(row);
                if (!checks.BreaksOne(cells, row, failedBefore) && !Collides(touched, before, row)
                    && !invertsAfter)
                {
                    for (var i = 0; i < touched.Count; i++)
                    {
                        // Flag maps are updated only on success, so a failed attempt leaves them
                        // matching the restored cell.
                        touched[i].Move(before[i], touched[i].FlaggedKey(cells, row));
                    }

                    return true;
                }
            }

            // Every candidate failed, so the original flag value is put back and the row keeps the
            // flag.
            cells[flag][row] = original;
            return false;
        }

        /// <summary>
        /// True when the row's new key already flags a row other than the one before — it
        /// would carry two index entries.
        /// </summary>
        private bool Collides(List<Enforced> touched, string?[] before, int row)
        {
            for (var i = 0; i < touched.Count; i++)
            {
                var key = touched[i].FlaggedKey(cells, row);
                // Staying on the same key is not a collision, since the row only keeps its own
                // existing entry.
                if (key is not null && key != before[i] && touched[i].IsFlagged(key))
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// The table's checks compiled over the rows, for the one question unique enforcement
    /// asks of them: whether a demotion leaves the row failing a check it did not already
    /// fail.
    /// </summary>
    private sealed class RowChecks
    {
        private readonly ExprState[] _roots;
        private readonly RowPredicateEvaluator _evaluator;

        public RowChecks(TestbedTableState table, ColumnDomain domain, LikeSyntax likeSyntax)
        {
            // Checks without a root expression are dropped, so they never block a demotion.
            _roots = table.TableChecks.Select(c => c.Root!).OfType<ExprState>().ToArray();
            _evaluator = new RowPredicateEvaluator(
                domain.Columns, domain.IndexByName, likeSyntax, decideLiteralOnlyAtoms: false);
        }

        /// <summary>Which table CHECKs the row fails, one entry per check.</summary>
        public bool[] FailedBefore(object?[][] cells, int row) =>
            _roots.Select(root => Fails(root, cells, row)).ToArray();

        /// <summary>True when the row now fails a check it did not fail before.</summary>
        public bool BreaksOne(object?[][] cells, int row, bool[] failedBefore)
        {
            for (var i = 0; i < _roots.Length; i++)
            {
                if (!failedBefore[i] && Fails(_roots[i], cells, row))
                {
                    return true;
                }
            }

            return false;
        }

        private bool Fails(ExprState root, object?[][] cells, int row) =>
            _evaluator.Evaluate(root, cells, row) == PredicateResult.Violated;
    }

    /// <summary>
    /// The predicate's flag column — its index, its declared kind, and the literal it is
    /// equal to. Off values are coerced through <see cref="ValueKindExtensions"/> to the
    /// flag's kind.
    /// </summary>
    private readonly record struct FlagValue(int Column, ValueKind Kind, string On)
    {
        /// <summary>True when the row's flag cell holds the predicate's value.</summary>
        public bool IsHeldBy(object?[][] cells, int row)
        {
            var stringified = ValueStringifier.Stringify(cells[Column][row]);
            // A null cell never holds the flag, so rows demoted to null leave the filtered index.
            return stringified is not null && Kind.ValuesEqual(stringified, On);
        }
    }
}
