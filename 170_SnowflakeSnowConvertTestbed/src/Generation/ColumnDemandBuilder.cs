using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

internal static class ColumnDemandBuilder
{
    public static ValueDemand Build(TestbedTableState table, ColumnState column, int rowCount, int baseSeed)
    {
        var declared = BuildDeclared(table, column, rowCount, baseSeed);
        var clrType = ClrFieldType.Parse(column.AnswerClrType);
        // The CLR field type, when one parses, reshapes the declared demand; otherwise the
        // declared demand stands as built.
        return clrType is null ? declared : new ClrFieldDraw(clrType).Shape(declared, Classify(column));
    }

    private static ValueDemand BuildDeclared(TestbedTableState table, ColumnState column, int rowCount, int baseSeed)
    {
        var hint = CheckHintFolder.Fold(column.Check, column.Name);
        var kind = Classify(column);
        // The seed depends on the table object and column name, so each column draws its own
        // reproducible stream from one base seed.
        var seed = Seeding.SeedFor(baseSeed, table.Object, column.Name);
        var distinct = RequiresDistinct(table, column);
        // Only strings and binaries carry a declared length, taken from the column's precision.
        var declaredLength = kind == ValueKind.String || kind == ValueKind.Binary ? column.Precision : null;
        var range = kind switch
        {
            ValueKind.Integer => column.IntegerRange,
            ValueKind.Number => column.NumericTypeRange,
            _ => null,
        };
        var derivedHigh = kind == ValueKind.Integer || kind == ValueKind.Number ? column.UseDerivedMagnitudeHigh : null;
        var precision = kind == ValueKind.Number ? column.Precision : null;
        // A number with a precision and no stated scale is treated as scale 0.
        var scale = precision is null ? null : (int?)(column.Scale ?? 0);
        var enumDomain = ResolveEnumDomain(column.EffectiveEnum, hint.InDomain);

        // A non-empty domain makes this a domain draw: no bounds, no string layout and no capping
        // period are carried.
        if (enumDomain is { Count: > 0 })
        {
            return new ValueDemand(kind, rowCount, seed, column.SemanticType, enumDomain, null, null, distinct, declaredLength,
                range?.Low, range?.High, precision, scale, table.Object, null, false, derivedHigh, null,
                column.WorkloadKeyed);
        }

        var layout = CarriedStringLayout(column, kind, enumDomain);
        // An index key width replaces the declared length only for a string with no carried
        // layout.
        if (kind == ValueKind.String && layout is null &&
            IndexKeyBudget.WeighedKeyWidth(table, column) is { } pinned)
        {
            declaredLength = pinned;
        }

        var (low, high) = ResolveBounds(kind, column, hint, distinct);
        // Capping applies only to a string column bounded by a partition period.
        var cappingPeriod = kind == ValueKind.String && column.PartitionPeriod is not null;
        return new ValueDemand(kind, rowCount, seed, column.SemanticType, null, low, high, distinct,
            declaredLength, range?.Low, range?.High, precision, scale, table.Object, layout, cappingPeriod,
            derivedHigh, null, column.WorkloadKeyed);
    }

    /// <summary>
    /// The string layout the value emitter actually reads back: the carried one
    /// <see cref="CarriedStringLayout"/> hands it, null where none survives.
    /// </summary>
    internal static StringLayoutSpec? EmittedStringLayout(ColumnState column)
    {
        // No declared layout means nothing can survive, so the domain is not resolved.
        if (column.StringLayout is null) return null;
        var kind = Classify(column);

        var enumDomain = kind == ValueKind.String
            ? ResolveEnumDomain(column.EffectiveEnum, CheckHintFolder.Fold(column.Check, column.Name).InDomain)
            : null;
        return CarriedStringLayout(column, kind, enumDomain);
    }

    /// <summary>
    /// The declared string layout the value emitter will read back from this column, or null when
    /// none survives: a string only, and none where a declared domain yields a domain draw.
    /// </summary>
    private static StringLayoutSpec? CarriedStringLayout(
        ColumnState column,
        ValueKind kind,
        IReadOnlyList<string>? enumDomain) =>
        kind == ValueKind.String && !(enumDomain is { Count: > 0 })
            ? ToStringLayoutSpec(column.StringLayout, column.Precision)
            : null;

    /// <summary>
    /// The demand's width budget: a binary column's emitted cell carries <c>2 * MaxLength</c>
    /// characters, any other column's <c>MaxLength</c>.
    /// </summary>
    internal static int? WidthBudget(ValueDemand demand) =>
        demand.MaxLength is { } maxLength
            ? demand.Kind == ValueKind.Binary ? maxLength * 2 : maxLength
            : null;

    internal static ValueKind Classify(ColumnState column)
    {
        // Order matters: the first matching flag wins, and a column matching none is drawn as a
        // string.
        if (column.IsBinary) return ValueKind.Binary;
        if (column.IsXml == true) return ValueKind.Xml;
        if (column.IsInteger) return ValueKind.Integer;
        if (column.IsNumber) return ValueKind.Number;
        if (column.IsString) return ValueKind.String;
        if (column.IsTime) return ValueKind.Time;
        if (column.IsDatetime) return ValueKind.DateTime;
        if (column.IsDate) return ValueKind.Date;
        if (column.IsBoolean) return ValueKind.Boolean;
        return ValueKind.String;
    }

    /// <summary>
    /// The column's enumerated domain: the declared domain (<see cref="ColumnState.EffectiveEnum"/>)
    /// outranks the check-parsed one, which is used only where nothing is declared.
    ///
    /// $.62.31: when both exist, the emitted domain is the INTERSECTION: a value only the check
    /// names is one the declared domain rules out.
    /// </summary>
    private static IReadOnlyList<string>? ResolveEnumDomain(
        IReadOnlyList<string>? declared, IReadOnlyList<string>? checkDomain)
    {
        if (declared is { Count: > 0 } && checkDomain is { Count: > 0 })
        {
            // Ordinal comparison, in declared order. An empty intersection returns an empty list,
            // which callers treat as no domain.
            return [.. declared.Where(v => checkDomain.Contains(v, StringComparer.Ordinal))];
        }

        return declared is { Count: > 0 } ? declared : checkDomain is { Count: > 0 } ? checkDomain : null;
    }

    internal static bool RequiresDistinct(TestbedTableState table, ColumnState column)
        => column.Unique
           || column.InferredUnique
           || column.EtlKeyed  // an ETL natural key carries a UNIQUE constraint
           || (table.PrimaryKey.Count == 1 && string.Equals(table.PrimaryKey[0], column.Name, StringComparison.OrdinalIgnoreCase));

    /// <summary>Whether the column already holds an enumerated domain from declaration or a folded check.</summary>
    internal static bool HasEnumDomain(ColumnState column)
        => EnumDomainOf(column) is { Count: > 0 };

    /// <summary>The column's resolved enumerated domain; null when it has none.</summary>
    internal static IReadOnlyList<string>? EnumDomainOf(ColumnState column)
        => ResolveEnumDomain(column.EffectiveEnum, CheckHintFolder.Fold(column.Check, column.Name).InDomain);

    /// <summary>
    /// The seed-side value range: the declared range tightened by a folded check hint.
    /// </summary>
    private static (string? Low, string? High) ResolveBounds(
        ValueKind kind,
        ColumnState column,
        CheckHint hint,
        bool requiresDistinct)
    {
        if (kind == ValueKind.String)
        {
            // A string column's partition period gives its bounds as they stand.
            if (column.PartitionPeriod is { } period)
            {
                // A string column's period bounds return unchanged and are never tightened by the
                // check hint.
                return (period.Low.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    period.High.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        (string? Low, string? High) declared;
        switch (kind)
        {
            case ValueKind.Date:
            case ValueKind.DateTime:
                // An empty declared bound counts as absent, so a check bound can take its place.
                declared = column.Range is { } range
                    ? (Low: NullIfEmpty(range.Low), High: NullIfEmpty(range.High))
                    : (null, null);
                break;
            case ValueKind.Integer or ValueKind.Number:
                if (column.PartitionPeriod is { } pinPeriod)
                {
                    declared = (pinPeriod.Low.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        pinPeriod.High.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    declared = (null, null);
                }

                break;
            default:
                declared = (null, null);
                break;
        }

        // $.62.9: a yearish semantic integer column's plausible range, used only when no
        // partition period bounds it.
        if (kind == ValueKind.Integer && declared is { Low: null, High: null } && IsPlausibleYear(column, requiresDistinct))
        {
            declared = ("1990", "2040");
        }

        // For example, a declared low of 5 and a check low of 10 give 10; declared high 100 and
        // check high 50 give 50.
        var low = Tighter(kind, declared.Low, hint.Low, low: true);
        var high = Tighter(kind, declared.High, hint.High, low: false);
        return (low, high);
    }

    /// <summary>
    /// See <see cref="ResolveBounds"/>: $.62.9. A <c>year</c>-semantic column that need not be
    /// distinct: a column whose values must be distinct could not fit its rows into a 1990..2040
    /// box (41 values).
    /// </summary>
    private static bool IsPlausibleYear(ColumnState column, bool requiresDistinct)
        => !requiresDistinct
           && string.Equals(column.SemanticType, "year", StringComparison.OrdinalIgnoreCase);

    /// <summary>Strictest of a declared bound and check bounds that parse under the kind; unparseable survives.</summary>
    private static string? Tighter(ValueKind kind, string? declared, string? check, bool low)
    {
        if (declared is null)
        {
            return check;
        }

        if (check is null)
        {
            return declared;
        }

        if (kind.TryCompare(declared, check, out var comparison))
        {
            // The larger low and the smaller high win; on a tie the declared bound stays.
            return (low ? comparison < 0 : comparison > 0) ? check : declared;
        }

        return check; // numeric literal that does not parse under the kind (hex, placeholder): check answer
    }

    /// <summary>A minimum length wider than the declared width is capped at that width.</summary>
    private static int? CapAtDeclaredWidth(int? minLength, int? declaredWidth) =>
        minLength is { } min && declaredWidth is > 0 and { } width && min > width
            ? width
            : minLength;

    private static string? NullIfEmpty(string? value) => string.IsNullOrEmpty(value) ? null : value;

    private static StringLayoutSpec? ToStringLayoutSpec(StringLayoutState? state, int? declaredWidth)
    {
        if (state is null) return null;

        var spec = new StringLayoutSpec(
            CapAtDeclaredWidth(state.MinLength, declaredWidth),
            state.Prefixes,
            state.Suffixes,
            state.RequiredLiterals?.Select(l => new RequiredLiteralSpec(l.Literal, l.MinPosition)).ToList(),
            state.Segments?.Select(s => new StringSegmentSpec(s.OffsetFromEnd, s.Width, s.ValueDomain)).ToList(),
            state.MiddleValues?.Select(m => new MiddleValueSpec(m.Position, m.Value, m.SliceWidth)).ToList());

        // A layout that cannot be composed is dropped entirely, not carried in part.
        return spec.IsComposable ? spec : null;
    }
}
