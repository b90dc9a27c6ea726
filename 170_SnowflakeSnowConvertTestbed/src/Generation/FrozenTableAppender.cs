namespace Snowflake.SnowConvert.Testbed.Generation;

using System.Globalization;
using System.Numerics;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Adds rows to a frozen table for the branches no existing row reaches, by copying the table's first row instead of
/// building another one. Rows already present are kept as they are; new rows are only appended after them.
/// </summary>
internal static class FrozenTableAppender
{
    /// <summary>
    /// Appends, for every uncovered branch of each frozen table, a row copied from the table's first row and changes
    /// only the pinned columns that must satisfy that branch. A branch that cannot be reached this way is reported with
    /// its reason rather than forced in.
    /// </summary>
    public static FrozenAppendOutcome Append(
        FrozenTableData frozen,
        IReadOnlyList<IGrouping<string, BranchColumnPlan>> plansByBranch,
        BranchPredicateIndex predicates,
        LikeSyntax likeSyntax,
        IReadOnlyList<FrozenTableData>? frozenParents = null)
    {
        var unplaced = new List<UnplacedFrozenBranch>();
        // Every branch needs a row to copy, so an empty table reports them all and is returned
        // without changes.
        if (frozen.RowCount == 0)
        {
            unplaced.AddRange(plansByBranch.Select(branch =>
                Unplaced(frozen, branch, "it has no row to copy")));
            return new FrozenAppendOutcome(frozen, unplaced);
        }
        var table = frozen.Table;
        var headerIndex = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var slot = 0; slot < frozen.Header.Count; slot++)
        {
            // Header names are looked up stripped of identifier quoting and ignoring case,
            // matching how column names are stripped below.
            headerIndex[IdentifierNormalizer.StripPart(frozen.Header[slot])] = slot;
        }
        var keyColumns = KeyColumns(table);
        var foreignKeys = new FrozenForeignKeyRows(frozen, frozenParents ?? Array.Empty<FrozenTableData>());
        var domain = new FrozenRowDomain(table);
        var evaluator = new RowPredicateEvaluator(
            table.Columns,
            table.ColumnIndexByName(),
            likeSyntax,
            decideLiteralOnlyAtoms: false);
        // Rows accumulate across branches, so each appended row is checked for key clashes against
        // the earlier ones too.
        var rows = frozen.Rows.ToList();
        foreach (var branch in plansByBranch)
        {
            if (FillSatisfyingRow(branch) is { } reason)
            {
                unplaced.Add(Unplaced(frozen, branch, reason));
            }
        }
        // Branches that could not be placed add no row; every appended row is in the returned
        // table.
        return new FrozenAppendOutcome(WithRows(frozen, rows, headerIndex), unplaced);

        string? FillSatisfyingRow(IGrouping<string, BranchColumnPlan> branch)
        {
            // Each branch starts again from the original first row, not from a row appended for an
            // earlier branch.
            var row = frozen.Rows[0].ToArray();
            var pinned = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Only the satisfying arm is placed; other plans in the group do not change the row.
            foreach (var plan in branch.Where(plan => plan.Arm == BranchArm.Satisfying))
            {
                var column = table.Columns[plan.ColumnIndex];
                var text = SatisfyingText(plan);
                if (text is null)
                {
                    return $"column '{column.Name}' has no satisfying value to place";
                }
                row[Slot(column)] = text;
                pinned.Add(IdentifierNormalizer.StripPart(column.Name));
            }
            var protectedColumns = new HashSet<string>(pinned, StringComparer.OrdinalIgnoreCase);
            protectedColumns.UnionWith(foreignKeys.Columns);
            // Only key columns that are not pinned by the branch or set by a foreign key get a
            // fresh value; the others must keep the value they were given.
            foreach (var key in keyColumns.Where(key => !protectedColumns.Contains(IdentifierNormalizer.StripPart(key.Name))))
            {
                if (!key.IsInteger)
                {
                    return $"key column '{key.Name}' is not an integer, so no fresh key can be drawn";
                }
                // The search runs over the rows gathered so far, including those appended for
                // earlier branches, so new keys also stay distinct from each other.
                if (FreshIntegerKey(key, rows, Slot(key)) is not { } next)
                {
                    return $"no unused integer value remains for key column '{key.Name}'";
                }
                row[Slot(key)] = next.ToString(CultureInfo.InvariantCulture);
            }
            // Holds the reason from the last candidate tried, so the report explains the final
            // failure; if no candidate is produced, this default is reported.
            var reason = "no compatible foreign key tuple is available";
            foreach (var candidate in foreignKeys.Candidates(row, pinned))
            {
                // Keys that are pinned or come from a foreign key cannot be redrawn, so a clash
                // there rules out this candidate instead of being repaired.
                if (KeyAlreadyTaken(table, protectedColumns, rows, candidate, Slot) is { } taken)
                {
                    reason = $"the value it needs for key column '{taken}' is already used by a row";
                    continue;
                }
                string? problem;
                var candidateRows = new List<IReadOnlyList<string>>(rows) { candidate };
                // The candidate is judged inside a copy of the table with it appended, so the
                // whole-predicate and CHECK evaluation see it as the last row; the real row set
                // changes only once it passes.
                if ((problem = CandidateProblem(WithRows(frozen, candidateRows, headerIndex), predicates, evaluator, domain, branch.Key)) is not null)
                {
                    reason = problem;
                    continue;
                }
                rows.Add(candidate);
                return null;
            }
            return foreignKeys.Columns.Count > 0 ? $"foreign key row: {reason}" : reason;
            int Slot(ColumnState column) => headerIndex[IdentifierNormalizer.StripPart(column.Name)];
        }
    }

    /// <summary>
    /// The value the plan's satisfying arm asks for, read from its first satisfying boundary or else from the first
    /// value of its fraction demand's enumerated domain.
    /// </summary>
    private static string? SatisfyingText(BranchColumnPlan plan) =>
        (plan.BoundaryValues.FirstOrDefault(boundary => boundary.Satisfies).Value is { } value
            ? ValueStringifier.Stringify(value)
            : null)
        ?? plan.FractionDemand?.EnumDomain?.FirstOrDefault();

    /// <summary>Why the last row of the candidate table cannot be kept, or <c>null</c> when it fits.</summary>
    private static string? CandidateProblem(
        FrozenTableData candidate,
        BranchPredicateIndex predicates,
        RowPredicateEvaluator evaluator,
        FrozenRowDomain domain,
        string branchId)
    {
        // The row under test is always the last one, because candidates are appended at the end.
        var appendedRow = candidate.RowCount - 1;
        if (!domain.Fits(candidate.Header, candidate.Rows[appendedRow]))
        {
            return "the row built for it violates a child type or domain constraint";
        }
        var cells = candidate.ColumnCells();
        if (!SatisfiesChecks(candidate.Table, evaluator, cells, appendedRow))
        {
            return "the row built for it violates a child CHECK constraint";
        }
        // A null assumption leaves nullability open, unlike the evaluator, which was built with
        // non-null not assumed.
        var whole = new WholePredicateCheck(predicates, candidate.Table, evaluator, cells);
        if (whole.Evaluate(branchId, appendedRow) != PredicateResult.Satisfied)
        {
            return "the row built for it does not satisfy the whole branch predicate";
        }
        return null;
    }

    /// <summary>Whether no table or column CHECK constraint is violated by the given row.</summary>
    private static bool SatisfiesChecks(TestbedTableState table, RowPredicateEvaluator evaluator, object?[][] cells, int row) =>
        table.TableChecks.Select(check => check.Root)
            .Concat(table.Columns.Select(column => column.Check?.Root))
            .OfType<ExprState>()
            .All(root => evaluator.Evaluate(root, cells, row) != PredicateResult.Violated);

    /// <summary>A table's key columns: its primary key columns and any uniquely constrained column.</summary>
    private static IReadOnlyList<ColumnState> KeyColumns(TestbedTableState table)
    {
        return
        [
            ..table.Columns.Where(column => column.Unique || table.PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase)),
        ];
    }

    /// <summary>
    /// An integer not already taken by a frozen row, starting above the largest one taken and wrapping to the low end
    /// of the column's stated range, if one remains inside that range.
    /// </summary>
    private static long? FreshIntegerKey(ColumnState key, IReadOnlyList<IReadOnlyList<string>> rows, int slot)
    {
        var taken = new HashSet<long>();
        foreach (var row in rows)
        {
            // Cells that are not integers are ignored, so they never block a candidate.
            if (long.TryParse(row[slot], NumberStyles.Integer, CultureInfo.InvariantCulture, out var existing))
            {
                taken.Add(existing);
            }
        }
        var (low, high) = key.IntegerRange ?? (long.MinValue, long.MaxValue);
        // With no parseable value, the search starts at 0, raised to the range's low end if
        // needed.
        var next = taken.Count == 0 ? 0 : taken.Max();
        // Starts just above the largest taken value; when that is already at or past the top of
        // the range, it wraps to the low end and walks upward through the gaps.
        var candidate = next >= high ? low : Math.Max(low, next + 1);
        while (taken.Contains(candidate))
        {
            // Reaching the top of the range while every value is still taken means no unused key
            // remains.
            if (candidate == high)
            {
                return null;
            }
            candidate++;
        }
        return candidate;
    }

    /// <summary>
    /// A column that can identify the appended row and has the same value in another row, so that differently encoded
    /// equal keys do not slip past a uniqueness constraint.
    /// </summary>
    private static string? KeyAlreadyTaken(
        TestbedTableState table,
        HashSet<string> pinned,
        List<IReadOnlyList<string>> existing,
        string[] row,
        Func<ColumnState, int> slot) =>
        KeyColumns(table)
            .Where(key => pinned.Contains(IdentifierNormalizer.StripPart(key.Name)))
            .FirstOrDefault(key =>
                !(table.PrimaryKey.Count > 1 && table.PrimaryKey.Contains(key.Name, StringComparer.OrdinalIgnoreCase) && !key.Unique)
                && existing.Any(other => SameKey(key, other[slot(key)], row[slot(key)])))?.Name
        ?? (table.PrimaryKey.Count <= 1
            ? null
            : ((Func<string?>)(() =>
                {
                    var primary = table.Columns
                        .Where(column => table.PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase))
                        .ToArray();
                    return existing.Any(other => primary.All(column => SameKey(column, other[slot(column)], row[slot(column)])))
                        ? string.Join(", ", primary.Select(column => column.Name))
                        : null;
                }))());

    private static bool SameKey(ColumnState column, string? left, string? right)
    {
        // Identical text is equal whatever the type, and this is the only way two nulls match.
        if (string.Equals(left, right, StringComparison.Ordinal))
        {
            return true;
        }
        if (left is null || right is null)
        {
            return false;
        }
        var kind = ColumnDemandBuilder.Classify(column);
        if (kind == ValueKind.Binary)
        {
            // Binary keys are compared as decoded bytes, so hex text that differs only in letter
            // case still counts as equal; odd-length or non-hex text never matches unless it is
            // equal as text.
            return left.Length % 2 == 0 && right.Length % 2 == 0 && left.All(Uri.IsHexDigit) && right.All(Uri.IsHexDigit) &&
                   Convert.FromHexString(left).AsSpan().SequenceEqual(Convert.FromHexString(right));
        }
        if (kind != ValueKind.Number)
        {
            return kind.TryCoerce(left, out var leftValue) &&
                   kind.TryCoerce(right, out var rightValue) &&
                   Equals(leftValue, rightValue);
        }
        if (FloatingKeyPrecision(column) is { } bits)
        {
            // Values are compared after rounding to the column's own precision, so two texts that
            // differ only beyond that precision count as the same key.
            return bits == 32
                ? float.TryParse(left, NumberStyles.Float, CultureInfo.InvariantCulture, out var leftFloat) &&
                    float.TryParse(right, NumberStyles.Float, CultureInfo.InvariantCulture, out var rightFloat) &&
                    leftFloat == rightFloat
                : double.TryParse(left, NumberStyles.Float, CultureInfo.InvariantCulture, out var leftDouble) &&
                    double.TryParse(right, NumberStyles.Float, CultureInfo.InvariantCulture, out var rightDouble) &&
                    leftDouble == rightDouble;
        }
        if (NumericKey(left) is { } leftNumber && NumericKey(right) is { } rightNumber)
        {
            return leftNumber == rightNumber;
        }
        return false;
    }

    /// <summary>
    /// The binary precision a floating column rounds each value to, if it is a <c>float</c>- or <c>double</c>-typed
    /// column at all.
    /// </summary>
    private static int? FloatingKeyPrecision(ColumnState column)
    {
        var match = Regex.Match(column.Type.Trim(),
            @"\A(?<kind>FLOAT(?:4|8|32|64)?|DOUBLE(?:\s+PRECISION)?|REAL|BINARY_FLOAT|BINARY_DOUBLE)(?:\s*\(\s*(?<bits>[0-9]+)\s*\))?\z",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        if (!match.Success)
        {
            return null;
        }
        var kind = match.Groups["kind"].Value.ToUpperInvariant();
        // FLOAT(n) with n up to 24 rounds to single precision, so it is compared as float; every
        // other matching type, including FLOAT with no or a larger size, is compared as double.
        return kind is "REAL" or "FLOAT4" or "FLOAT32" or "BINARY_FLOAT" || (kind == "FLOAT" && int.TryParse(match.Groups["bits"].Value, out var bits) && bits <= 24) ? 32 : 64;
    }

    private static (string Sign, BigInteger Scale)? NumericKey(string value)
    {
        var match = Regex.Match(value.Trim(), @"\A(?<sign>[+-]?)(?<whole>[0-9]*)(?:\.(?<fraction>[0-9]*))?(?:[eE](?<exponent>[+-]?[0-9]+))?\z",
            RegexOptions.CultureInvariant);
        var whole = match.Groups["whole"].Value;
        var fraction = match.Groups["fraction"].Value;
        // A bare sign or a lone "." has no digits at all and is not a number.
        if (!match.Success || whole.Length + fraction.Length == 0)
        {
            return null;
        }
        // Leading zeros are dropped so "007" and "7" yield the same digits; an all-zero value
        // collapses to one canonical zero whatever its sign or exponent.
        var digits = (whole + fraction).TrimStart('0');
        if (digits.Length == 0)
        {
            return ("0", BigInteger.Zero);
        }
        var unit = digits.TrimEnd('0');
        var exponent = match.Groups["exponent"].Success ? BigInteger.Parse(match.Groups["exponent"].Value, CultureInfo.InvariantCulture) : BigInteger.Zero;
        // The stored scale is the power of ten applied to the trailing-zero-free digits: 12.50
        // gives unit "125" with exponent 0 + (4 - 3) - 2 = -1, and 1.25e1 gives "125" with 1 + 0 -
        // 2 = -1, so both compare equal.
        exponent += new BigInteger(digits.Length - unit.Length - fraction.Length);
        return (match.Groups["sign"].Value == "-" ? "-" + unit : unit, exponent);
    }

    /// <summary>The frozen table with its row set and column mirror replaced - they must stay in step.</summary>
    private static FrozenTableData WithRows(
        FrozenTableData frozen,
        List<IReadOnlyList<string>> rows,
        Dictionary<string, int> headerIndex)
    {
        // The column mirror is keyed by the schema's column name and filled from the header slot,
        // so it must be rebuilt every time the rows change.
        var rawColumns = new Dictionary<string, object?[]>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in frozen.Table.Columns)
        {
            var slot = headerIndex[IdentifierNormalizer.StripPart(column.Name)];
            rawColumns[column.Name] = rows.Select(row => (object?)row[slot]).ToArray();
        }
        return frozen with { Rows = [.. rows.ToArray()], RawColumns = rawColumns };
    }

    /// <summary>A branch that could not be appended, with the values it asked for and the reason.</summary>
    private static UnplacedFrozenBranch Unplaced(FrozenTableData frozen, IGrouping<string, BranchColumnPlan> branch, string reason) =>
        new(
            frozen.Table.Object,
            branch.Key,
            branch.First().Predicate,
            string.Join(", ", branch.Where(plan => plan.Arm == BranchArm.Satisfying)
                .Select(plan => $"{frozen.Table.Columns[plan.ColumnIndex].Name} = {SatisfyingText(plan) ?? "(no satisfying value)"}")),
            reason);
}
