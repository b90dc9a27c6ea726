using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// One class's literal contribution — the concrete data value kinds, width, numeric bounds and members that
/// constrain a key class, together with the predicate-derived emptiness markers.
/// </summary>
internal sealed record KeyClassFacet(
    bool HasString,
    bool HasNumber,
    bool HasDate,
    bool HasBoolean,
    bool HasOther,
    int? MinWidth,
    long? Low,
    long? High,
    IReadOnlyList<string>? Enum,
    bool EnumConflict,
    // Set when a predicate compares the class's values after trimming them.
    bool TrimsValues = false,
    // Set when the class holds a comparison literal that is padded to the column's width.
    bool HoldsPaddedLiteral = false)
{
    private const int MaxDecimalDigits = 18;
    private const int DateWidth = 10;

    /// <summary>Derived from the column's typed attributes plus its declared (not inferred) member list.
    /// A column with no typed attribute is classified as another kind.</summary>
    public static KeyClassFacet Of(ColumnState column)
    {
        bool hasBoolean = column.IsBoolean;
        // Kinds are exclusive in priority order boolean, date, number, string, so exactly one flag
        // or HasOther ends up set.
        bool hasDate = !hasBoolean && column.IsDate;
        bool hasNumber = !hasBoolean && !hasDate && (column.IsInteger || column.IsNumber);
        // A binary column is never a string kind even when IsString is set; it falls through to
        // HasOther.
        bool hasString = !hasBoolean && !hasDate && !hasNumber && column.IsString && !column.IsBinary;
        bool hasOther = !hasBoolean && !hasDate && !hasNumber && !hasString;
        int? minWidth = hasString ? IndexKeyBudget.DeclaredWidth(column) : null;
        (long? low, long? high) = hasNumber ? NumericBounds(column) : (null, null);
        // Inferred member lists are dropped so only declared members narrow the class.
        IReadOnlyList<string>? enumeration = column.Enum is { Count: > 0 } declaredEnum && !column.EnumInferred ? declaredEnum : null;
        return new KeyClassFacet(hasString, hasNumber, hasDate, hasBoolean, hasOther, minWidth, low, high, enumeration, false);
    }

    /// <summary>A concrete class value can serve the key only when the facet is non-conflicting and its kinds,
    /// width and bounds admit at least one value.</summary>
    public bool IsLoadable
    {
        get
        {
            // A trimming class cannot be satisfied when it also holds a padded literal or when one of its members
            // carries edge whitespace.
            if (HasOther || EnumConflict
                || TrimsValues && (HoldsPaddedLiteral || (Enum?.Any(EtlKeyExpression.HasEdgeWhitespace) ?? false)))
            {
                return false;
            }

            if (HasBoolean)
            {
                // A boolean class loads only when no other concrete kind has been merged into it.
                return !HasString && !HasNumber && !HasDate;
            }

            if (HasDate)
            {
                // A date shares a class with a string only if the string width fits the date's 10
                // characters; for example width 8 fails while width 10 or no width passes.
                return !HasNumber && (!HasString || !MinWidth.HasValue || MinWidth.Value >= DateWidth);
            }

            if (HasNumber)
            {
                (long low, long high) = EffectiveIntegerBounds();
                // Low above high means the merged bounds admit no integer, for example 5..3.
                return low <= high;
            }

            // A string class with declared width zero admits no value.
            return !MinWidth.HasValue || MinWidth.Value > 0;
        }
    }

    /// <summary>
    /// Combines two facets of one class: kinds, conflicts and markers accumulate, while numeric bounds, declared
    /// widths and members narrow to what both admit.
    /// </summary>
    public KeyClassFacet Merge(KeyClassFacet other)
    {
        IReadOnlyList<string>? members;
        // A missing member list means unconstrained, so the other side's list is taken as is; two
        // lists narrow to their ordinal intersection, which may be empty.
        if (Enum is null || other.Enum is null)
        {
            members = Enum ?? other.Enum;
        }
        else
        {
            members = Enum.Intersect(other.Enum, StringComparer.Ordinal).ToList();
        }

        KeyClassFacet merged = new(
            HasString || other.HasString,
            HasNumber || other.HasNumber,
            HasDate || other.HasDate,
            HasBoolean || other.HasBoolean,
            HasOther || other.HasOther,
            ForeignKeyPlan.MinWidth(MinWidth, other.MinWidth),
            Max(Low, other.Low),
            Min(High, other.High),
            members,
            EnumConflict || other.EnumConflict,
            TrimsValues || other.TrimsValues,
            HoldsPaddedLiteral || other.HoldsPaddedLiteral);
        // The intersection is filtered against the merged shape, so a merge can turn a non-empty
        // list into a conflict.
        return merged.WithLoadableEnum();
    }

    /// <summary>Sticky assignment of predicate-derived emptiness markers to a column's class.</summary>
    public KeyClassFacet Marked(ClassMarks marks) => this with
    {
        TrimsValues = TrimsValues || marks.Trims,
        HoldsPaddedLiteral = HoldsPaddedLiteral || marks.PaddedLiteral,
    };

    /// <summary>A member list keeps only members the class's shape can load; a list with no loadable member
    /// is a conflict.</summary>
    private KeyClassFacet WithLoadableEnum()
    {
        if (Enum is null)
        {
            return this;
        }

        // The name is irrelevant here; only the shape is used to test members.
        KeyUniverseClassState shape = ToClassState(string.Empty);
        IReadOnlyList<string> loadable = [.. Enum.Where(member => KeyUniverseIndex.IsLoadableMember(shape, member))];
        // An empty loadable list sets the conflict flag, which then blocks IsLoadable.
        return this with { Enum = loadable, EnumConflict = EnumConflict || loadable.Count == 0 };
    }

    /// <summary>The class's shape — its value kind, width, integer range and members — under the given name.</summary>
    public KeyUniverseClassState ToClassState(string name)
    {
        // Kind follows the same priority as Of: boolean over date over number, with everything
        // else treated as string.
        ValueKind kind = HasBoolean ? ValueKind.Boolean
            : HasDate ? ValueKind.Date
            : HasNumber ? ValueKind.Integer
            : ValueKind.String;
        long? rangeLow = null;
        long? rangeHigh = null;
        if (kind == ValueKind.Integer)
        {
            (long low, long high) = EffectiveIntegerBounds();
            // Unbounded sides are reported as null rather than as the long extremes.
            rangeLow = low != long.MinValue ? low : null;
            rangeHigh = high != long.MaxValue ? high : null;
        }

        return new KeyUniverseClassState
        {
            Name = name,
            Kind = kind,
            MaxLength = MinWidth,
            IntegerLow = rangeLow,
            IntegerHigh = rangeHigh,
            Enum = Enum,
        };
    }

    /// <summary>The facet's numeric bounds, tightened for an alphanumeric class: its values are non-negative and
    /// its declared width caps the magnitude.</summary>
    private (long Low, long High) EffectiveIntegerBounds()
    {
        long low = Low ?? long.MinValue;
        long high = High ?? long.MaxValue;
        if (HasString)
        {
            // A string class also holding numbers keeps only non-negative values.
            low = Math.Max(low, 0);
            // Widths above 18 digits are not applied, keeping Pow10 within long range; width 3
            // caps high at 999.
            if (MinWidth is { } width && width <= MaxDecimalDigits)
            {
                high = Math.Min(high, Pow10(width) - 1);
            }
        }

        return (low, high);
    }

    private static (long? Low, long? High) NumericBounds(ColumnState column)
    {
        // Explicit integer bounds take precedence over precision and scale, even when only one
        // side is set.
        if (column.IntegerLow.HasValue || column.IntegerHigh.HasValue)
        {
            return (column.IntegerLow, column.IntegerHigh);
        }

        if (column.Precision is { } precision && precision > 0)
        {
            // Precision 5 with scale 2 leaves 3 integral digits, giving bounds -999..999; zero or
            // negative integral digits give 0..0.
            int integralDigits = precision - (column.Scale ?? 0);
            // More than 18 integral digits leaves the column unbounded instead of overflowing
            // Pow10.
            if (integralDigits <= MaxDecimalDigits)
            {
                long bound = integralDigits <= 0 ? 0 : Pow10(integralDigits) - 1;
                return (-bound, bound);
            }
        }

        return (null, null);
    }

    private static long Pow10(int exponent)
    {
        long result = 1;
        for (int digit = 0; digit < exponent; digit++)
        {
            result *= 10;
        }

        return result;
    }

    /// <summary>
    /// A null side means unbounded, so the other side wins; both null stays null.
    /// </summary>
    private static long? Max(long? a, long? b) => a.HasValue ? b.HasValue ? Math.Max(a.Value, b.Value) : a : b;
    private static long? Min(long? a, long? b) => a.HasValue ? b.HasValue ? Math.Min(a.Value, b.Value) : a : b;
}
