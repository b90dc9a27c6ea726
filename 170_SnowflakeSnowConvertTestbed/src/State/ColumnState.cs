using MessagePack;
using Snowflake.SnowConvert.Testbed.Generation;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>Immutable volume-generation profile of a single table column.</summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ColumnState
{
    /// <summary>
    /// Name and Type start non-null so a column built without them still satisfies the non-nullable
    /// declarations.
    /// </summary>
    public ColumnState()
    {
        Name = string.Empty;
        Type = string.Empty;
    }

    /// <summary>Column name as it appears in the table schema.</summary>
    [Key(0)]
    public string Name { get; init; }

    /// <summary>SQL data type name (e.g. <c>NUMBER(10,0)</c>, <c>VARCHAR(50)</c>).</summary>
    [Key(1)]
    public string Type { get; init; }

    /// <summary>Whether the column accepts <c>NULL</c> values.</summary>
    [Key(2)]
    public bool Nullable { get; init; }

    /// <summary>Whether every row must have a distinct value in this column.</summary>
    [Key(3)]
    public bool Unique { get; init; }

    /// <summary>Closed set of allowed literal values, or <c>null</c> when the column is unconstrained.</summary>
    [Key(4)]
    public IReadOnlyList<string>? Enum { get; init; }

    /// <summary>Fraction of generated rows that should be <c>NULL</c> for this column, or <c>null</c>
    /// when the generator default applies.</summary>
    [Key(5)]
    public double? NullFraction { get; init; }

    /// <summary>Numeric range declared or observed for this column, or <c>null</c>.</summary>
    [Key(6)]
    public RangeState? Range { get; init; }

    /// <summary>Partition period derived from observed partition load dates, or <c>null</c>.</summary>
    [Key(7)]
    public PeriodState? PartitionPeriod { get; init; }

    /// <summary>
    /// A CHECK-style predicate on this column the constraint analysis could not express as a range or a
    /// literal set — generated rows are filtered against it. <c>null</c> when no such predicate applies.
    /// </summary>
    [Key(8)]
    public string? CheckPredicate { get; init; }

    /// <summary>Whether the column holds integer values, from metadata or profiled observations.</summary>
    [Key(9)]
    public bool IsInteger { get; init; }

    /// <summary>Whether the column holds decimal numeric values, from metadata or profiled observations.</summary>
    [Key(10)]
    public bool IsNumber { get; init; }

    /// <summary>Whether this column is string-typed (<c>VARCHAR</c>, <c>CHAR</c>, <c>NVARCHAR</c>, <c>NCHAR</c>, or <c>TEXT</c>).</summary>
    [Key(11)]
    public bool IsString { get; init; }

    /// <summary>Whether this column is <c>DATE</c>-based.</summary>
    [Key(12)]
    public bool IsDate { get; init; }

    [Key(13)]
    public bool IsBoolean { get; init; }

    [Key(14)]
    public string? SemanticType { get; init; }

    [Key(15)]
    public CheckConstraintState? Check { get; init; }

    [Key(16)]
    public IReadOnlyList<string>? MustInclude { get; init; }

    [Key(17)]
    public bool InferredUnique { get; init; }

    [Key(18)]
    public bool EnumInferred { get; init; }

    [Key(19)]
    public int? Precision { get; init; }

    [Key(20)]
    public int? Scale { get; init; }

    [Key(21)]
    public long? IntegerLow { get; init; }

    [Key(22)]
    public long? IntegerHigh { get; init; }

    /// <summary>
    /// Both bounds must be present and the column must be an integer, otherwise this is null.
    /// </summary>
    [MessagePack.IgnoreMember]
    public (long Low, long High)? IntegerRange =>
        IsInteger && IntegerLow is { } low && IntegerHigh is { } high
            ? (low, high)
            : null;

    /// <summary>
    /// Profiled bounds take priority over the declared precision. Both ranges are in scaled units,
    /// meaning value × 10^Scale.
    /// </summary>
    [MessagePack.IgnoreMember]
    public (long Low, long High)? DecimalMagnitudeRange =>
        NumericTypeRange is { } declared
            ? declared
            : IsNumber && !IsInteger && Precision is { } p and > 0 and <= MaxLongPrecision
                ? DecimalTypeRange(p)
                : null;

    /// <summary>
    /// 10^19 would overflow a long, so precisions above 18 yield no range.
    /// </summary>
    private const int MaxLongPrecision = 18;

    /// <summary>
    /// The integer range is checked first and always uses scale 0. The decimal range carries Scale
    /// so callers can read its bounds as scaled units. Null means no numeric key domain is known.
    /// </summary>
    public NumericKeyDomain? GetNumericDomain() => this switch
    {
        { IntegerRange: { } integer } => new NumericKeyDomain(integer.Low, integer.High, 0),
        { DecimalMagnitudeRange: { } decimalRange } => new NumericKeyDomain(
            decimalRange.Low,
            decimalRange.High,
            Scale ?? 0),
        _ => null
    };

    /// <summary>
    /// The result is the largest magnitude with the given number of digits. For precision 3 it is
    /// (-999, 999).
    /// </summary>
    private static (long Low, long High) DecimalTypeRange(int precision)
    {
        var magnitude = 1L;
        for (var i = 0; i < precision; i++)
        {
            magnitude *= 10;
        }

        // Subtracting 1 turns 10^p into the largest p-digit value, so the loop result 1000 becomes
        // 999.
        magnitude--;
        return (-magnitude, magnitude);
    }

    [Key(23)]
    public bool IsBinary { get; init; }

    [Key(24)]
    public bool IsIdentity { get; init; }

    [Key(25)]
    public int? KeyByteWidth { get; init; }

    [Key(26)]
    public StringLayoutState? StringLayout { get; init; }

    [Key(27)]
    public bool IsEtlComputed { get; init; }

    [Key(28)]
    public bool HasDefault { get; init; }

    [Key(29)]
    public long? UseDerivedMagnitudeHigh { get; init; }

    [Key(30)]
    public bool IsDatetime { get; init; }

    /// <summary>
    /// A time column is a date-based column that is not a datetime and whose Type names a
    /// time-of-day type.
    /// </summary>
    [MessagePack.IgnoreMember]
    public bool IsTime => IsDate && !IsDatetime && DateTimeText.IsTimeOfDayType(Type);

    [Key(31)]
    public bool? CaseInsensitive { get; init; }

    /// <summary>
    /// Saved state depends on the key numbers, not on declaration order. Keys are not sequential
    /// here, so a new member needs an unused number, and existing numbers must not be changed.
    /// </summary>
    [Key(34)]
    public bool EtlKeyed { get; init; }

    [Key(39)]
    public bool WorkloadKeyed { get; init; }

    /// <summary>Replacement text emitted in place of a <c>DEFAULT</c>-keyword INSERT value.</summary>
    [Key(32)]
    public string? DefaultValue { get; init; }

    [Key(33)]
    public IReadOnlyList<string>? ClosedLiteralDomain { get; init; }

    /// <summary>
    /// An empty Enum list counts as absent and falls back to ClosedLiteralDomain.
    /// </summary>
    [MessagePack.IgnoreMember]
    internal IReadOnlyList<string>? EffectiveEnum =>
        Enum is { Count: > 0 } ? Enum : ClosedLiteralDomain;

    [Key(35)]
    public bool? IsComputed { get; init; }

    [Key(36)]
    public string? ComputedExpression { get; init; }

    [Key(37)]
    public IReadOnlyList<string>? ComputedInputs { get; init; }

    [Key(38)]
    public bool? ComputedCallsFunction { get; init; }

    [Key(40)]
    public int? RowByteWidth { get; init; }

    [Key(41)]
    public bool? RowByteFixed { get; init; }

    [Key(42)]
    public int? RetypedTextWidth { get; init; }

    [Key(43)]
    public ColumnDerivationState? Derivation { get; init; }

    [Key(44)]
    public string? AnswerClrType { get; init; }

    [Key(45)]
    public ExprState? ComputedValue { get; init; }

    [Key(46)]
    public string? NumericLow { get; init; }

    [Key(47)]
    public string? NumericHigh { get; init; }

    [Key(48)]
    public bool? IsXml { get; init; }

    [MessagePack.IgnoreMember]
    public (long Low, long High)? NumericTypeRange => this is
    {
        // Only non-integer numerics use the profiled bounds. Both NumericLow and NumericHigh must
        // convert, or no range is produced.
        IsNumber: true,
        IsInteger: false
    } && ToScaledUnits(NumericLow, Scale ?? 0) is { } low &&
    ToScaledUnits(NumericHigh, Scale ?? 0) is { } high
        ? (low, high)
        : null;

    /// <summary> Parse a numeric literal expression to its value in SCALED units
    /// (value × 10^scale).
    /// Null for a literal that is not plain numeric text or does not fit a long.</summary>
    private static long? ToScaledUnits(string? text, int scale)
    {
        // NumberStyles.Float accepts a sign, a decimal point and an exponent, and the invariant
        // culture fixes '.' as the decimal separator. Null, empty or unparsable text gives null.
        if (!decimal.TryParse(text,
                System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture,
                out var value))
        {
            return null;
        }

        for (var i = 0; i < scale; i++)
        {
            // Bail out once the value leaves the long range so further multiplying by 10 never has
            // to overflow decimal.
            if (value is < long.MinValue or > long.MaxValue)
            {
                return null;
            }

            value *= 10;
        }

        // The result must be a whole number of scaled units. For example, "12.34" at scale 2 gives
        // 1234, while "1.234" at scale 2 gives 123.4 and returns null.
        return value is >= long.MinValue and <= long.MaxValue && value == decimal.Truncate(value)
            ? (long)value
            : null;
    }
}
