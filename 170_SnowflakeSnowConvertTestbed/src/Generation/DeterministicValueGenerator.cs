using System;
using System.Collections.Generic;
using System.Globalization;

using Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Deterministic draw resolver: the naming contract so equal inputs yield equal
/// values (spec FR-007 / "Deterministic") and nothing is hand-authored per
/// metadata shape. <c>SeededFaker + EnumeratedSelect/DomainUnion/UniqueDraw +
/// TypeDefaultFallback</c> collapses here to one reproducible PRNG: a
/// seed-derived <see cref="Random"/> and an ordered, precedence-selected draw
/// pipeline, so a regeneration with the same demand and seed reproduces the same
/// rows byte-for-byte.
/// </summary>
/// <remarks>
/// Draw kinds are a PINNED, named, documented set — never incidental code paths
/// and never hardcoded per-table logic.
/// </remarks>
public sealed class DeterministicValueGenerator : IValueGenerator
{
    private const long DefaultIntegerLow = 0;

    /// <summary>
    /// The default upper bound for an unconstrained INTEGER: 1e6 distinct values
    /// of headroom, so a unique fill over an unconstrained column is not cut short.
    /// </summary>
    private const long DefaultIntegerHigh = 1_000_000;

    private const double DefaultNumberLow = 0.0;
    private const double DefaultNumberHigh = 1_000_000.0;

    private static readonly DateOnly DefaultDateLow = new DateOnly(2000, 1, 1);
    private static readonly DateOnly DefaultDateHigh = new DateOnly(2030, 12, 31);
    private static readonly DateTime DefaultDateTimeLow =
        DefaultDateLow.ToDateTime(TimeOnly.MinValue);
    private static readonly DateTime DefaultDateTimeHigh =
        DefaultDateHigh.ToDateTime(new TimeOnly(23, 59, 59));
    private static readonly TimeOnly DefaultTimeLow = TimeOnly.MinValue;
    private static readonly TimeOnly DefaultTimeHigh = new TimeOnly(23, 59, 59);
    private const int DefaultBinaryBytes = 1;
    private const string EmptyMemberHex = "00";

    /// <summary>
    /// The semantic hint for an integer date-key carrier: a
    /// <c>YYYYMMDD</c>-encoded integer (TPC-DS <c>date_dim.d_date_sk</c>).
    /// </summary>
    internal const string DateKeySemanticClass = "date_key";
    /// <summary>
    /// The semantic hint for a UUID-shaped string column: a canonical 36-char
    /// VARCHAR(36) token, e.g. a <c>caf6a6f6-d854-4ef8-8cd0-9737e4c2ffc5</c> GUID.
    /// </summary>
    internal const string UuidSemanticClass = "uuid";
    /// <summary>
    /// The semantic hint for a four-digit year carrier (TPC-DS
    /// <c>date_dim.d_year</c>).
    /// </summary>
    internal const string YearSemanticClass = "year";

    /// <inheritdoc />
    public IReadOnlyList<object> Generate(ValueDemand demand)
    {
        // A negative count is treated as zero, so the method returns an empty array instead of
        // throwing on the array allocation.
        var count = demand.Count < 0 ? 0 : demand.Count;
        var values = new object[count];
        if (count == 0)
        {
            return values;
        }

        // The seed alone determines the sequence: same demand + seed reproduce
        // the identical values (FR-007 / SC-002), with no hidden entropy source.
        var prng = new Random(demand.Seed);
        // The draw is resolved once per demand, not per row, so every value in the batch comes
        // from the same kind and bounds.
        var draw = ResolveDraw(demand);
        for (var index = 0; index < count; index++)
        {
            values[index] = draw.Draw(prng);
        }

        return values;
    }

    /// <summary>
    /// Resolves the single pinned draw kind for a demand, applying the fallback
    /// chain (declared domain → time-zone vocabulary → semantic hint →
    /// type-derived), where range hints tighten the bounds but the contracted
    /// kind never wavers.
    /// </summary>
    private static ValueDraw ResolveDraw(ValueDemand demand)
    {
        var domain = demand.EnumDomain;
        if (domain is { Count: > 0 })
        {
            // A declared value list takes precedence over every other hint, including time-zone,
            // semantic and type-derived draws.
            return new EnumDomainDraw(ParseDomain(demand.Kind, domain, demand.MaxLength));
        }

        // Time-zone name carriers draw from the time-zone vocabulary.
        var timeZoneDomain = TimeZoneNameCatalog.NamesFor(demand);
        if (timeZoneDomain is { Count: > 0 })
        {
            return new TimeZoneNameDraw(timeZoneDomain, demand.Unique);
        }

        // The semantic hint's draw family wins over the declared kind: the
        // date-key carrier draws YYYYMMDD keys across the resolved date window,
        // and the UUID hint redirects a string carrier to a canonical token.
        (DateOnly Low, DateOnly High) dateBounds;
        int spanDays;
        switch (demand.SemanticHint)
        {
            case DateKeySemanticClass:
                dateBounds = DateBounds(demand);
                // The span is inclusive of both ends only as far as DateKeyDraw treats it; for the
                // defaults 2000-01-01 to 2030-12-31 it is 11322 days.
                spanDays = dateBounds.High.DayNumber - dateBounds.Low.DayNumber;
                return new DateKeyDraw(dateBounds.Low, spanDays);
            case UuidSemanticClass:
                return new UuidDraw();
        }

        switch (demand.Kind)
        {
            case ValueKind.Integer:
                return new IntegerDraw(IntegerBounds(demand));
            case ValueKind.Number:
                return new NumberDraw(NumberBounds(demand), demand.Scale);
            case ValueKind.Date:
                return new DateDraw(DateBounds(demand));
            case ValueKind.DateTime:
                return new DateTimeDraw(DateTimeBounds(demand));
            case ValueKind.Time:
                return new TimeDraw(TimeBounds(demand));
            case ValueKind.Boolean:
                return new BooleanDraw();
            case ValueKind.Binary:
                // A missing, zero or negative declared length draws one byte.
                return new BinaryDraw(demand.MaxLength is > 0 ? demand.MaxLength.Value : DefaultBinaryBytes);
            case ValueKind.Xml:
                return new XmlDocumentDraw();
            case ValueKind.String:
            default:

                // A string carrier that is a numeric partition key draws integers
                // bounded to what its visible width can represent.
                if (TryNumericStringBounds(demand, out var numericBounds))
                {
                    // The partition-key check runs before the string layout, so a numeric key
                    // carrier never takes a composed layout.
                    return new NumericPartitionKeyDraw(numericBounds, demand.MaxLength);
                }

                // A composable string layout wins over the plain token draw.
                var stringLayoutSpec = demand.StringLayout;
                if (stringLayoutSpec is { IsComposable: true })
                {
                    return new StringLayoutDraw(StringLayoutBuilder.ForSpec(stringLayoutSpec));
                }

                return new StringTokenDraw(demand.MaxLength);
        }
    }

    /// <summary>Maps declared domain textual members into kind-canonical typed values.</summary>
    private static object[] ParseDomain(ValueKind kind, IReadOnlyList<string> domain, int? declaredBytes)
    {
        var values = new object[domain.Count];
        for (var index = 0; index < domain.Count; index++)
        {
            values[index] = ParseMember(kind, domain[index], declaredBytes);
        }

        return values;
    }

    /// <summary>
    /// Parses one domain member; a member that cannot be coerced into the
    /// carrier kind (a bare token under a numeric kind, a non-date under a date
    /// kind) falls back to that kind's deterministic default rather than failing
    /// the demand — a pick always reaches the enumerated value.
    /// </summary>
    private static object ParseMember(ValueKind kind, string member, int? declaredBytes)
    {
        switch (kind)
        {
            case ValueKind.Integer:
                // Parsing uses the invariant culture so a domain member reads the same on any
                // machine locale.
                return long.TryParse(member, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer)
                    ? integer
                    : KindDefault(kind);
            case ValueKind.Number:
                return double.TryParse(member, NumberStyles.Float, CultureInfo.InvariantCulture, out var real)
                    ? real
                    : KindDefault(kind);
            case ValueKind.Date:
                return DateTime.TryParse(member, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime)
                    ? DateOnly.FromDateTime(dateTime)
                    : KindDefault(kind);
            case ValueKind.DateTime:
                return DateTime.TryParse(
                    member,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal,
                    out var stamp)
                    ? stamp
                    : KindDefault(kind);
            case ValueKind.Time:
                return DateTimeText.TryParseTime(member, out var time) ? time : KindDefault(kind);
            case ValueKind.Boolean:
                return BooleanLiteral.TryParse(member, out var boolean) ? boolean : KindDefault(kind);
            case ValueKind.Binary:
                return ToLoadableHex(member, declaredBytes);
            case ValueKind.Xml:
                // A member that is not a well-formed XML fragment cannot be
                // returned as that value, so it falls back to the kind default.
                return XmlDocumentDraw.IsWellFormed(member) ? member : KindDefault(kind);
            default:
                // Text and Unknown members are returned verbatim.
                return member ?? string.Empty;
        }
    }

    /// <summary>
    /// Converts a declared/source binary member to the loadable hexadecimal the
    /// binary draw emits (see <see cref="ValueKindExtensions.Canonicalize"/>),
    /// bounded to the declared length so the value mapping trims to the visible
    /// width (FR-004).
    /// </summary>
    private static object ToLoadableHex(string member, int? declaredBytes)
    {
        // A null member is canonicalised as empty and then falls through to the single zero-byte
        // hex.
        var canonical = ValueKindExtensions.Canonicalize(ValueKind.Binary, member ?? string.Empty);
        if (canonical.Length == 0)
        {
            // A member that exists but carries no digits (all separators) is
            // the same undecodable case an empty member is.
            canonical = EmptyMemberHex;
        }

        // Each byte is two hex digits, so a 4-byte declaration keeps at most the first 8
        // characters; shorter members are kept as they are.
        if (declaredBytes is > 0 && canonical.Length > declaredBytes.Value * 2)
        {
            return canonical.Substring(0, declaredBytes.Value * 2);
        }

        return canonical;
    }

    /// <summary>The pinned per-kind default a non-conforming member falls back to.</summary>
    private static object KindDefault(ValueKind kind)
    {
        return kind switch
        {
            ValueKind.Integer => 0L,
            ValueKind.Number => 0d,
            ValueKind.Date => DefaultDateLow,
            ValueKind.DateTime => DefaultDateTimeLow,
            ValueKind.Time => DefaultTimeLow,
            ValueKind.Boolean => false,
            ValueKind.Xml => "<v/>",
            _ => string.Empty,
        };
    }

    /// <summary>
    /// True when the demand is a numeric partition key carried by a string
    /// column; supplies the NumericPartitionKeyDraw bounds: the integer bounds,
    /// with the upper bound clamped to the widest value the key's visible width
    /// represents.
    /// </summary>
    private static bool TryNumericStringBounds(ValueDemand demand, out (long Low, long High) bounds)
    {
        bounds = default;
        if (!demand.IsNumericPartitionKey)
        {
            return false;
        }

        var (low, high) = IntegerBounds(demand);
        // A width of 3 gives 999, so a declared high of 5000 on a three-character key becomes 999.
        if (WidestValueForWidth(demand.MaxLength) is { } maxWidthValue && high > maxWidthValue)
        {
            // The declared high can exceed the widest value the visible width
            // represents; clamp rather than fail, keeping at least one drawable
            // value.
            high = Math.Max(maxWidthValue, low);
        }

        bounds = (low, high);
        return true;
    }

    /// <summary>
    /// The widest non-negative integer a visible character width represents:
    /// 10^width - 1 for 1..18 declared characters, <c>null</c> (unbounded) for an
    /// unknown width or a width at or beyond the int64 boundary.
    /// </summary>
    private static long? WidestValueForWidth(int? width)
    {
        // 10^19 would exceed long.MaxValue, so widths above 18 and unknown widths leave the high
        // bound unclamped.
        if (width is null or <= 0 or > 18)
        {
            return null;
        }

        return (long)Math.Pow(10, width.Value) - 1;
    }

    /// <summary>
    /// Assembles two-ended range bounds from optional declared low/high. A
    /// missing member takes its side's documented default, widened toward the
    /// other side so an individually-optional declaration can never assemble an
    /// empty range; a fully empty range falls back to the documented defaults.
    /// </summary>
    private static (T Low, T High) ResolveOneSidedBounds<T>(
        bool hasLow, T low,
        bool hasHigh, T high,
        T defaultLow,
        T defaultHigh)
        where T : IComparable<T>
    {
        if (!hasLow)
        {
            // With only a high of -5 declared, low becomes -5 rather than the default 0, so the
            // range stays non-empty.
            low = hasHigh && high.CompareTo(defaultLow) < 0 ? high : defaultLow;
        }

        if (!hasHigh)
        {
            // With only a low of 2000000 declared, high becomes 2000000 rather than the default
            // 1000000.
            high = hasLow && low.CompareTo(defaultHigh) > 0 ? low : defaultHigh;
        }

        // Only two declared bounds in the wrong order can reach here; the whole declaration is
        // then dropped for the defaults.
        if (low.CompareTo(high) > 0)
        {
            (low, high) = (defaultLow, defaultHigh);
        }

        return (low, high);
    }

    /// <summary>
    /// Resolves the integer interval: declared low/high (textual, parsed to
    /// int64) override the documented defaults; a missing member takes its
    /// side's default (widened toward the other side), and a fully empty range
    /// falls back to the documented defaults.
    /// </summary>
    private static (long Low, long High) IntegerBounds(ValueDemand demand)
    {
        var lowParsed = long.TryParse(demand.RangeLow, NumberStyles.Integer, CultureInfo.InvariantCulture, out var low);
        var highParsed = long.TryParse(demand.RangeHigh, NumberStyles.Integer, CultureInfo.InvariantCulture, out var high);
        (low, high) = ResolveOneSidedBounds(lowParsed, low, highParsed, high, DefaultIntegerLow, DefaultIntegerHigh);

        // Neither declared bound survived: the storage interval itself (FR-042)
        // becomes the sampling interval. Applied only with no declared bound,
        // so a declared range never widens past the declaration.
        if (!lowParsed && !highParsed)
        {
            // When the type's storage interval lies wholly above the default range, a window of
            // DefaultIntegerHigh values is taken from the type's low edge; the mirror case takes
            // it below the type's high edge.
            if (demand.RangeTypeLow is { } typeLow && typeLow > high)
            {
                (low, high) = (typeLow, typeLow + DefaultIntegerHigh);
            }
            else if (demand.RangeTypeHigh is { } typeHigh && typeHigh < low)
            {
                (low, high) = (typeHigh - DefaultIntegerHigh, typeHigh);
            }
        }

        // Clamp to the storage interval of the type.
        low = Math.Max(low, demand.RangeTypeLow ?? long.MinValue);
        // The clamp to the type interval runs after the defaults so a declared range wider than
        // the type is cut to the storage interval.
        high = Math.Min(high, demand.RangeTypeHigh ?? long.MaxValue);

        // A DERIVED digit-count magnitude clamps symmetrically after the
        // assembly above.
        if (demand.UseDerivedMagnitudeHigh is { } derivedHigh)
        {
            // The derived magnitude is applied as a symmetric bound, so it also raises a negative
            // low to minus the magnitude.
            low = Math.Max(low, -derivedHigh);
            high = Math.Min(high, derivedHigh);
        }

        // A degenerate cross-clamp (no overlap) collapses to the high edge
        // rather than drawing outside the interval.
        if (low > high)
        {
            // When the clamps leave no overlap, both ends become the high edge and every row draws
            // that one value.
            low = high;
        }

        return (low, high);
    }

    private static (double Low, double High) NumberBounds(ValueDemand demand)
    {
        var lowParsed = double.TryParse(demand.RangeLow, NumberStyles.Float, CultureInfo.InvariantCulture, out var low);
        var highParsed = double.TryParse(demand.RangeHigh, NumberStyles.Float, CultureInfo.InvariantCulture, out var high);
        (low, high) = ResolveOneSidedBounds(lowParsed, low, highParsed, high, DefaultNumberLow, DefaultNumberHigh);

        if (demand.Precision is > 0)
        {
            // Clamp the range to the declared precision so a demand that cannot
            // ever receive a wider value never draws one: the largest value a
            // (Precision, Scale) slot can hold is
            // 10^(Precision - Scale) - 10^(-Scale) (TPC-DS aggregate money columns
            // are decimal(p,2): 10^(p-2) - 10^(-2)).
            var scale = demand.Scale ?? 0;
            // For decimal(7,2) this is 10^5 - 10^-2 = 99999.99.
            var maxMagnitude = Math.Pow(10, demand.Precision.Value - scale) - Math.Pow(10, -scale);
            low = Math.Max(low, -maxMagnitude);
            high = Math.Min(high, maxMagnitude);
        }

        // The type-level stored range arrives unscaled; divided by 10^Scale it
        // bounds the decimal carrier. Applied only when both ends are known.
        if (demand.RangeTypeLow is { } typeLow && demand.RangeTypeHigh is { } typeHigh)
        {
            // For scale 2, a type range of -99999 to 99999 bounds the value to -999.99 to 999.99.
            var typeDivisor = Math.Pow(10, demand.Scale ?? 0);
            low = Math.Max(low, typeLow / typeDivisor);
            high = Math.Min(high, typeHigh / typeDivisor);
        }

        // The derived digit-count magnitude arrives unscaled as well and is
        // divided by 10^Scale before it clamps.
        if (demand.UseDerivedMagnitudeHigh is { } derivedHigh)
        {
            var divisor = Math.Pow(10, demand.Scale ?? 0);
            var derivedBound = derivedHigh / divisor;
            low = Math.Max(low, -derivedBound);
            high = Math.Min(high, derivedBound);
        }

        if (low > high)
        {
            // As with integers, an empty range collapses to the high edge instead of failing.
            low = high;
        }

        return (low, high);
    }

    private static (DateOnly Low, DateOnly High) DateBounds(ValueDemand demand)
    {
        var lowParsed = DateOnly.TryParse(demand.RangeLow, CultureInfo.InvariantCulture, DateTimeStyles.None, out var low);
        var highParsed = DateOnly.TryParse(demand.RangeHigh, CultureInfo.InvariantCulture, DateTimeStyles.None, out var high);
        // Dates do not take the type or magnitude clamps; only the declared or default window
        // bounds them.
        return ResolveOneSidedBounds(
            lowParsed, low,
            highParsed, high,
            DefaultDateLow,
            DefaultDateHigh);
    }

    private static (DateTime Low, DateTime High) DateTimeBounds(ValueDemand demand)
    {
        var lowParsed = DateTime.TryParse(
            demand.RangeLow,
            CultureInfo.InvariantCulture,
            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal,
            out var low);
        var highParsed = DateTime.TryParse(
            demand.RangeHigh,
            CultureInfo.InvariantCulture,
            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal,
            out var high);
        // The same UTC reading as in ParseMember keeps domain members and range bounds comparable.
        return ResolveOneSidedBounds(
            lowParsed, low,
            highParsed, high,
            DefaultDateTimeLow,
            DefaultDateTimeHigh);
    }

    private static (TimeOnly Low, TimeOnly High) TimeBounds(ValueDemand demand)
    {
        // Times parse through the same helper as time domain members, so both accept the same
        // text.
        var lowParsed = DateTimeText.TryParseTime(demand.RangeLow, out var low);
        var highParsed = DateTimeText.TryParseTime(demand.RangeHigh, out var high);
        return ResolveOneSidedBounds(
            lowParsed, low,
            highParsed, high,
            DefaultTimeLow,
            DefaultTimeHigh);
    }
}
