/*
 * Classifies the second argument of a two-argument ISNULL-style call whose first argument has type
 * datetime or smalldatetime, and builds the Snowflake expressions the replacers emit. Get runs
 * Read once per call and item instance and stores the result as a decoration, which later lookups
 * reuse. Read maps the first argument's type to a fractional-second scale. It then turns a numeric
 * literal into an exact instant counted in days from 1900-01-01, or classifies any other fallback
 * by its type. BuildInstant and BuildDayCountInstant render the result, and the nested serializer
 * persists the three fields.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Describes an ISNULL/IFNULL fallback shaped like a T-SQL date or datetime instant.
/// </summary>
/// <param name="Kind">The fallback shape or reason migration could not continue.</param>
/// <param name="Scale">The T-SQL fractional-second scale used to print the instant exactly.</param>
/// <param name="Instant">The resolved instant when <see cref="Kind" /> is <see cref="FallbackKind.Instant" />.</param>
public readonly record struct TSqlIsNullDatetimeFallback(
    TSqlIsNullDatetimeFallback.FallbackKind Kind,
    int Scale,
    DateTime Instant)
{
    /// <summary>
    /// None means the call is not a datetime fallback; Unresolved means it is one, but the numeric
    /// fallback cannot become an exact instant.
    /// </summary>
    public enum FallbackKind
    {
        None,
        Instant,
        DayCount,
        Unresolved
    }

    public static readonly TSqlIsNullDatetimeFallback None =
        new(FallbackKind.None, 0, default);

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly DateTime Epoch = new(1900, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);
    private const decimal MinutesPerDay = 1440m;
    private const int DatetimeScale = 3;
    private const int SmalldatetimeScale = 0;
    /// <summary>
    /// Accepted day counts for each scale, with an inclusive lower bound and an exclusive upper
    /// bound, checked before any date arithmetic.
    /// </summary>
    private static readonly Dictionary<int, (decimal Minimum, decimal MaximumExclusive)> DayRanges = new()
    {
        [DatetimeScale] = (-53690m, 2958464m),
        [SmalldatetimeScale] = (0m, UInt16.MaxValue + 1m)
    };

    private const string DatetimeTextFormat = "yyyy-MM-dd HH:mm:ss.fff";
    private const string SmalldatetimeTextFormat = "yyyy-MM-dd HH:mm:ss";

    /// <summary>
    /// The cache is keyed by the call node and the item instance, so the same node must be passed
    /// each time; IsApplicable passes the original node when there is one.
    /// </summary>
    public static TSqlIsNullDatetimeFallback Get(SqlFunctionExpr call, TSqlToSnowContext ctx)
    {
        if (TSqlIsNullDatetimeFallbackDecorations.TryGetIsNullDatetimeFallback(
            call,
            ctx.ItemInstance,
            out var cached))
        {
            return cached;
        }

        var fallback = Read(call, ctx);
        TSqlIsNullDatetimeFallbackDecorations.SetIsNullDatetimeFallback(
            call,
            ctx.ItemInstance,
            fallback);
        return fallback;
    }

    public SqlExpr BuildInstant()
    {
        // Any scale other than 3 uses the seconds-only pattern: Instant 1900-01-02 12:00 at scale
        // 3 prints as 1900-01-02 12:00:00.000 and is cast to TIMESTAMP_NTZ(3).
        var pattern = Scale == DatetimeScale ? DatetimeTextFormat : SmalldatetimeTextFormat;
        var literalText = Instant.ToString(
            pattern,
            CultureInfo.InvariantCulture);
        var literal = Sql.LiteralExpr(literalText);
        var timestamp = Sql.TimestampNTZ(
            Sql.DataTypeSize(Sql.LiteralPrecision(Scale)));
        return Sql.ExplicitCast(literal, Sql.DateTimeType(timestamp));
    }

    public SqlExpr BuildDayCountInstant(SqlExpr dayCount)
    {
        // Only Instant is replaced and Scale is kept, so the result is DATEADD(DAY, dayCount,
        // epoch literal) cast at the same scale.
        var fallback = this with { Instant = Epoch };
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("DATEADD"),
            Sql.ArgumentList(
            [
                Sql.Argument(Sql.SingleNameExpr("DAY")),
                Sql.Argument(dayCount),
                Sql.Argument(fallback.BuildInstant())
            ])
        );
    }

    private static TSqlIsNullDatetimeFallback Read(
        SqlFunctionExpr call,
        TSqlToSnowContext ctx)
    {
        if (call.ArgumentList.Arguments.Count != 2)
        {
            return None;
        }

        var type = call.GetArgumentAt(0)
            ?.ToRegularArgument()?.Expr;
        var fallback = call.GetArgumentAt(1)
            ?.ToRegularArgument()?.Expr;
        if (type is null || fallback is null)
        {
            return None;
        }

        var symbolResolver = TSqlDerivedColumnSymbolResolver.Create(
            ctx,
            TSqlTypeSolver.Instance,
            true);
        // Only smalldatetime and datetime yield a scale; an unknown or other type gives -1, and
        // the call stays None.
        var scale = TSqlTypeSolver.Instance.GetType(type, symbolResolver)?.Value switch
        {
            SqlType.SmallDateTime => SmalldatetimeScale,
            SqlType.Datetime => DatetimeScale,
            _ => -1
        };
        if (scale < 0)
        {
            return None;
        }

        // A signed literal always ends here: text that does not parse, a value out of range, or a
        // partial minute gives Unresolved and never reaches the type check.
        if (TryReadNumericLiteral(fallback, out var days, out var isExactDecimal))
        {
            return isExactDecimal && TryReadInstant(days, scale, out var instant)
                ? new(FallbackKind.Instant, scale, instant)
                : new(FallbackKind.Unresolved, scale, default);
        }

        // For a non-literal only its type counts: an integer type gives DayCount, another numeric
        // type gives Unresolved, and an unknown or non-numeric type gives None.
        var converted = TSqlTypeSolver.Instance.GetType(fallback, symbolResolver)?.Value;
        return converted is null
            ? None
            : TSqlTypeSolver.Instance.IsIntegerType(converted.Value)
                ? new(FallbackKind.DayCount, scale, default)
                : TSqlTypeSolver.Instance.IsNumericType(converted.Value)
                    ? new(FallbackKind.Unresolved, scale, default)
                    : None;
    }

    private static bool TryReadNumericLiteral(
        SqlExpr expr,
        out decimal days,
        out bool isExactDecimal)
    {
        days = default;
        isExactDecimal = false;
        var sign = false;
        var inner = expr.GetSingleInnerExpr();
        // Each nested negation flips the sign, so -(-5) reads as 5; a minus on the literal itself
        // flips it once more.
        while (inner is SqlNegate { Expr: var negated })
        {
            sign = !sign;
            inner = negated.GetSingleInnerExpr();
        }

        if (inner is not SqlSignedNumericLiteral signedLiteral)
        {
            return false;
        }

        if (signedLiteral.Sign.HasValue && signedLiteral.Sign.Value is SqlMinusOperator)
        {
            sign = !sign;
        }

        // Only digits and a decimal point are allowed, so 1E2 fails to parse, yet the method still
        // returns true with isExactDecimal false.
        isExactDecimal = Decimal.TryParse(
            signedLiteral.Literal.Text,
            NumberStyles.AllowDecimalPoint,
            CultureInfo.InvariantCulture,
            out days);
        if (sign)
        {
            days = -days;
        }

        return true;
    }

    private static bool TryReadInstant(decimal days, int scale, out DateTime instant)
    {
        instant = default;
        var (minimum, maximumExclusive) = DayRanges[scale];
        if (days < minimum || days >= maximumExclusive)
        {
            return false;
        }

        // The part of a day must be whole minutes: 1.5 gives 1 day and 720 minutes, 0.1 gives 144
        // minutes, and 0.001 gives 1.44 and is rejected. A negative count must be whole, because
        // Floor turns -1.5 into -2 and leaves 720 minutes.
        var wholeDays = decimal.Floor(days);
        var minutes = (days - wholeDays) * MinutesPerDay;
        if (minutes != decimal.Truncate(minutes)
            || (days < 0m && minutes != 0m))
        {
            return false;
        }

        instant = Epoch
            .AddDays((double)wholeDays)
            .AddMinutes((double)minutes);
        return true;
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private sealed class TSqlIsNullDatetimeFallbackSerializer
        : ValueSerializerDelegate<TSqlIsNullDatetimeFallback>
    {
        public override long Key => 639957620000000002L;

        protected override void Serialize(
            in TSqlIsNullDatetimeFallback node,
            SerializerContext ctx)
        {
            BinaryWriter writer = ctx.Writer;
            // Deserialize must read Kind, Scale and ticks in this order; the DateTime kind is not
            // stored, so the restored Instant is Unspecified, like Epoch.
            writer.Write((int)node.Kind);
            writer.Write(node.Scale);
            writer.Write(node.Instant.Ticks);
        }

        protected override void Deserialize(
            ref TSqlIsNullDatetimeFallback node,
            SerializerContext ctx)
        {
            BinaryReader reader = ctx.Reader;
            var kind = (FallbackKind)reader.ReadInt32();
            var scale = reader.ReadInt32();
            var instant = new DateTime(reader.ReadInt64());
            node = new(kind, scale, instant);
        }
    }
}
