using System.Globalization;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Adopts the source SQL's own typing of a string column as its generated type: an integer or numeric usage types
/// it INTEGER, bounded by the usage's range and the column's printable width; a date usage types it DATE or
/// TIMESTAMP. An SSIS DT_ cast is not adopted as a date and gives no integer range.
/// </summary>
internal sealed partial class UsedTypeAdopter
{
    /// <summary>
    /// 18 nines is the widest all-nines value that fits in a long, whose limit has 19 digits.
    /// </summary>
    private const int MaxLongDigits = 18;
    private const int DefaultDecimalPrecision = 18;
    /// <summary>
    /// Only the whole part of the type's limit is kept; the fractional digits are dropped.
    /// </summary>
    private const long SmallMoneyWhole = 214748L;          // 214748.3647 → [-214748, 214748]
    private const long MoneyWhole = 922337203685477L;      // 922337203685477.5808 → the int64 limit

    private const string DateOnlyTarget = "DATE";
    private const string EtlCastPrefix = "DT_";             // SSIS types: DT_I8, DT_DATE, ...

    /// <summary>
    /// Adopts the column's source-side integer or date usage as its generated type; a column that is not a plain
    /// string, or has no such usage, is returned unchanged.
    /// </summary>
    internal ColumnState Adopt(ColumnState column, ArtifactUsedType? usedType)
    {
        // A column that already carries an enum, a check or a string layout keeps its text type,
        // so that constraint is not lost.
        if (column is null || !column.IsString || column.IsBinary || column.Enum is not null
            || column.Check is not null || column.StringLayout is not null)
        {
            return column;
        }

        // Integer adoption takes precedence over a date usage on the same column.
        if (usedType is { IsNumber: true } or { IsInteger: true })
        {
            return AdoptInteger(column, usedType);
        }

        return usedType is { IsDate: true } and { } dateUsage && !IsEtlCast(dateUsage)
            ? AdoptDate(column, dateUsage)
            : column;
    }

    /// <summary>Whether the usage is an SSIS DT_ cast.</summary>
    private static bool IsEtlCast(ArtifactUsedType usedType) =>
        usedType.CastType?.StartsWith(EtlCastPrefix, StringComparison.OrdinalIgnoreCase) ?? false;

    private static ColumnState AdoptInteger(ColumnState column, ArtifactUsedType usedType)
    {
        // Example: usage DECIMAL(5,0) gives [-99999, 99999], and width 4 prints [-999, 9999], so
        // the intersection is [-999, 9999].
        var range = Intersect(TargetRange(usedType), PrintableRange(column.Precision));
        var adopted = column with
        {
            IsString = false,
            IsInteger = true,
            IsNumber = true,
            Precision = null,
            Scale = null,
            RetypedTextWidth = IndexKeyBudget.DeclaredWidth(column),
            IntegerLow = range?.Low,
            IntegerHigh = range?.High,
            SemanticType = IsYear(column.SemanticType) ? column.SemanticType : null
        };
        return adopted;
    }

    private static ColumnState AdoptDate(ColumnState column, ArtifactUsedType usedType)
    {
        var declaredWidth = IndexKeyBudget.DeclaredWidth(column);
        // A rendered date needs 10 characters, as in 2000-01-31; a null width passes this check.
        if (declaredWidth is < 10)
        {
            return column;          // too narrow to hold a rendered date
        }

        return column with
        {
            IsString = false,
            IsDate = true,
            // A non-DATE usage keeps a clock when the column is wide enough for a rendered timestamp, or has no declared width.
            IsDatetime = !string.Equals(usedType.Type, DateOnlyTarget, StringComparison.OrdinalIgnoreCase)
                && declaredWidth is null or >= 19,
            Precision = null,
            Scale = null,
            RetypedTextWidth = declaredWidth,
            SemanticType = null
        };
    }

    /// <summary>The range the usage admits: its own integer bounds, else the whole-number range of a MONEY, SMALLMONEY or DECIMAL type; none for an SSIS DT_ cast.</summary>
    private static (long Low, long High)? TargetRange(ArtifactUsedType usedType)
    {
        // Explicit bounds on the usage take precedence over any bounds derived from its type.
        if (usedType?.IntegerLow is { } cast && usedType.IntegerHigh is { } castHigh)
        {
            return (cast, castHigh);
        }

        if (IsEtlCast(usedType))
        {
            return null;            // an SSIS DT_ cast gives no range
        }

        return usedType.Type?.ToUpperInvariant() switch
        {
            "SMALLMONEY" => (-SmallMoneyWhole, SmallMoneyWhole),
            "MONEY" => (-MoneyWhole, MoneyWhole),
            "DECIMAL" or "DEC" or "NUMERIC" => DecimalWholeRange(usedType.Expression),
            _ => null
        };
    }

    private static (long Low, long High)? DecimalWholeRange(string? expression)
    {
        var declaration = expression is not null ? DecimalDeclaration().Match(expression) : Match.Empty;
        // A missing or unmatched declaration falls back to precision 18 and scale 0.
        var precision = declaration.Success ? int.Parse(declaration.Groups["precision"].Value, CultureInfo.InvariantCulture) : DefaultDecimalPrecision;
        var scale = declaration.Groups["scale"].Success ? int.Parse(declaration.Groups["scale"].Value, CultureInfo.InvariantCulture) : 0;
        // Example: DECIMAL(10,4) leaves 6 whole digits, giving ±999999; a scale above the
        // precision gives 0 digits, so the range is [0, 0].
        var whole = Math.Max(precision - scale, 0);
        // More whole digits than a long can hold gives no range rather than an overflow.
        return whole <= MaxLongDigits ? (-AllNines(whole), AllNines(whole)) : null;
    }

    [GeneratedRegex(@"\b(?:DECIMAL|DEC|NUMERIC)\s*\(\s*(?<precision>\d+)\s*(?:,\s*(?<scale>\d+)\s*)?\)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex DecimalDeclaration();

    private static bool IsYear(string? semanticType) =>
        string.Equals(semanticType, "year", StringComparison.OrdinalIgnoreCase);

    /// <summary>The whole-number range a string of the given width can print.</summary>
    private static (long Low, long High)? PrintableRange(int? width) =>
        width is >= 1 and <= MaxLongDigits ? (-AllNines(width.Value - 1), AllNines(width.Value)) : null;

    /// <summary>
    /// A missing side leaves the other side as the result; disjoint ranges can yield Low &gt; High.
    /// </summary>
    private static (long Low, long High)? Intersect((long, long)? first, (long, long)? second) => (first, second) switch
    {
        (null, _) => second,
        (_, null) => first,
        ({ } one, { } two) => (Math.Max(one.Item1, two.Item1), Math.Min(one.Item2, two.Item2))
    };

    private static long AllNines(int digits)
    {
        var value = 0L;
        for (var position = 0; position < digits; position++)
        {
            // Example: 3 digits gives 9, 99, 999; 0 digits gives 0.
            value = value * 10 + 9;
        }
        return value;
    }
}
