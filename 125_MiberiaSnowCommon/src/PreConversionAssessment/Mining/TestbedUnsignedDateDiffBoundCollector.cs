/*
 * Mines variable assignments of the form DATEDIFF(part, start, @parameter) % divisor into a date
 * lower bound for that parameter. EnterNodeLogic needs one variable and one value, resolves the
 * variable's declared type, and asks UnsignedHigh for the top of that type's domain, which exists
 * only when the domain starts at zero or above. The classifier turns the value into ValueNode
 * trees, and TryReadLowerBound matches the first one. A match needs a divisor that fits the type,
 * an accepted date part, a parameter as the end argument, and a start that MidnightDate reduces to
 * an ISO date. A match adds one ParameterRangeRecord to the current object's record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The contract string, trailing space included, is matched exactly by the composition container,
/// so it must stay identical to the other collectors' exports.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedUnsignedDateDiffBoundCollector : TestbedMiningCollectorBase<ISqlVariableAssignment>
{
    private const string RemainderOperator = "%";
    /// <summary>
    /// Every recognised bound is rewritten into this layout, whatever form the source literal had.
    /// </summary>
    private const string IsoDateFormat = "yyyy-MM-dd";
    /// <summary>
    /// The CONVERT style number that alone enables the unseparated yyyyMMdd parse.
    /// </summary>
    private const int UnseparatedDateStyle = 112;
    private const string UnseparatedDateFormat = "yyyyMMdd";
    private readonly IValueExpressionClassifier classifier;

    [ImportingConstructor]
    public TestbedUnsignedDateDiffBoundCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier) : base(store, migrationDataService) => this.classifier = classifier;

    protected override void EnterNodeLogic(ISqlVariableAssignment node, PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }

        var names = node.GetAssignedVariableNames().ToList();
        var values = node.GetAssignedValues().ToList();
        // Assignments with several targets or values are skipped, because the bound is checked
        // against a single variable's declared type.
        if (names.Count != 1 || values.Count != 1 || names[0]?.GetName() is not { Length: > 0 } variable)
        {
            return;
        }

        // The symbol is looked up first by the name as written, then by its normalized form; a
        // null resolver or a missing symbol leaves the type null.
        var declared = ctx.SymbolResolver?.GetSymbol<ILocalVariableSymbol>(variable)?.Type
                       ?? ctx.SymbolResolver?.GetSymbol<ILocalVariableSymbol>(MiningResolution.NormalizeVariableName(variable))?.Type;
        // A type with no parsable domain, or one reaching below zero, ends the match here.
        if (declared == null || UnsignedHigh(declared, ctx) is not { } high)
        {
            return;
        }

        // Only the first operand tree is examined; an empty list means the value could not be
        // modelled.
        var operands = classifier.BuildOperands([values[0]], ctx);
        if (operands.Count == 0 || !TryReadLowerBound(operands[0], high, out var parameter, out var low))
        {
            return;
        }

        // The start date becomes the low bound and the high stays null; the row also keeps the
        // declared type text and the rendered assignment.
        GetObjectRecord(ctx).ParameterRanges.Add(new ParameterRangeRecord(
            [parameter],
            "date",
            low,
            null,
            declared.ToString(),
            MiningResolution.RenderValue(values[0], ctx),
            null,
            null));
    }

    // The modelled upper bound of an unsigned declaration. Signed types, whose
    // representable domain reaches below zero, stay out.
    private static decimal? UnsignedHigh(SqlSymbolType declared, PreConversionAssessmentContext ctx)
    {
        // Size and decimals are resolved before the mappings are asked for the domain, whose ends
        // arrive as strings and must parse as invariant-culture numbers. For example, a domain of
        // 0 to 255 returns 255, while -128 to 127 returns null.
        var (size, decimals) = TestbedTypeClassifier.ResolveFacets(declared.GetSize(), declared, ctx.Mappings);
        var domain = ctx.Mappings.RepresentableDomain(declared.Value, size, decimals);
        if (domain == null
            || !decimal.TryParse(domain.Value.Minimum, NumberStyles.Number, CultureInfo.InvariantCulture, out var low)
            || !decimal.TryParse(domain.Value.Maximum, NumberStyles.Number, CultureInfo.InvariantCulture, out var high)
            || low < decimal.Zero)
        {
            return null;
        }

        return high;
    }

    /// <summary>
    /// Recognizes the remainder of a DATEDIFF unit count, in a unit that does not overflow,
    /// from a midnight date bound to a parameter, against a divisor the declared type can hold.
    /// </summary>
    private static bool TryReadLowerBound(ValueNode tree, decimal high, out string parameter, out string low)
    {
        // Outputs start empty, so every false return leaves them blank.
        parameter = string.Empty;
        low = string.Empty;
        var operands = tree.Args?.ToList();
        // The root must be a two-argument % whose right side fits the type. A remainder's
        // magnitude stays below the divisor, so with a high of 255, divisors 1 through 256 pass.
        if (!string.Equals(tree.Kind, "operator", StringComparison.Ordinal)
            || !string.Equals(tree.Fn, RemainderOperator, StringComparison.Ordinal)
            || operands is not { Count: 2 }
            || !IsDivisorThatFits(operands[1], high))
        {
            return false;
        }

        var difference = operands[0];
        var diffArgs = difference.Args?.ToList();
        // DATEDIFF arguments are read as part, start, end. DATEDIFF(day, '<dashed date>', @p) % 7
        // matches, while swapping the date and @p does not.
        if (!string.Equals(difference.Kind, "fn", StringComparison.Ordinal)
            || !string.Equals(difference.Fn, "DATEDIFF", StringComparison.OrdinalIgnoreCase)
            || diffArgs is not { Count: 3 }
            || !CountsWithoutOverflow(diffArgs[0])
            || !string.Equals(diffArgs[2].Kind, "parameter", StringComparison.Ordinal)
            || string.IsNullOrEmpty(diffArgs[2].Parameter)
            || MidnightDate(diffArgs[1]) is not { } date)
        {
            return false;
        }

        // Not null here, because IsNullOrEmpty rejected null above.
        parameter = diffArgs[2].Parameter!;
        low = date;
        return true;
    }

    // Only date parts coarse enough that the difference does not overflow are accepted.
    private static bool CountsWithoutOverflow(ValueNode part)
    {
        // The part is taken from Text, then Literal, then Parameter; it is trimmed and compared
        // without case, so ' DD ' matches while minute or second are rejected.
        var name = part.Text ?? part.Literal ?? part.Parameter;
        return name is { Length: > 0 } && NonOverflowingDateParts.Contains(name.Trim());
    }

    // A positive integer literal no larger than one past the declared type's maximum.
    private static bool IsDivisorThatFits(ValueNode node, decimal high)
        => string.Equals(node.Kind, "literal", StringComparison.Ordinal)
           && decimal.TryParse(node.Literal, NumberStyles.Integer, CultureInfo.InvariantCulture, out var divisor)
           && divisor >= decimal.One
           && divisor <= high + decimal.One;

    // The bound as an ISO date when it is a literal, or a CAST or CONVERT of one, that
    // reads unambiguously as a midnight date.
    private static string? MidnightDate(ValueNode node)
    {
        // Each branch sets the literal text plus which format families it may be parsed with.
        string? literal;
        bool inSeparatedDateOrder, inUnseparatedDateOrder;
        switch (node)
        {
            // A bare literal may match either the dashed or the unseparated layouts.
            case { Kind: "literal" }:
                (literal, inSeparatedDateOrder, inUnseparatedDateOrder) = (node.Literal, true, true);
                break;
            case { Kind: "fn", Fn: { } fn } when string.Equals(fn, "CONVERT", StringComparison.OrdinalIgnoreCase)
                                                 || string.Equals(fn, "TRY_CONVERT", StringComparison.OrdinalIgnoreCase):
                (literal, inSeparatedDateOrder, inUnseparatedDateOrder) = ReadConvert(node);
                break;
            // CAST(literal AS type) puts the literal first and the type second; the unseparated
            // form is always allowed, and the dashed form only for a type in IsoReadingTypes.
            case { Kind: "fn", Fn: { } fn } when string.Equals(fn, "CAST", StringComparison.OrdinalIgnoreCase):
                (literal, inSeparatedDateOrder, inUnseparatedDateOrder) = (LiteralAt(node, 0), ReadsDashedDateAsIso(node, 1), true);
                break;
            default:
                (literal, inSeparatedDateOrder, inUnseparatedDateOrder) = (null, false, false);
                break;
        }

        if (literal == null)
        {
            return null;
        }

        // Dashed layouts are tried before yyyyMMdd; a literal failing both yields null.
        if (inSeparatedDateOrder && TryParseMidnight(literal, SeparatedFormats, out var date))
        {
            return date;
        }

        return inUnseparatedDateOrder && TryParseMidnight(literal, [UnseparatedDateFormat], out date) ? date : null;
    }

    /// <summary>
    /// CONVERT(type, literal[, style]) puts the type first and the literal second. Without a style,
    /// the dashed form depends on the target type, as in CAST. With a style, a value in
    /// SeparatedDateStyles enables the dashed layouts and 112 the unseparated one; any other number
    /// leaves both off, so MidnightDate returns null.
    /// </summary>
    private static (string? Literal, bool InSeparatedOrder, bool InUnseparatedOrder) ReadConvert(ValueNode convert)
    {
        var literal = LiteralAt(convert, 1);
        // Null Args gives a null count, which is treated like the two-argument form.
        if (convert.Args?.Count() is not > 2)
        {
            return (literal, ReadsDashedDateAsIso(convert, 0), true);
        }

        var style = LiteralAt(convert, 2);
        // NumberStyles.None accepts digits only, so a signed, spaced or non-literal style rejects
        // the whole CONVERT.
        if (style == null || !int.TryParse(style, NumberStyles.None, CultureInfo.InvariantCulture, out var parsed))
        {
            return (null, false, false);
        }

        return (literal, SeparatedDateStyles.Contains(parsed), parsed == UnseparatedDateStyle);
    }

    // Whether the argument at the index names a type that reads a dashed date as ISO.
    private static bool ReadsDashedDateAsIso(ValueNode call, int index)
        => call.Args?.ToList() is { } args && index < args.Count && string.Equals(args[index].Kind, "type", StringComparison.Ordinal)
               && args[index].Type is { Length: > 0 } type && IsoReadingTypes.Contains(type[..(type.IndexOf('(') is var cut and >= 0 ? cut : type.Length)].Trim());

    /// <summary>
    /// Exact parsing with DateTimeStyles.None accepts no surrounding whitespace; '&lt;date&gt;
    /// 00:00:00' passes, while any nonzero time fails.
    /// </summary>
    private static bool TryParseMidnight(string literal, string[] formats, out string date)
    {
        date = string.Empty;
        // A time part is accepted only when it is midnight.
        if (!DateTime.TryParseExact(literal, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed)
            || parsed.TimeOfDay != TimeSpan.Zero)
        {
            return false;
        }

        // The time is dropped here, so every accepted layout yields the same ISO text.
        date = parsed.ToString(IsoDateFormat, CultureInfo.InvariantCulture);
        return true;
    }

    /// <summary>
    /// Null when the argument is missing or is not a literal node, which callers treat as no date.
    /// </summary>
    private static string? LiteralAt(ValueNode call, int index)
        => call.Args?.ToList() is { } args && index < args.Count && string.Equals(args[index].Kind, "literal", StringComparison.Ordinal)
            ? args[index].Literal
            : null;

    /// <summary>
    /// Parts and abbreviations accepted by CountsWithoutOverflow; finer parts such as minute or
    /// second are absent.
    /// </summary>
    private static readonly HashSet<string> NonOverflowingDateParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "year", "yy", "yyyy",
        "quarter", "qq", "q",
        "month", "mm", "m",
        "dayofyear", "dy", "y",
        "day", "dd", "d",
        "week", "wk", "ww",
        "hour", "hh"
    };

    /// <summary>
    /// CONVERT styles that unlock SeparatedFormats; any other style except 112 rejects the literal.
    /// </summary>
    private static readonly HashSet<int> SeparatedDateStyles = new() { 20, 21, 23, 120, 121, 126, 127 };

    /// <summary>
    /// Compared after any parenthesized precision is cut off, so datetime2(7) counts as datetime2.
    /// </summary>
    private static readonly HashSet<string> IsoReadingTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "date", "datetime2", "datetimeoffset"
    };

    /// <summary>
    /// FFFFFFF allows zero to seven fraction digits, and the quoted T requires a literal T between
    /// date and time.
    /// </summary>
    private static readonly string[] SeparatedFormats =
    {
        "yyyy-MM-dd",
        "yyyy-MM-dd HH:mm",
        "yyyy-MM-dd HH:mm:ss",
        "yyyy-MM-dd HH:mm:ss.FFFFFFF",
        "yyyy-MM-dd'T'HH:mm:ss",
        "yyyy-MM-dd'T'HH:mm:ss.FFFFFFF"
    };
}
