using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

namespace Snowflake.SnowConvert.Testbed;

/// <summary>
/// The scalar type a contract fact's recorded value belongs to.
///
/// Derived solely from <c>Clr_Type</c>, which is the lossless source: SQL Server has no
/// native boolean and the extractor re-spells <c>BIT</c> as each DBMS's native type,
/// so <c>Data_Type</c> on the destination-faced side cannot distinguish a boolean from a number.
/// </summary>
internal sealed record ClrFieldType(
    ClrFieldCategory Category,
    bool Nullable,
    long Low = long.MinValue,
    long High = long.MaxValue,
    ClrNumberType Number = ClrNumberType.Double,
    bool Offset = false)
{
    /// <summary>The width of <c>yyyy-MM-dd HH:mm:ss</c>, the narrowest honest datetime rendering.</summary>
    internal const int DateTimeWidth = 19;

    /// <summary>The width of <c>yyyy-MM-dd</c>, the narrowest datetime rendering.</summary>
    internal const int DateWidth = 10;

    /// <summary>The width of every boolean spelling the extractor records.</summary>
    private const int BooleanWidth = 5;

    private const string SingleSpelling = "float";

    private const string DecimalSpelling = "decimal";

    private const string DateTimeOffsetSpelling = "DateTimeOffset";

    private const string IsoDateTime = "yyyy-MM-dd'T'HH:mm:ss.FFFFFFF";

    private const string IsoDate = "yyyy-MM-dd";

    private const string IsoDateTimeOffset = "yyyy-MM-dd'T'HH:mm:ss.FFFFFFFzzz";

    /// <summary>
    /// Built once per process from the table below; keys are ordinal, so "Bool" or "Int32" does not
    /// parse.
    /// </summary>
    private static readonly Dictionary<string, ClrFieldType> Known = Spellings();

    /// <summary>
    /// Every <c>Clr_Type</c> spelling the extractor records, each scalar with its nullable form.
    /// Integers carry their type's range, <c>float</c> and <c>decimal</c> their number type, and
    /// text and object spellings are always nullable.
    /// </summary>
    private static Dictionary<string, ClrFieldType> Spellings()
    {
        (string Spelling, ClrFieldCategory Category, long Low, long High)[] scalars =
        [
            ("DateTime", ClrFieldCategory.DateTime, long.MinValue, long.MaxValue),
            (DateTimeOffsetSpelling, ClrFieldCategory.DateTime, long.MinValue, long.MaxValue),
            ("double", ClrFieldCategory.Number, long.MinValue, long.MaxValue),
            (SingleSpelling, ClrFieldCategory.Number, long.MinValue, long.MaxValue),
            (DecimalSpelling, ClrFieldCategory.Number, long.MinValue, long.MaxValue),
            ("bool", ClrFieldCategory.Boolean, long.MinValue, long.MaxValue),
            ("byte", ClrFieldCategory.Integer, byte.MinValue, byte.MaxValue),
            ("sbyte", ClrFieldCategory.Integer, sbyte.MinValue, sbyte.MaxValue),
            ("short", ClrFieldCategory.Integer, short.MinValue, short.MaxValue),
            ("ushort", ClrFieldCategory.Integer, ushort.MinValue, ushort.MaxValue),
            ("int", ClrFieldCategory.Integer, int.MinValue, int.MaxValue),
            ("uint", ClrFieldCategory.Integer, uint.MinValue, uint.MaxValue),
            ("long", ClrFieldCategory.Integer, long.MinValue, long.MaxValue),
            ("ulong", ClrFieldCategory.Integer, 0L, long.MaxValue),
        ];

        // Ordinal, case-sensitive keys: the spellings must match the extractor's text exactly,
        // after trimming.
        var spellings = new Dictionary<string, ClrFieldType>(StringComparer.Ordinal);
        foreach (var (spelling, category, low, high) in scalars)
        {
            // Only "float" and "decimal" get their own number type; every other spelling,
            // including non-number ones, carries Double, which is ignored outside the Number
            // category.
            var number = spelling switch
            {
                SingleSpelling => ClrNumberType.Single,
                DecimalSpelling => ClrNumberType.Decimal,
                _ => ClrNumberType.Double,
            };
            var offset = spelling == DateTimeOffsetSpelling;
            spellings[spelling] = new ClrFieldType(category, Nullable: false, low, high, number, offset);
            // Each scalar is registered twice, e.g. "int" and "int?", differing only in whether a
            // null rendering is accepted.
            spellings[spelling + "?"] = new ClrFieldType(category, Nullable: true, low, high, number, offset);
        }

        // Text and object spellings are nullable even without "?", and keep the full long range,
        // which Accepts never consults for text.
        foreach (var spelling in new[] { "string", "string?", "object", "object?" })
        {
            spellings[spelling] = new ClrFieldType(
                ClrFieldCategory.Text,
                Nullable: true,
                long.MinValue,
                long.MaxValue);
        }

        return spellings;
    }

    /// <summary>
    /// Width of the narrowest rendering honest for the category.
    ///
    /// Datetime's narrowest rendering is date-only; boolean is fixed at <c>false</c> (5) -- the only
    /// width a boolean declares -- so a <c>TRUE</c> truncation under a narrower char column surfaces.
    /// </summary>
    internal int NarrowestText =>
        Category switch
        {
            ClrFieldCategory.DateTime => DateWidth,
            ClrFieldCategory.Boolean => BooleanWidth,
            _ => 1,
        };

    /// <summary>Parse a <c>Clr_Type</c> spelling, tolerating surrounding whitespace.</summary>
    public static ClrFieldType? Parse(string? clrType)
    {
        if (clrType is null)
        {
            return null;
        }

        // Whitespace around the spelling is trimmed, so " int? " finds "int?"; an unknown spelling
        // yields null rather than a default type.
        return Known.TryGetValue(clrType.Trim(), out var fieldType) ? fieldType : null;
    }

    /// <summary>
    /// Whether the text spells a value of this type, the same way and with the same ranges the
    /// extractor recorded it. A null rendering is legal only where the type is nullable.
    /// </summary>
    public bool Accepts(string? text)
    {
        if (text is null)
        {
            // A null rendering is judged only by nullability, before any category parsing.
            return Nullable;
        }

        switch (Category)
        {
            case ClrFieldCategory.DateTime:
                return DateTime.TryParse(
                    text,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                    out _);
            case ClrFieldCategory.Integer:
                // Parsing through long then checking Low and High enforces the narrow type's
                // range, e.g. "256" fails for "byte" whose High is 255.
                return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer)
                    && integer >= Low
                    && integer <= High;
            case ClrFieldCategory.Number:
                return AcceptsNumber(text);
            case ClrFieldCategory.Boolean:
                return BooleanLiteral.TryParse(text, out _);
            default:
                // Text is never rejected by content.
                return true;
        }
    }

    /// <param name="text">a rendering <see cref="Accepts"/> already judged, so the alternatives below cannot fail</param>
    private JsonNode NumberJson(string text)
    {
        return Number switch
        {
            ClrNumberType.Single => float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture),
            ClrNumberType.Decimal => decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture),
            _ => double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture),
        };
    }

    /// <summary>
    /// Whether the text parses as this number type. A float or double must also be finite: a NaN or
    /// infinite value would carry no constraint, so it is not an accepted value.
    /// </summary>
    private bool AcceptsNumber(string text)
    {
        // Decimal has no NaN or infinity, so it needs no finiteness check.
        return Number switch
        {
            ClrNumberType.Single => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var single)
                && float.IsFinite(single),
            ClrNumberType.Decimal => decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _),
            // Also the fallback for a type that was not declared a number.
            _ => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
                && double.IsFinite(value),
        };
    }

    /// <summary>
    /// Emit JSON of the type the extractor recorded, from a rendering that <see cref="Accepts"/>.
    ///
    /// A datetime is re-rendered in ISO form: an offset type keeps its offset, and otherwise the
    /// text's length decides between the date-only form and the full instant. A number and a boolean
    /// are emitted unquoted. Anything that does not parse as that type is quoted verbatim rather than
    /// reinterpreted.
    /// </summary>
    public JsonNode ToJson(string text)
    {
        switch (Category)
        {
            case ClrFieldCategory.DateTime:
                if (Offset && DateTimeOffset.TryParse(
                        text,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeUniversal,
                        out var offsetDateTime))
                {
                    // Offset types keep their offset, e.g. "2024-01-02 03:04:05+02:00" renders
                    // with "+02:00"; a text that fails DateTimeOffset parsing falls through to the
                    // DateTime path.
                    return JsonValue.Create(offsetDateTime.ToString(IsoDateTimeOffset, CultureInfo.InvariantCulture));
                }

                if (DateTime.TryParse(
                        text,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                        out var dateTime))
                {
                    // Trimmed text of at most 10 characters, such as "2024-01-02", stays
                    // date-only; anything longer gets the full instant with up to seven trimmed
                    // fractional digits.
                    var format = text.Trim().Length > DateWidth ? IsoDateTime : IsoDate;
                    return JsonValue.Create(dateTime.ToString(format, CultureInfo.InvariantCulture));
                }

                break;

            case ClrFieldCategory.Integer:
                // No range check here; ToJson relies on Accepts having judged the text first.
                if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer))
                {
                    return JsonValue.Create(integer);
                }

                break;

            case ClrFieldCategory.Number:
                if (AcceptsNumber(text))
                {
                    return NumberJson(text);
                }

                break;
            case ClrFieldCategory.Boolean:
                if (BooleanLiteral.TryParse(text, out var boolean))
                {
                    return JsonValue.Create(boolean);
                }

                break;
        }

        // Every failed parse lands here, so the original text is emitted quoted rather than
        // dropped.
        return JsonValue.Create(text);
    }
}
