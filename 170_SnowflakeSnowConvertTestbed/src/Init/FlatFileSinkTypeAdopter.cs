using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Gives a column scraped from a flat file the type its destinations declare.
/// The column is patched to the single kind of value all destinations agree
/// on. The patch is bounded so that the printed values fit the file's fixed
/// width. When they cannot fit, the column keeps the string type.
/// </summary>
internal sealed class FlatFileSinkTypeAdopter
{
    /// <summary>
    /// The ledger entry marking a file that adopted its destinations' single
    /// type.
    /// </summary>
    internal const string AdoptedPhrase = "takes its destination's type";

    /// <summary>
    /// The ledger entry marking a file whose destinations declare several
    /// types.
    /// </summary>
    internal const string ConflictPhrase = "destinations disagree on its type";

    /// <summary>
    /// The ledger entry marking a file too narrow to print its destinations'
    /// type, so its column keeps the string type.
    /// </summary>
    internal const string TooNarrowPhrase = "too narrow to print its destination's type";

    /// <summary>
    /// The most digits whose all-nines value still fits a <c>long</c>.
    /// </summary>
    private const int MaxLongDigits = 18;

    /// <summary>
    /// Whether the column's own declared type is one the adopter can print, rather than a string or
    /// binary kind.
    /// </summary>
    internal bool HoldsTypedValues(ColumnState column)
    {
        return ColumnDemandBuilder.Classify(column) is ValueKind.Integer
                       or ValueKind.Number
                       or ValueKind.Date
                       or ValueKind.Boolean
                       or ValueKind.DateTime
                       or ValueKind.Time;
    }

    /// <summary>
    /// The narrowest destination when every destination declares the same
    /// kind of value, or none.
    /// </summary>
    internal TypedSink? AgreedSink(IReadOnlyList<TypedSink> sinks)
    {
        // An empty list, or destinations that classify to two or more kinds, give no agreed type.
        if (sinks.Count <= 0 || sinks.Select(sink => ColumnDemandBuilder.Classify(sink.Column)).Distinct().Count() != 1)
        {
            return null;
        }

        // The narrowest destination decides.
        return sinks.MinBy(sink => Breadth(sink.Column));
    }

    /// <summary>
    /// The patch adopting <paramref name="sink"/> as the column's type, or
    /// null when the file's fixed width cannot hold the type's printed text.
    /// For a decimal the precision is reduced instead, then the scale; a width
    /// the narrowest text cannot fit keeps the string type.
    /// </summary>
    internal ColumnState? Adopt(ColumnState fileColumn, ColumnState sink, int? fileWidth)
    {
        // A zero or negative width counts as no width, so every type fits.
        var width = fileWidth is > 0 ? fileWidth : null;
        // The adopted column is never nullable and drops any string layout and semantic type,
        // since the file now carries typed values.
        var adopted = fileColumn with
        {
            Nullable = false,
            NullFraction = SpecDefaults.InitialNullFraction(nullable: false, fileColumn.HasDefault),
            Type = sink.Type,
            IsString = false,
            IsBinary = false,
            IsInteger = sink.IsInteger,
            IsNumber = sink.IsNumber,
            IsDate = sink.IsDate,
            IsDatetime = sink.IsDatetime,
            IsBoolean = sink.IsBoolean,
            Precision = sink.Precision,
            Scale = sink.Scale,
            IntegerLow = sink.IntegerLow,
            IntegerHigh = sink.IntegerHigh,
            SemanticType = null,
            StringLayout = null
        };

        // Any kind not listed below, such as a string, gives null and keeps the string type.
        return ColumnDemandBuilder.Classify(sink) switch
        {
            ValueKind.Integer => BoundIntegerDigits(adopted, width),
            ValueKind.Number => BoundDecimalPrecision(adopted, width),
            ValueKind.DateTime => FitsOrNull(adopted, width, DatetimePrintedWidth),
            ValueKind.Date => FitsOrNull(adopted, width, DatePrintedWidth),
            ValueKind.Time => FitsOrNull(adopted, width, TimePrintedWidth),
            ValueKind.Boolean => FitsOrNull(adopted, width, BooleanPrintedWidth),
            _ => null
        };
    }

    /// <summary>
    /// Whether the file prints a value of the column's own declared type.
    /// </summary>
    internal bool Prints(ColumnState sink, int? fileWidth)
    {
        // Adopting a column onto itself tests only whether its own type fits the width.
        return Adopt(sink, sink, fileWidth) is not null;
    }

    private static ColumnState? FitsOrNull(ColumnState column, int? width, int printedWidth)
        => width is null || width.Value >= printedWidth ? column : null;

    /// <summary>
    /// How wide a destination is. With both seeded bounds it is their span.
    /// Otherwise a non-integer's precision is used. A destination of unknown
    /// breadth sorts last.
    /// </summary>
    private static decimal Breadth(ColumnState? column)
        => column is { IntegerLow: { } low, IntegerHigh: { } high }
            ? (decimal)high - low
            : column is { IsInteger: false, Precision: { } precision }
                ? precision
                : decimal.MaxValue;

    private static ColumnState? BoundIntegerDigits(ColumnState column, int? width)
    {
        // With no width, or one wider than a long's all-nines digits and a sign, no bound is
        // imposed; a single missing bound clears both so only a full pair is kept.
        if (width is not { } characters || characters > MaxLongDigits + 1)
        {
            return column.IntegerLow is null || column.IntegerHigh is null
                ? column with { IntegerLow = null, IntegerHigh = null }
                : column;
        }

        // The sign takes one character, so negatives get one digit fewer: a width of 3 gives the
        // range -99 to 999.
        var low = Math.Max(column.IntegerLow ?? long.MinValue, -AllNines(characters - 1));
        var high = characters > MaxLongDigits
            ? column.IntegerHigh ?? long.MaxValue
            : Math.Min(column.IntegerHigh ?? long.MaxValue, AllNines(characters));
        // When the declared range lies wholly outside what the width prints, the column keeps the
        // string type.
        return low > high ? null : column with { IntegerLow = low, IntegerHigh = high };
    }

    /// <summary>
    /// Reduces the declared precision until the signed printed text fits the
    /// width, and then the scale. It keeps the string type (null) when not even
    /// a single digit fits.
    /// </summary>
    private static ColumnState? BoundDecimalPrecision(ColumnState column, int? width)
    {
        if (width is not { } characters || column.Precision is not { } declaredPrecision)
        {
            return column;
        }

        // The scale never exceeds the precision, and a missing scale counts as zero.
        var scale = Math.Min(column.Scale ?? 0, declaredPrecision);
        if (PrintedWidth(declaredPrecision, scale) <= characters)
        {
            return column;
        }

        // The width less one for the sign and, with a scale, the fraction and its point: width 8
        // with scale 2 leaves 8 - 1 - 3 = 4 integer digits.
        var integerDigits = characters - 1 - (scale > 0 ? scale + 1 : 0);
        if (integerDigits >= 1)
        {
            return column with { Precision = integerDigits + scale, Scale = scale };
        }

        // Too narrow for the scale: keep one integer digit and cut the scale, costing the sign,
        // that digit and the point, so width 5 gives precision 3, scale 2.
        var reducedScale = characters - 3;
        // Width 2 or 3 still holds a sign and whole digits; width 1 or less holds none.
        return reducedScale >= 1
            ? column with { Precision = 1 + reducedScale, Scale = reducedScale }
            : characters >= 2
                ? column with { Precision = characters - 1, Scale = 0 }
                : null;
    }

    /// <summary>
    /// The length of the text the stringifier writes for a value.
    /// </summary>
    private static int PrintedLength(object value)
        => (ValueStringifier.Stringify(value)
               ?? throw new InvalidOperationException(
                       $"The emitter printed no text for the {value.GetType().Name} {value}.")).Length;

    /// <summary>
    /// Sign, at least one integer digit, then the point and scale digits: precision 5, scale 2
    /// prints as 1 + 3 + 3 = 7.
    /// </summary>
    private static int PrintedWidth(int precision, int scale)
        => 1 + Math.Max(precision - scale, 1) + (scale > 0 ? scale + 1 : 0);

    /// <summary>
    /// Zero digits give zero, so a width-1 integer column admits no negatives.
    /// </summary>
    private static long AllNines(int digits)
        => digits <= 0 ? 0L : long.Parse(new string('9', digits), System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// These are computed once, from the extreme values, as the widest text the stringifier writes
    /// for each type.
    /// </summary>
    private static readonly int DatePrintedWidth = PrintedLength(DateOnly.MaxValue);
    private static readonly int DatetimePrintedWidth = PrintedLength(DateTime.MaxValue);
    private static readonly int TimePrintedWidth = PrintedLength(TimeOnly.MaxValue);
    /// <summary>
    /// The wider of the two literals decides, since either may be printed.
    /// </summary>
    private static readonly int BooleanPrintedWidth = Math.Max(PrintedLength(true), PrintedLength(false));

    /// <summary>
    /// A destination column and its name.
    /// </summary>
    internal readonly record struct TypedSink(string Name, ColumnState Column);
}
