/*
 * Maps one table's column names to indices and holds, per column, its value kind, whether it is
 * protected, its folded check hint and its enum set coerced to canonical form, all fixed in the
 * constructor. Callers resolve a column reference with TryIndex, then use the index with Kind,
 * IsProtected and IsAllowed. IsAllowed passes a value only if it coerces under the column's kind,
 * belongs to the enum set when there is one, and satisfies the check hint. Step moves a value by
 * whole grain steps: units for numbers, days for dates, seconds for datetimes and times.
 */
using System.Globalization;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One table's column value discipline, built ONCE per table and shared by every
/// <see cref="NvFromNvDeriver"/> instance that re-evaluates expressions against it. It captures
/// nothing that changes as the converger runs.
/// </summary>
internal sealed class ColumnDomain
{
    private readonly Dictionary<string, int> _indexByName;
    private readonly ValueKind[] _kinds;
    private readonly bool[] _protectedColumn;
    private readonly CheckHint[] _ownHint;
    private readonly HashSet<object>?[] _enumDomain;

    public ColumnDomain(TestbedTableState table, bool[] fkColumn)
    {
        Columns = table.Columns;
        // Lookups ignore case; a column whose stripped name differs from its raw name is reachable
        // under both.
        _indexByName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < Columns.Count; i++)
        {
            var name = Columns[i].Name;
            _indexByName[name] = i;
            var bare = IdentifierNormalizer.StripPart(name);
            if (!string.Equals(bare, name, StringComparison.Ordinal)) _indexByName[bare] = i;
        }
        // Aliases are added with TryAdd, so a plain or stripped column name registered above keeps
        // its index. For table object parts p1.p2.p3 and column c, this adds "p1.p2.p3.c",
        // "p2.p3.c" and "p3.c".
        RegisterQualifiedAliases(table.Object);

        var keyColumn = new HashSet<string>(table.PrimaryKey, StringComparer.OrdinalIgnoreCase);
        _kinds = new ValueKind[Columns.Count];
        _protectedColumn = new bool[Columns.Count];
        _ownHint = new CheckHint[Columns.Count];
        _enumDomain = new HashSet<object>?[Columns.Count];
        for (var i = 0; i < Columns.Count; i++)
        {
            var state = Columns[i];
            _kinds[i] = ColumnDemandBuilder.Classify(state);
            // Any primary key member counts as protected, including each column of a composite
            // key, along with unique and FK columns.
            _protectedColumn[i] = state.Unique
                || state.InferredUnique
                || keyColumn.Contains(state.Name)
                || fkColumn[i];
            _ownHint[i] = CheckHintFolder.Fold(state.Check, state.Name);
            // Members that coerce under the column's kind are stored in canonical form; the rest
            // stay as raw text, which is why the set holds objects.
            _enumDomain[i] = state.EffectiveEnum is { Count: > 0 }
                ? [.. state.EffectiveEnum.Select(member => _kinds[i].TryCoerce(member, out var canonical) ? canonical! : member)]
                : null;
        }
    }

    public IReadOnlyList<ColumnState> Columns { get; }

    public IReadOnlyDictionary<string, int> IndexByName => _indexByName;

    /// <summary>
    /// Tries the exact reference first, then its stripped part, then its stripped qualified name.
    /// </summary>
    public bool TryIndex(string column, out int idx) =>
        _indexByName.TryGetValue(column, out idx) ||
        _indexByName.TryGetValue(IdentifierNormalizer.StripPart(column), out idx) ||
        _indexByName.TryGetValue(IdentifierNormalizer.StripQualifiedName(column), out idx);

    private void RegisterQualifiedAliases(string tableObject)
    {
        if (string.IsNullOrWhiteSpace(tableObject))
        {
            return;
        }

        var objectParts = IdentifierNormalizer.SplitQualifiedName(tableObject);
        for (var column = 0; column < Columns.Count; column++)
        {
            var columnName = IdentifierNormalizer.StripPart(Columns[column].Name);
            for (var start = 0; start < objectParts.Count; start++)
            {
                var objectAlias = string.Join(".", objectParts.Skip(start));
                if (objectAlias.Length is 0) continue;
                _indexByName.TryAdd($"{objectAlias}.{columnName}", column);
            }
        }
    }

    public ValueKind Kind(int idx) => _kinds[idx];

    public bool IsProtected(int idx) => _protectedColumn[idx];

    /// <summary>The column's typed value discipline: enum sets, check hints and the canonical form.</summary>
    public bool IsAllowed(int idx, string value)
    {
        // A value that does not coerce is rejected before the enum set and the hint are consulted.
        if (!_kinds[idx].TryCoerce(value, out var coerced))
        {
            return false;
        }

        // Domain membership tests the coerced value against the canonical domain, so a differently
        // formatted equal value passes.
        if (_enumDomain[idx] is { } domain && !domain.Contains(coerced!))
        {
            return false;
        }

        // The hint is tested against the raw value, not the coerced one.
        return CheckHintFolder.Allows(_ownHint[idx], value);
    }

    /// <summary>The value moved by <paramref name="delta"/> grain steps, null when the value has no such grain or the step leaves the type's range.</summary>
    public static string? Step(ValueKind kind, string value, int delta)
    {
        switch (kind)
        {
            case ValueKind.Integer:
                // Overflow guard: with delta 3, whole must be at most long.MaxValue - 3; with
                // delta -2, at least long.MinValue + 2.
                return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var whole) &&
                       (delta >= 0 ? whole <= long.MaxValue - delta : whole >= long.MinValue - delta)
                    ? (whole + delta).ToString(CultureInfo.InvariantCulture)
                    : null;
            case ValueKind.Number:
                // No range check here; the double sum is formatted as it comes out.
                return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number)
                    ? (number + delta).ToString(CultureInfo.InvariantCulture)
                    : null;
            case ValueKind.Date:
                // The day number is widened to long before adding, so the bound check cannot
                // itself overflow.
                return DateOnly.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) &&
                       InRange(date.DayNumber + (long)delta, DateOnly.MinValue.DayNumber, DateOnly.MaxValue.DayNumber)
                    ? date.AddDays(delta).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                    : null;
            case ValueKind.DateTime:
                // Input is read as UTC, and delta counts seconds, converted to ticks for the bound
                // check.
                return DateTime.TryParse(value, CultureInfo.InvariantCulture,
                           DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var dateTime)
                       && InRange(dateTime.Ticks + delta * TimeSpan.TicksPerSecond, DateTime.MinValue.Ticks, DateTime.MaxValue.Ticks)
                    ? dateTime.AddSeconds(delta).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture)
                    : null;
            case ValueKind.Time:
                // Times do not wrap past midnight: 23:59:59 stepped by 1 falls outside TimeOnly's
                // ticks, so the result is null.
                return DateTimeText.TryParseTime(value, out var time)
                       && InRange(time.Ticks + delta * TimeSpan.TicksPerSecond, TimeOnly.MinValue.Ticks, TimeOnly.MaxValue.Ticks)
                    ? new TimeOnly(time.Ticks + delta * TimeSpan.TicksPerSecond).ToString("HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture)
                    : null;
            // String, binary, boolean and other kinds have no grain to step.
            default:
                return null;
        }
    }

    private static bool InRange(long value, long min, long max) => value >= min && value <= max;
}
