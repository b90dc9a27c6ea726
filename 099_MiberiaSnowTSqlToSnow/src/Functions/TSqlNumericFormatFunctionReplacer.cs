/*
 * Rewrites T-SQL FORMAT(value, format[, culture]) calls as Snowflake expressions. Most become
 * TO_CHAR with a numeric format model, sometimes wrapped in ROUND, CASE, IFF, REPLACE or
 * concatenation to reproduce .NET custom and standard numeric pictures. IsApplicable admits a call
 * by its argument count and culture, then by either a resolved numeric value type or a picture
 * shape that is allowed with an unresolved type. NewNode drops the culture argument and tries a
 * fixed chain of picture-specific converters, each returning null to pass the call on. The chain
 * ends in ConvertNumericFormat, which produces a TO_CHAR in every path. Value widths come from
 * resolver types, scoped variable declarations or literal digit counts, and cases that cannot be
 * proved get EWI decorations.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Zenletia.Common.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replaces T-SQL FORMAT with an exact value-vs-format model.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlNumericFormatFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Records how the surrounding expression uses a rounded integer result, which decides whether
    /// a zero value needs an empty-string CASE arm.
    /// </summary>
    private enum RoundedIntegerResultUse
    {
        /// <summary>
        /// No enclosing construct shows how the text is used, so the zero arm is dropped and a
        /// may-differ EWI is added.
        /// </summary>
        Unproven,
        /// <summary>
        /// The text is used as a string, either in an operation with a character literal or as a
        /// scalar subquery feeding a script statement, so the empty-string arm is kept.
        /// </summary>
        StringValue,
        /// <summary>
        /// The result is cast or converted to a numeric type, so the zero arm is dropped without an
        /// EWI.
        /// </summary>
        NumericConversion
    }

    /// <summary>
    /// Describes one integer picture from RoundedIntegerPictures.
    /// </summary>
    private sealed record RoundedIntegerPicture
    {
        /// <summary>
        /// Whether the Snowflake model gets group separators.
        /// </summary>
        public bool IsGrouped { get; init; }
        /// <summary>
        /// True for '#,0', which prints 0 for a zero value. False for '#' pictures, whose zero
        /// result is handled through ClassifyResultUse and an empty-string CASE arm.
        /// </summary>
        public bool ForcesADigit { get; init; }
    }

    /// <summary>
    /// One supported currency picture: the Snowflake model used for the unsigned magnitude, and the
    /// text placed before positive and negative magnitudes.
    /// </summary>
    private sealed record PrefixedCurrencyPicture(
        string SnowflakeFormat,
        string PositivePrefix,
        string NegativePrefix)
    {
        /// <summary>
        /// Text appended after a negative magnitude, such as the closing parenthesis of the
        /// accounting style.
        /// </summary>
        public string NegativeSuffix { get; init; } = string.Empty;
        /// <summary>
        /// When set, a value that rounds to zero renders as this text alone. RendersZeroWithDigit
        /// can clear it at conversion time.
        /// </summary>
        public string? ZeroText { get; init; }
        /// <summary>
        /// Wraps the magnitude in ROUND(x, 0), both for rendering and for the zero test.
        /// </summary>
        public bool RoundsToInteger { get; init; }
        /// <summary>
        /// Refuses approximate values and unresolved variables or parameters, so the call passes to
        /// later converters.
        /// </summary>
        public bool RequiresExactNumericValue { get; init; }
        /// <summary>
        /// Adds a FormatFunctionResultMayDiffer EWI to the generated CASE.
        /// </summary>
        public bool MarksCultureAssumption { get; init; }
    }

    /// <summary>
    /// Positions in FORMAT's argument list: value, format picture and optional culture.
    /// </summary>
    private const int ValueArgumentIndex = 0;
    private const int FormatArgumentIndex = 1;
    private const int CultureArgumentIndex = 2;
    /// <summary>
    /// Positions in a ROUND argument list; RoundValueArgument replaces the first one.
    /// </summary>
    private const int RoundValueArgumentIndex = 0;
    private const int RoundScaleArgumentIndex = 1;
    /// <summary>
    /// FORMAT is handled with exactly two arguments, or with three when a culture is given.
    /// </summary>
    private const int MinimumArgumentCount = 2;
    private const int ArgumentCountWithCulture = 3;
    /// <summary>
    /// The only culture accepted in a third argument, compared case-insensitively after quotes are
    /// removed.
    /// </summary>
    private const string EnUsCulture = "en-US";
    /// <summary>
    /// Picture literals keep their single quotes, because GetFormatString returns the literal text
    /// as written.
    /// </summary>
    private const string GroupedIntegerFormatLiteral = "'#,##0'";
    /// <summary>
    /// Fallback models with 13 optional digits, the same count as DefaultMaxIntegerDigits. The FM
    /// prefix removes padding from TO_CHAR output.
    /// </summary>
    private const string IntegerFormatWithGroupSeparator = "FM9,999,999,999,999";
    private const string IntegerFormat = "FM9999999999999";
    /// <summary>
    /// Integer digits assumed when the value's width cannot be proved.
    /// </summary>
    private const int DefaultMaxIntegerDigits = 13;
    private const int DefaultStandardFormatDecimals = 2;
    private const int DefaultGroupingSize = 3;
    /// <summary>
    /// Upper bound on digit positions in any generated model and on accepted declared precision.
    /// </summary>
    private const int MaxPrecisionDigits = 38;
    /// <summary>
    /// Each trailing comma in a scaling picture divides the value by 10^3.
    /// </summary>
    private const int ThousandsDivisorZeros = DefaultGroupingSize;
    /// <summary>
    /// Caps scaling at 12 commas, which is a divisor of 10^36.
    /// </summary>
    private const int MaxScalingCommas = 12;
    /// <summary>
    /// 37 optional digits grouped by three, used for quotients of scaled grouped pictures.
    /// </summary>
    private const string ScaledGroupedIntegerFormat = "FM9,999,999,999,999,999,999,999,999,999,999,999,999";
    private const string GroupSeparator = ",";
    private const string AdjacentGroupSeparators = ",,";
    private const int PowerBase = 10;
    /// <summary>
    /// ROUND scale for integers. Scaling pictures subtract 3 per comma from it, giving negative
    /// scales.
    /// </summary>
    private const int RoundToIntegerScale = 0;
    /// <summary>
    /// Sentinel meaning the value argument goes to TO_CHAR without an extra ROUND.
    /// </summary>
    private const int NoRoundingNeeded = -1;
    private const string NullLiteralText = "NULL";
    /// <summary>
    /// Rounded percent pictures multiply the value by 100, which adds PercentIntegerDigits to the
    /// integer width.
    /// </summary>
    private const int PercentMultiplier = 100;
    private const int PercentIntegerDigits = 2;
    private const string PercentSymbol = "%";
    private const string DecimalSeparator = ".";
    private const string LeadingZeroDecimal = "0.";
    private const string NegativeSign = "-";
    /// <summary>
    /// Affixed scaling pictures with more decimal places than this are not converted.
    /// </summary>
    private const int MaxExactQuotientDecimals = 6;
    /// <summary>
    /// A literal containing this marker, in either case, counts as approximate.
    /// </summary>
    private const string ExponentMarker = "e";
    private const char VariableNamePrefix = '@';
    /// <summary>
    /// Largest integer digit count allowed for a scaled quotient after subtracting 3 digits per
    /// comma.
    /// </summary>
    private const int SnowflakeQuotientIntegerDigits = 32;
    /// <summary>
    /// Only uppercase 'N2' uses this fixed model; other N pictures go through TM9.
    /// </summary>
    private const string EnUsN2FormatLiteral = "'N2'";
    private const string EnUsN2SnowflakeFormat = "FM999,999,999,999,999,990.00";
    /// <summary>
    /// Currency 'C' pictures render negative values in accounting style, for example ($12.50).
    /// </summary>
    private const string CurrencyFormatUpperLiteral = "'C'";
    private const string CurrencyFormatLowerLiteral = "'c'";
    private const string CurrencySnowflakeFormat = "FM999,999,999,999,990.00";
    private const string CurrencyPositivePrefix = "$";
    private const string CurrencyNegativePrefix = "($";
    private const string CurrencyNegativeSuffix = ")";
    /// <summary>
    /// Euro pictures round to whole units, and their prefixes copy the spacing of the picture text.
    /// </summary>
    private const string EuroGroupedIntegerFormatLiteral = "'€ #,##0'";
    private const string EuroGroupedIntegerSnowflakeFormat = "FM999,999,990";
    private const string EuroPositivePrefix = "€ ";
    private const string EuroNegativePrefix = "-€ ";
    private const string EuroCompactIntegerFormatLiteral = "'€#,0'";
    private const string EuroCompactIntegerSnowflakeFormat = "FM999,999,999,999,999,990";
    private const string EuroCompactPositivePrefix = "€";
    private const string EuroCompactNegativePrefix = "-€";
    /// <summary>
    /// '€ #,#' has no forced digit, so a zero value keeps only the prefix, which is stored as
    /// ZeroText.
    /// </summary>
    private const string EuroGroupedNoForcedDigitFormatLiteral = "'€ #,#'";
    private const string EuroGroupedNoForcedDigitSnowflakeFormat = "FM99,999,999,999,999,999,999,999,999,999,999,999,999";
    private const string GroupedForcedDigitPercentFormatLiteral = "'#,0%'";
    /// <summary>
    /// FLOAT(n) with n up to 24 is single precision in T-SQL, so such declared sizes are kept out
    /// of the double rendering path.
    /// </summary>
    private const int MaxSinglePrecisionFloatBits = 24;
    /// <summary>
    /// Support for FORMAT(ROUND(x, 2), '0.00'); the scale literal must be exactly the text 2.
    /// </summary>
    private const string TwoDecimalFormatLiteral = "'0.00'";
    private const string TwoDecimalRoundScaleText = "2";
    private const string TwoDecimalIntegerPart = "0";
    private const int TwoDecimalScale = 2;
    /// <summary>
    /// Magnitude thresholds that choose between the CASE arms of RenderTwoDecimalDouble. The narrow
    /// model has 13 integer positions, which matches the first bound.
    /// </summary>
    private const string TwoDecimalNarrowDoubleBound = "1e13";
    private const string TwoDecimalIntegralDoubleBound = "1e15";
    private const string TwoDecimalWideDoubleBound = "1e36";
    private const string TwoDecimalNarrowDoubleModel = "FM9999999999990.00";
    private const string TwoDecimalWideDoubleModel = "FM999999999999999999999999999999999990.00";
    /// <summary>
    /// Source and rounded scales passed to RoundToFifteenDigits in the second and third CASE arms.
    /// </summary>
    private const int TwoDecimalFractionalSourceScale = 22;
    private const int TwoDecimalFractionalRoundedScale = 17;
    private const int TwoDecimalIntegralSourceScale = 1;
    private const int TwoDecimalIntegralRoundedScale = 0;
    /// <summary>
    /// A negative value that rounds to zero is rewritten to the unsigned text.
    /// </summary>
    private const string TwoDecimalNegativeZero = "-0.00";
    private const string TwoDecimalZero = "0.00";

    /// <summary>
    /// DECIMAL and NUMERIC: the types whose width comes from a declared precision and scale.
    /// </summary>
    private static readonly IReadOnlySet<SqlType> DeclaredPrecisionExactNumericTypes = new HashSet<SqlType>
    {
        SqlType.Decimal,
        SqlType.Numeric,
        SqlType.Decimal,
        SqlType.Numeric
    };

    /// <summary>
    /// Exact numeric types: the declared-precision decimals plus money and integer types. Several
    /// converters render values of these types exactly.
    /// </summary>
    private static readonly IReadOnlySet<SqlType> ScalableExactNumericTypes = new HashSet<SqlType>(DeclaredPrecisionExactNumericTypes)
    {
        SqlType.Money,
        SqlType.SmallMoney,
        SqlType.Tinyint,
        SqlType.Smallint,
        SqlType.Int,
        SqlType.Bigint,
        SqlType.Int,
        SqlType.Bigint,
        SqlType.Smallint,
        SqlType.Tinyint
    };

    /// <summary>
    /// Float-family types. Several converters refuse values of these types or route them to runtime
    /// rendering.
    /// </summary>
    private static readonly IReadOnlySet<SqlType> ApproximateNumericTypes = new HashSet<SqlType>
    {
        SqlType.Real,
        SqlType.Float,
        SqlType.Double,
        SqlType.Float4,
        SqlType.Real,
        SqlType.Double,
        SqlType.Float,
        SqlType.DoublePrecision
    };

    /// <summary>
    /// Double-width float types, rendered by the grouped percent double path.
    /// </summary>
    private static readonly IReadOnlySet<SqlType> DoublePrecisionTypes = new HashSet<SqlType>
    {
        SqlType.Float,
        SqlType.Double,
        SqlType.Double,
        SqlType.DoublePrecision
    };

    /// <summary>
    /// Operand types that classify ROUND(x, 2) as Double: the double-width types plus REAL.
    /// </summary>
    private static readonly IReadOnlySet<SqlType> RoundedDoubleOperandTypes = new HashSet<SqlType>(DoublePrecisionTypes)
    {
        SqlType.Float,
        SqlType.Real
    };

    /// <summary>
    /// Currency pictures, matched by exact literal text including quotes. Both 'C' and 'c' map to
    /// equal entries.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, PrefixedCurrencyPicture> PrefixedCurrencyPictures =
        new Dictionary<string, PrefixedCurrencyPicture>(StringComparer.Ordinal)
        {
            [CurrencyFormatUpperLiteral] =
                new PrefixedCurrencyPicture(CurrencySnowflakeFormat, CurrencyPositivePrefix, CurrencyNegativePrefix)
                {
                    NegativeSuffix = CurrencyNegativeSuffix,
                    MarksCultureAssumption = true
                },
            [CurrencyFormatLowerLiteral] =
                new PrefixedCurrencyPicture(CurrencySnowflakeFormat, CurrencyPositivePrefix, CurrencyNegativePrefix)
                {
                    NegativeSuffix = CurrencyNegativeSuffix,
                    MarksCultureAssumption = true
                },
            [EuroGroupedIntegerFormatLiteral] =
                new PrefixedCurrencyPicture(
                    EuroGroupedIntegerSnowflakeFormat, EuroPositivePrefix, EuroNegativePrefix)
                {
                    RoundsToInteger = true,
                    MarksCultureAssumption = true
                },
            [EuroCompactIntegerFormatLiteral] =
                new PrefixedCurrencyPicture(
                    EuroCompactIntegerSnowflakeFormat, EuroCompactPositivePrefix, EuroCompactNegativePrefix)
                {
                    RoundsToInteger = true
                },
            [EuroGroupedNoForcedDigitFormatLiteral] =
                new PrefixedCurrencyPicture(
                    EuroGroupedNoForcedDigitSnowflakeFormat, EuroPositivePrefix, EuroNegativePrefix)
                {
                    RoundsToInteger = true,
                    ZeroText = EuroPositivePrefix,
                    RequiresExactNumericValue = true,
                    MarksCultureAssumption = true
                }
        };

    /// <summary>
    /// Integer pictures that round to whole numbers; only '#,0' both forces a digit and groups.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, RoundedIntegerPicture> RoundedIntegerPictures =
        new Dictionary<string, RoundedIntegerPicture>(StringComparer.Ordinal)
        {
            ["'#,0'"] = new RoundedIntegerPicture { IsGrouped = true, ForcesADigit = true },
            ["'#'"] = new RoundedIntegerPicture(),
            ["'##'"] = new RoundedIntegerPicture()
        };

    /// <summary>
    /// Custom pictures whose integer width TryGetProvedIntegerDigits may derive from a source type.
    /// Other plain pictures keep the 13-digit default.
    /// </summary>
    private static readonly IReadOnlySet<string> MeasuredNumericPictures = new HashSet<string>(StringComparer.Ordinal)
    {
        "'###,##0'", "'##,##0'", GroupedIntegerFormatLiteral, "'#,0'", "'###0'", "'##0'",
        "'#0'", "'0'", "'00'", "'000'", "'0000'", "'000000'",
        "'###,##0.0'", "'###,##0.00'", "'##,##0.00'", "'#,##0.0'", "'#,##0.00'", "'#,##0.000'",
        "'#0.00'", "'0.0'", "'0.00'", "'0.000'"
    };

    /// <summary>
    /// Integer digits and scale for types without a declared precision.
    /// TryGetExactNumericPrecisionAndScale adds the two, so MONEY gets precision 19 and scale 4.
    /// </summary>
    private static readonly IReadOnlyDictionary<SqlType, (int IntegerDigits, int Scale)> FixedWidthExactNumericTypes =
        new Dictionary<SqlType, (int IntegerDigits, int Scale)>
        {
            // A dictionary initializer assigns by key, so a repeated key leaves a single entry.
            [SqlType.Tinyint] = (3, 0),
            [SqlType.Tinyint] = (3, 0),
            [SqlType.Smallint] = (5, 0),
            [SqlType.Int] = (10, 0),
            [SqlType.Int] = (10, 0),
            [SqlType.Bigint] = (19, 0),
            [SqlType.Bigint] = (19, 0),
            [SqlType.Money] = (15, 4),
            [SqlType.SmallMoney] = (6, 4)
        };

    #region Regex

    /// <summary>
    /// Splits a quoted custom picture into an optional leading %, an integer part of #, 0 and
    /// commas, an optional decimal part after the first dot, and an optional trailing %. Adjacent
    /// commas anywhere reject it. For '#,##0.00%' the groups are empty, '#,##0', '00' and '%'.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex SupportedFormatRegex =
        new(
            @"^'(%)?(?!.*,,)([#0,]*)(?:\.([#0,.]*))?(%)?'$",
            System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// Zeros followed by a literal tail of non-picture characters, such as '000 kg'. Group 1 is the
    /// zeros and group 2 is the tail.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex ZeroPadLiteralTailRegex =
        new(@"^'(0+)([^0#.,%‰eE\\';""]+)'$", System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// Runs of zeros separated by literal text, such as '000-00-0000'.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex ForcedDigitGroupsFormatRegex =
        new(@"^'0+(?:[^0-9#.,%‰eE\\';""]+0+)+'$", System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// Finds each separator run between zero groups so that it can be quoted in the Snowflake
    /// model.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex ForcedDigitSeparatorRegex =
        new(@"[^0]+", System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// Scaling pictures: an integer part ending in 0, then one or more trailing commas. For
    /// '#,##0,,' group 1 is '#,##0' and group 2 is ',,'.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex ScaleByThousandsFormatRegex =
        new(@"^'((?:#+(?:,#*)*)?0)(,+)'$", System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// Percent pictures with a forced-digit or #-only integer part, then optional forced decimals.
    /// For '#0.0%' group 1 is '#0' and group 2 is '0'.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex RoundedPercentFormatRegex =
        new(@"^'((?:#+(?:,#+)*,?)?0|#+(?:,#+)*)(?:\.(0+))?%'$", System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// Scaling pictures with literal text around them and optional forced decimals. For '$0,,.0M'
    /// the groups are '$', '0', ',,', '0' and 'M'.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex AffixedScalingFormatRegex =
        new(@"^'([^0#.,%‰eE\\';""]*)((?:#+(?:,#+)*,?)?0)(,+)(?:\.(0+))?([^0#.,%‰eE\\';""]*)'$", System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// Standard P and N specifiers, in either case, with an optional string of precision digits.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex StandardPercentFormatRegex =
        new(@"^'P(\d*)'$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

    private static readonly System.Text.RegularExpressions.Regex StandardNumberFormatRegex =
        new(@"^'N(\d*)'$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

    #endregion

    /// <summary>
    /// Runs ahead of lower-priority replacers of FORMAT calls.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.QUITE_HIGH;

    /// <summary>
    /// Selects function calls named FORMAT.
    /// </summary>
    protected override object SelectionKey => "FORMAT";

    /// <summary>
    /// Checks whether the function has two or three arguments, the second is not parenthesized
    /// (unless it is the grouped integer format), and there is a supported culture when the optional culture argument exists.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Any other argument count, including a one-argument FORMAT, is not applicable.
        var argumentsCount = node.ArgumentList.Arguments.Count;
        if (argumentsCount != MinimumArgumentCount && argumentsCount != ArgumentCountWithCulture)
        {
            return false;
        }

        // A non-literal format yields empty text, which the picture checks below do not accept.
        var formatExpression = node.ArgumentList.Arguments[FormatArgumentIndex].GetExpression();
        var formatString = GetFormatString(node);
        if (formatExpression is SqlParenthesizedExpr &&
            !IsGroupedIntegerFormat(formatString))
        {
            return false;
        }

        if (!HasSupportedCulture(node, formatString))
        {
            return false;
        }

        // A resolved numeric value type is enough, except that '#,##0' also needs a type in
        // ScalableExactNumericTypes. A float value with that picture falls through to the checks
        // below.
        var argumentType = GetArgumentType(node, context);
        if (argumentType != null &&
            context.Mappings.NumericTypes.Contains(argumentType.Value) &&
            (!IsGroupedIntegerFormat(formatString) || ScalableExactNumericTypes.Contains(argumentType.Value)))
        {
            return true;
        }

        // With no resolved type, only pictures whose converters can work without a known width are
        // admitted.
        if (IsUnresolvedValueTypeAdmitted(node, context))
        {
            return true;
        }

        if (IsUnresolvedSourceTypedPictureAdmitted(node, context))
        {
            return true;
        }

        // Last check: FORMAT(ROUND(x, 2), '0.00') is admitted when its stored classification is
        // Exact or Double.
        return TSqlFormatValueDecorations.GetTwoDecimalRoundedValueKind(
            node,
            context.ItemInstance,
            out _) != TSqlTwoDecimalRoundedValueKind.Unproved;
    }

    /// <summary>
    /// Creates the replacement expression using TO_CHAR function.
    /// </summary>
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The culture was already checked in IsApplicable, so generated calls carry only the value
        // and the format.
        var snowGenerationArguments = RemoveCultureArgument(node.ArgumentList);
        var originalFormat = GetFormatString(node);
        // Converters run in this order and the first non-null result wins, so the order settles
        // overlaps. '#,0' is taken by the rounded-integer converter before ConvertNumericFormat,
        // and '#,0%' by the grouped forced-digit percent converter before the rounded percent one.
        return TryConvertPrefixedCurrencyFormat(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertRoundedIntegerPicture(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertZeroPadWithLiteralTail(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertForcedDigitGroups(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertScaleByThousands(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertAffixedScalingPicture(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertEnUsN2(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertStandardPercentFormat(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertStandardNumberFormat(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertGroupedForcedDigitPercent(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertRoundedPercentPicture(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertCustomPercentFormat(node, ctx, originalFormat, snowGenerationArguments) ??
            TryConvertTwoDecimalRoundedValue(node, ctx, originalFormat, snowGenerationArguments) ??
            ConvertNumericFormat(node, ctx, originalFormat, snowGenerationArguments);
    }

    /// <summary>
    /// True when the type solver gives no type for the value argument, or when the value expression
    /// is absent.
    /// </summary>
    private static bool IsArgumentTypeUnresolved(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        return GetArgumentType(node, context) == null;
    }

    /// <summary>
    /// Pictures whose converters handle a value of unknown type: scaling, 'N2', zero-pad tail,
    /// forced digit groups, two-argument currency, rounded-integer and forced-digit percent
    /// pictures.
    /// </summary>
    private static bool IsUnresolvedValueTypeAdmitted(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        return IsArgumentTypeUnresolved(node, context) &&
            (IsSpecialNumericFormat(GetFormatString(node)) ||
             IsTwoArgPrefixedCurrencyFormat(node) ||
             IsTwoArgRoundedIntegerFormat(node) ||
             IsTwoArgForcedDigitPercentFormat(node));
    }

    /// <summary>
    /// Two-argument rounded-percent or affixed-scaling pictures with an unresolved value are
    /// admitted. Their converters then look for a source-typed width and otherwise mark the call
    /// unproved.
    /// </summary>
    private static bool IsUnresolvedSourceTypedPictureAdmitted(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if (node.ArgumentList.Arguments.Count != MinimumArgumentCount || !IsArgumentTypeUnresolved(node, context))
        {
            return false;
        }

        var formatString = GetFormatString(node);
        return TryMatchRoundedPercentPicture(
            formatString,
            out _,
            out _) ||
            AffixedScalingFormatRegex.IsMatch(formatString);
    }

    /// <summary>
    /// Groups are read even when the match fails, in which case they are empty. '#%' matches the
    /// regex but is refused, because it has neither a forced digit nor decimals.
    /// </summary>
    private static bool TryMatchRoundedPercentPicture(
        string formatString,
        out string integerPart,
        out int decimals)
    {
        var match = RoundedPercentFormatRegex.Match(formatString);
        integerPart = match.Groups[1].Value;
        decimals = match.Groups[2].Value.Length;
        return match.Success && (decimals > 0 || integerPart.EndsWith('0'));
    }

    /// <summary>
    /// Gets precision and scale of the value as written in the source call, only for names and
    /// casts. A variable or parameter uses its scoped declared type instead of the resolver type.
    /// </summary>
    private static bool TryGetSourceTypedExactWidth(
        SqlFunctionExpr node, TSqlToSnowContext context, out int precision, out int scale)
    {
        precision = 0;
        scale = 0;
        var sourceValue = GetSourceValueExpression(node, context);
        if (sourceValue is not SqlExprName and not SqlCast)
        {
            return false;
        }

        var argumentType = GetArgumentType(node, context);
        if (sourceValue is SqlExprName nameExpr && IsVariableOrParameterName(nameExpr))
        {
            TSqlScopedVariableDeclarations.TryGetDeclaredType(
                context.GetParents(), nameExpr.GetName(), out argumentType);
        }

        return argumentType != null && TryGetExactNumericPrecisionAndScale(argumentType, out precision, out scale);
    }

    /// <summary>
    /// Returns null when the type is resolved or the unresolved picture was admitted, so the chain
    /// continues. Otherwise it marks the source call as pending migration, adds an
    /// unsupported-pattern EWI and keeps the original picture in TO_CHAR.
    /// </summary>
    private SqlFunctionExpr? MarkUnprovedSourceTypedPicture(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        if (!IsArgumentTypeUnresolved(node, ctx) || IsUnresolvedValueTypeAdmitted(node, ctx))
        {
            return null;
        }

        if (ctx.OriginalNode is SqlFunctionExpr originalSourceFormat)
        {
            AssessmentDecorations.SetMigrationStatus(originalSourceFormat, ctx.ItemInstance, FunctionMigrationStatus.Pending);
        }

        AddUnsupportedFormatEwi(node, ctx, originalFormat);
        return CreateToCharExpression(node, arguments, ctx);
    }

    /// <summary>
    /// A literal must have a plain-digit integer part. Other values are refused only for
    /// float-family types; an unknown type passes.
    /// </summary>
    private static bool IsZeroPadValueDigitBounded(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var value = UnwrapUnarySign(node.ArgumentList.Arguments[ValueArgumentIndex].GetExpression());
        if (value is SqlLiteralExpr literal)
        {
            return TryGetLiteralDigitBound(literal, out _);
        }

        var argumentType = GetArgumentType(node, context);
        return argumentType == null || !ApproximateNumericTypes.Contains(argumentType.Value);
    }

    /// <summary>
    /// Strips any number of nested unary minus or plus nodes, so -(+x) yields x.
    /// </summary>
    private static SqlExpr? UnwrapUnarySign(SqlExpr? expression)
    {
        while (expression is SqlUnaryExpr unary and (SqlNegate or SqlPositive))
        {
            expression = unary.Expr;
        }

        return expression;
    }

    /// <summary>
    /// forceOriginalType goes straight to the type solver; TryGetProvedIntegerDigits sets it when
    /// reading the source call.
    /// </summary>
    private static SqlSymbolType? GetArgumentType(
        SqlFunctionExpr node,
        TSqlToSnowContext context,
        bool forceOriginalType = false)
    {
        var valueArgument = node.ArgumentList.Arguments[ValueArgumentIndex];
        var valueExpression = valueArgument.GetExpression();
        if (valueExpression is null)
        {
            return null;
        }

        return GetExpressionType(valueExpression, context, forceOriginalType);
    }

    private static SqlSymbolType? GetExpressionType(
        SqlExpr expression,
        TSqlToSnowContext context,
        bool forceOriginalType = false)
    {
        return GetExpressionType(expression, context.SymbolResolver, forceOriginalType);
    }

    private static SqlSymbolType? GetExpressionType(
        SqlExpr expression,
        IAnsiSymbolResolver resolver,
        bool forceOriginalType = false)
    {
        // Symbols are looked up through the given resolver.
        var typeSolver = TSqlTypeSolver.Instance;
        return typeSolver.GetType(
            expression,
            key => resolver.GetSymbol(key),
            forceOriginalType: forceOriginalType
        );
    }

    /// <summary>
    /// Two-argument calls carry no culture. Scaling pictures without a group separator print no
    /// culture-specific characters, so any culture is accepted for them. Otherwise the culture must
    /// be the literal en-US.
    /// </summary>
    private static bool HasSupportedCulture(SqlFunctionExpr node, string formatString)
    {
        if (node.ArgumentList.Arguments.Count == MinimumArgumentCount)
        {
            return true;
        }

        if (IsCultureInvariantScalingFormat(formatString))
        {
            return true;
        }

        var cultureExpression = node.ArgumentList.Arguments[CultureArgumentIndex].GetExpression();
        if (cultureExpression?.GetSingleInnerExpr() is not SqlLiteralExpr cultureLiteral)
        {
            return false;
        }

        // Quotes are removed before the case-insensitive comparison, so 'EN-US' also matches.
        var cultureText = LiteralEmitterUtils.RemoveQuotes(cultureLiteral.Literal.Text);
        return string.Equals(cultureText, EnUsCulture, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// '0,,' counts as culture-invariant, while '#,##0,' prints group separators and needs en-US.
    /// </summary>
    private static bool IsCultureInvariantScalingFormat(string formatString)
    {
        return TryMatchSupportedScalingFormat(formatString, out var match) &&
            !match.Groups[1].Value.Contains(GroupSeparator, StringComparison.Ordinal);
    }

    private static bool IsGroupedIntegerFormat(string formatString)
    {
        return string.Equals(formatString, GroupedIntegerFormatLiteral, StringComparison.Ordinal);
    }

    /// <summary>
    /// Matches plain custom pictures. It refuses percent pictures and integer parts ending in a
    /// comma, which are scaling pictures handled elsewhere.
    /// </summary>
    private static bool TryMatchPlainNumericFormat(
        string formatString,
        out System.Text.RegularExpressions.Match match)
    {
        match = System.Text.RegularExpressions.Match.Empty;
        if (string.IsNullOrEmpty(formatString))
        {
            return false;
        }

        var parsedMatch = SupportedFormatRegex.Match(formatString);
        if (!parsedMatch.Success ||
            HasPercentSymbol(parsedMatch) ||
            parsedMatch.Groups[2].Value.EndsWith(GroupSeparator, StringComparison.Ordinal))
        {
            return false;
        }

        match = parsedMatch;
        return true;
    }

    /// <summary>
    /// Finds an integer width for the TO_CHAR model from the value's exact type. A current value
    /// that is a name or cast with an exact width is used directly. Otherwise the source call's
    /// value is used, with its original type, when it is a name, a cast or a one-argument ABS. When
    /// the source scale exceeds the picture's decimals, one digit is added for the rounding carry.
    /// </summary>
    private static bool TryGetProvedIntegerDigits(
        SqlFunctionExpr node,
        TSqlToSnowContext context,
        string originalFormat,
        System.Text.RegularExpressions.Match match,
        out int integerDigits,
        out int roundingScale)
    {
        integerDigits = 0;
        roundingScale = NoRoundingNeeded;

        // Only measured pictures get a proved width; the others keep the default.
        if (!MeasuredNumericPictures.Contains(originalFormat) ||
            !HasSupportedCulture(node, originalFormat))
        {
            return false;
        }

        var decimalPart = string.Empty;
        if (match.Groups[3].Success)
        {
            decimalPart = match.Groups[3].Value;
        }

        var decimalCount = GetDecimalCount(decimalPart);

        var valueExpression = node.ArgumentList.Arguments[ValueArgumentIndex].GetExpression();
        // Example: DECIMAL(10,4) with '#,##0.00' has 6 integer digits. Scale 4 exceeds the 2
        // decimals, so the width becomes 7 digits and the value is rounded to 2 places.
        if ((valueExpression is SqlExprName or SqlCast) &&
            GetArgumentType(node, context) is { } expressionType &&
            TryGetExactNumericWidth(expressionType, out integerDigits, out var scale))
        {
            if (scale > decimalCount)
            {
                integerDigits += 1;
                roundingScale = decimalCount;
            }

            return true;
        }

        // The source call holds the value before earlier rewrites; the current node is used when
        // there is none.
        var sourceCall = context.OriginalNode as SqlFunctionExpr ?? node;
        var formattedValue = sourceCall.ArgumentList.Arguments[ValueArgumentIndex].GetExpression();
        var widthPreservingWrapper = IsWidthPreservingExactNumericWrapper(formattedValue);

        if (formattedValue is not SqlExprName and not SqlCast && !widthPreservingWrapper)
        {
            return false;
        }

        var argumentType = GetArgumentType(sourceCall, context, forceOriginalType: true);
        if (argumentType == null || !TryGetExactNumericWidth(argumentType, out integerDigits, out int argumentScale))
        {
            return false;
        }

        if (argumentScale > decimalCount)
        {
            integerDigits += 1;
        }

        // Outside ABS, a source width of at most 13 digits gains nothing over the default, so no
        // proof is reported.
        if (!widthPreservingWrapper && integerDigits <= DefaultMaxIntegerDigits)
        {
            integerDigits = 0;
            return false;
        }

        // Under ABS, the value is rounded to the picture's decimal count.
        if (widthPreservingWrapper)
        {
            roundingScale = decimalCount;
        }

        return true;
    }

    /// <summary>
    /// Integer digits are precision minus scale. A type with no integer digits, such as
    /// DECIMAL(5,5), fails.
    /// </summary>
    private static bool TryGetExactNumericWidth(
        SqlSymbolType argumentType,
        out int integerDigits,
        out int scale)
    {
        integerDigits = 0;
        if (!TryGetExactNumericPrecisionAndScale(argumentType, out var precision, out scale))
        {
            return false;
        }

        integerDigits = precision - scale;

        if (integerDigits > 0)
        {
            return true;
        }

        integerDigits = 0;
        return false;
    }

    /// <summary>
    /// Fixed-width types come from FixedWidthExactNumericTypes. DECIMAL and NUMERIC need a declared
    /// precision from 1 to 38, and an absent scale counts as 0.
    /// </summary>
    private static bool TryGetExactNumericPrecisionAndScale(
        SqlSymbolType argumentType,
        out int precision,
        out int scale)
    {
        precision = 0;
        scale = 0;

        if (FixedWidthExactNumericTypes.TryGetValue(
            argumentType.Value,
            out var fixedWidth))
        {
            precision = fixedWidth.IntegerDigits + fixedWidth.Scale;
            scale = fixedWidth.Scale;
            return true;
        }

        var size = argumentType.Size;
        if (size is not { } resolvedSize ||
            !resolvedSize.HasPrecision ||
            !DeclaredPrecisionExactNumericTypes.Contains(argumentType.Value) ||
            resolvedSize.Precision <= 0 ||
            resolvedSize.Precision > MaxPrecisionDigits)
        {
            return false;
        }

        precision = (int)resolvedSize.Precision;
        if (resolvedSize.HasScale)
        {
            scale = (int)resolvedSize.Scale;
        }

        return true;
    }

    /// <summary>
    /// Matches an unbracketed call named ABS, case-insensitively, with exactly one argument.
    /// </summary>
    private static bool IsWidthPreservingExactNumericWrapper(SqlExpr? argument)
        => argument is SqlFunctionExpr
            {
                Name: TSqlSingleNameExpr { Name: { } functionName and not TSqlBracketedIdent },
                ArgumentList.Arguments.Count: 1
            } && string.Equals(functionName.Text, "ABS", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Counts the ASCII digits in a model, both 9 and 0, for the 38-digit limit; 'FM9,990.00' has
    /// 6.
    /// </summary>
    private static int CountFormatDigits(string snowflakeFormat)
    {
        var count = 0;
        foreach (var character in snowflakeFormat)
        {
            if (char.IsAsciiDigit(character))
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Pictures whose converters can handle an unresolved value type.
    /// </summary>
    private static bool IsSpecialNumericFormat(string formatString)
    {
        return IsSupportedScalingFormat(formatString) ||
            string.Equals(formatString, EnUsN2FormatLiteral, StringComparison.Ordinal) ||
            ZeroPadLiteralTailRegex.IsMatch(formatString) ||
            ForcedDigitGroupsFormatRegex.IsMatch(formatString);
    }

    private static bool IsSupportedScalingFormat(string formatString)
    {
        return TryMatchSupportedScalingFormat(formatString, out _);
    }

    /// <summary>
    /// Rejects adjacent separators inside the base and more than 12 trailing commas.
    /// </summary>
    private static bool TryMatchSupportedScalingFormat(
        string formatString,
        out System.Text.RegularExpressions.Match match)
    {
        match = ScaleByThousandsFormatRegex.Match(formatString);
        return match.Success &&
            !match.Groups[1].Value.Contains(AdjacentGroupSeparators) &&
            match.Groups[2].Value.Length <= MaxScalingCommas;
    }

    private static bool IsTwoArgPrefixedCurrencyFormat(SqlFunctionExpr node)
    {
        if (node.ArgumentList.Arguments.Count != MinimumArgumentCount)
        {
            return false;
        }

        return PrefixedCurrencyPictures.ContainsKey(GetFormatString(node));
    }

    private static bool IsTwoArgRoundedIntegerFormat(SqlFunctionExpr node)
    {
        if (node.ArgumentList.Arguments.Count != MinimumArgumentCount)
        {
            return false;
        }

        return RoundedIntegerPictures.ContainsKey(GetFormatString(node));
    }

    private static bool IsTwoArgForcedDigitPercentFormat(SqlFunctionExpr node)
    {
        if (node.ArgumentList.Arguments.Count != MinimumArgumentCount)
        {
            return false;
        }

        var match = SupportedFormatRegex.Match(GetFormatString(node));
        return match.Success &&
            HasPercentSymbol(match) &&
            !match.Groups[3].Success &&
            match.Groups[2].Value.Contains('0') &&
            !match.Groups[2].Value.EndsWith(GroupSeparator, StringComparison.Ordinal);
    }

    /// <summary>
    /// Returns the same list when there is no culture argument, and otherwise a new list without
    /// it.
    /// </summary>
    private static SqlArgumentList RemoveCultureArgument(SqlArgumentList arguments)
    {
        if (arguments.Arguments.Count != ArgumentCountWithCulture)
        {
            return arguments;
        }

        var generationArguments = arguments.Arguments.ToList();
        generationArguments.RemoveAt(CultureArgumentIndex);
        return Sql.ArgumentList(generationArguments);
    }

    /// <summary>
    /// Builds a new list in which the format argument is a literal holding the given model text.
    /// </summary>
    private static SqlArgumentList ReplaceFormatArgument(
        SqlArgumentList arguments,
        string newFormat)
    {
        var generationArguments = arguments.Arguments.ToList();
        generationArguments[FormatArgumentIndex] =
            Sql.Argument(Sql.LiteralExpr(newFormat));
        return Sql.ArgumentList(generationArguments);
    }

    /// <summary>
    /// Copies the FORMAT call under the name TO_CHAR with the new arguments.
    /// </summary>
    private static SqlFunctionExpr CreateToCharExpression(
        SqlFunctionExpr node,
        SqlArgumentList arguments,
        TSqlToSnowContext ctx)
    {
        return node.Copy(
            TSql.SingleNameExpr("TO_CHAR"),
            arguments,
            ctx);
    }

    /// <summary>
    /// Returns the literal text as written, quotes included, or empty text when the format argument
    /// is not a single literal.
    /// </summary>
    private static string GetFormatString(SqlFunctionExpr node)
    {
        var formatExpression = node.ArgumentList.Arguments[FormatArgumentIndex].GetExpression();
        if (formatExpression?.GetSingleInnerExpr() is not SqlLiteralExpr formatLiteral)
        {
            return string.Empty;
        }

        return formatLiteral.Literal.Text;
    }

    /// <summary>
    /// True for a leading or trailing percent in a SupportedFormatRegex match.
    /// </summary>
    private static bool HasPercentSymbol(System.Text.RegularExpressions.Match match)
    {
        return match.Groups[1].Success && match.Groups[1].Value == PercentSymbol ||
            match.Groups[4].Success && match.Groups[4].Value == PercentSymbol;
    }

    /// <summary>
    /// Appends the cleaned decimal part, then puts % before or after. For example,
    /// 'FM9,999,999,999,999' with decimals '00' gives 'FM9,999,999,999,999.00%'.
    /// </summary>
    private static string BuildPercentFormat(
        string baseFormat,
        string decimalPart,
        bool isPrefix)
    {
        var percentFormat = string.IsNullOrEmpty(decimalPart)
            ? baseFormat
            : baseFormat + DecimalSeparator + CleanDecimalPart(decimalPart);

        return isPrefix
            ? PercentSymbol + percentFormat
            : percentFormat + PercentSymbol;
    }

    /// <summary>
    /// Drops commas and dots from a decimal part and maps # to the optional digit 9, so '0#'
    /// becomes '09'.
    /// </summary>
    private static string CleanDecimalPart(string decimalPart)
    {
        return decimalPart
            .Replace(GroupSeparator, string.Empty)
            .Replace(DecimalSeparator, string.Empty)
            .Replace('#', '9');
    }

    /// <summary>
    /// Empty, negative or unparsable text gives the default, and larger values are clamped to 38.
    /// </summary>
    private static int ParsePrecision(string value, int defaultValue)
    {
        if (string.IsNullOrEmpty(value))
        {
            return defaultValue;
        }

        if (!int.TryParse(value, out int precision) || precision < 0)
        {
            return defaultValue;
        }

        return Math.Min(precision, MaxPrecisionDigits);
    }

    /// <summary>
    /// Builds the text 'TM9(decimals,3)', for example 'TM9(2,3)'.
    /// </summary>
    private static string BuildTm9Format(int decimals)
    {
        return $"TM9({decimals},{ThousandsDivisorZeros})";
    }

    /// <summary>
    /// Classifies a FORMAT whose value is ROUND(x, 2) rendered with the '0.00' format string.
    /// </summary>
    public static TSqlTwoDecimalRoundedValueKind ClassifyTwoDecimalRoundedValue(
        SqlFunctionExpr sourceCall,
        IAnsiSymbolResolver resolver,
        out string exactModel)
    {
        // A variable or parameter anywhere inside ROUND's operand makes the result Unproved.
        exactModel = string.Empty;
        if (!TryGetTwoDecimalRoundedValue(sourceCall, out var value) ||
            value.DescendentCompounds(false)
            .OfType<SqlExprName>()
            .Any(IsVariableOrParameterName))
        {
            return TSqlTwoDecimalRoundedValueKind.Unproved;
        }

        // A float-typed factor anywhere in a product classifies the value as Double.
        if (IsRoundedDoubleOperand(value, resolver))
        {
            return TSqlTwoDecimalRoundedValueKind.Double;
        }

        // An exact name or cast gets a fixed model. DECIMAL(10,4) has 6 integer digits, giving
        // 'FM999990.00'.
        if (value.GetSingleInnerExpr() is SqlExprName or SqlCast &&
            GetExpressionType(value.GetSingleInnerExpr()!, resolver) is { } valueType &&
            TryGetExactNumericWidth(valueType, out var integerDigits, out var scale) &&
            TryCreateFixedDecimalsModel(TwoDecimalIntegerPart, integerDigits, TwoDecimalScale, out exactModel))
        {
            return TSqlTwoDecimalRoundedValueKind.Exact;
        }

        exactModel = string.Empty;
        return TSqlTwoDecimalRoundedValueKind.Unproved;
    }

    /// <summary>
    /// Requires exactly two FORMAT arguments, the literal '0.00', and a ROUND call with two
    /// arguments whose scale literal is the text 2. On success it returns ROUND's first argument.
    /// </summary>
    private static bool TryGetTwoDecimalRoundedValue(
        SqlFunctionExpr node,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlExpr? roundedValue)
    {
        roundedValue = null;
        if (node.ArgumentList.Arguments.Count == MinimumArgumentCount &&
            string.Equals(GetFormatString(node), TwoDecimalFormatLiteral, StringComparison.Ordinal) &&
            node.ArgumentList.Arguments[ValueArgumentIndex].GetExpression() is SqlFunctionExpr
            {
                Name: SqlExprName { } roundName,
                ArgumentList.Arguments: [_, { } scaleArgument]
            } roundCall &&
            string.Equals(roundName.GetName(), "ROUND", StringComparison.OrdinalIgnoreCase) &&
            scaleArgument.GetExpression()?.GetSingleInnerExpr() is SqlLiteralExpr
            {
                Literal.Text: var scaleText
            } &&
            scaleText == TwoDecimalRoundScaleText &&
            roundCall.ArgumentList.Arguments[ValueArgumentIndex].GetExpression() is { } value)
        {
            roundedValue = value;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Recurses through both sides of multiplications; any other operator ends the search for that
    /// branch.
    /// </summary>
    private static bool IsRoundedDoubleOperand(SqlExpr? operand, IAnsiSymbolResolver resolver)
    {
        var value = operand?.GetSingleInnerExpr();

        if (value is SqlMult mult)
        {
            return IsRoundedDoubleOperand(mult.Left, resolver) ||
                IsRoundedDoubleOperand(mult.Right, resolver);
        }

        return value is SqlExprName or SqlCast &&
            GetExpressionType(value, resolver) is { } valueType &&
            RoundedDoubleOperandTypes.Contains(valueType.Value);
    }

    /// <summary>
    /// The classification is read back from the decoration on the item instance. valueExpr is the
    /// whole ROUND call from the generation arguments, and roundedValue is ROUND's operand.
    /// </summary>
    private SqlExpr? TryConvertTwoDecimalRoundedValue(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        if (!TryGetTwoDecimalRoundedValue(node, out var roundedValue))
        {
            return null;
        }

        var kind = TSqlFormatValueDecorations.GetTwoDecimalRoundedValueKind(
            node,
            ctx.ItemInstance,
            out var exactModel);

        SqlExpr? valueExpr = null;
        if (kind == TSqlTwoDecimalRoundedValueKind.Unproved ||
            (valueExpr = arguments.Arguments[ValueArgumentIndex].GetExpression()) is null)
        {
            return MarkUnprovedSourceTypedPicture(node, ctx, originalFormat, arguments);
        }

        // Double values get the CASE rendering, with the ROUND call passed first and its operand
        // second.
        if (kind == TSqlTwoDecimalRoundedValueKind.Double)
        {
            return RenderTwoDecimalDouble(valueExpr, roundedValue);
        }

        // Exact values use the model stored at classification time.
        return CreateToCharExpression(
            node,
            CreateToCharArguments(valueExpr, exactModel!),
            ctx);
    }

    /// <summary>
    /// Chooses the rendering by magnitude. Below 1e13 it uses the narrow model and turns -0.00 into
    /// 0.00. Below 1e15 it uses the rounded value reduced by RoundToFifteenDigits. Below 1e36 it
    /// uses the unrounded value reduced to an integer the same way. Anything larger renders the
    /// rounded value with the wide model.
    /// </summary>
    private static SqlExpr RenderTwoDecimalDouble(SqlExpr roundedValue, SqlExpr unroundedValue)
    {
        var modelCast = TSqlFunctionCallBuilder.Call(
            "TO_CHAR",
            roundedValue,
            Sql.LiteralExpr(TwoDecimalNarrowDoubleModel));
        var zeroCanonical = TSqlFunctionCallBuilder.Call(
            "REPLACE",
            modelCast,
            Sql.LiteralExpr(TwoDecimalNegativeZero),
            Sql.LiteralExpr(TwoDecimalZero));

        var roundedFractional = TSqlGroupedPercentRendering.RoundToFifteenDigits(
            roundedValue, TwoDecimalFractionalSourceScale, TwoDecimalFractionalRoundedScale);
        var unroundedIntegral = TSqlGroupedPercentRendering.RoundToFifteenDigits(
            unroundedValue,
            TwoDecimalIntegralSourceScale,
            TwoDecimalIntegralRoundedScale);

        return Sql.CaseExpr(
            null,
            new SqlCaseOption[]
            {
                Sql.CaseWhen(IsBelow(roundedValue, TwoDecimalNarrowDoubleBound), zeroCanonical),
                Sql.CaseWhen(
                    IsBelow(roundedValue, TwoDecimalIntegralDoubleBound),
                    TSqlFunctionCallBuilder.Call(
                        "TO_CHAR", roundedFractional, Sql.LiteralExpr(TwoDecimalWideDoubleModel))),
                Sql.CaseWhen(
                    IsBelow(unroundedValue, TwoDecimalWideDoubleBound),
                    TSqlFunctionCallBuilder.Call(
                        "TO_CHAR", unroundedIntegral, Sql.LiteralExpr(TwoDecimalWideDoubleModel))),
                Sql.CaseElse(
                    TSqlFunctionCallBuilder.Call(
                        "TO_CHAR", roundedValue, Sql.LiteralExpr(TwoDecimalWideDoubleModel)))
            });
    }

    /// <summary>
    /// Builds ABS(value) &lt; bound, with the bound as a numeric literal.
    /// </summary>
    private static SqlExpr IsBelow(SqlExpr value, string bound)
    {
        return Sql.Lt(
            TSqlFunctionCallBuilder.Call("ABS", value),
            Sql.SignedNumericLiteral(Sql.Literal(bound, LiteralKind.Numeric)));
    }

    /// <summary>
    /// Generic custom-picture conversion. The integer width defaults to 13 digits and is replaced
    /// when TryGetProvedIntegerDigits proves a source type.
    /// </summary>
    private SqlFunctionExpr ConvertNumericFormat(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        // An unparsable picture keeps its original format text in TO_CHAR and gets an
        // unsupported-pattern EWI.
        if (!TryMatchPlainNumericFormat(originalFormat, out var match))
        {
            AddUnsupportedFormatEwi(node, ctx, originalFormat);
            return CreateToCharExpression(node, arguments, ctx);
        }

        var integerDigits = DefaultMaxIntegerDigits;
        var roundingScale = NoRoundingNeeded;
        if (TryGetProvedIntegerDigits(
            node,
            ctx,
            originalFormat,
            match,
            out var provedIntegerDigits,
            out var provedRoundingScale))
        {
            integerDigits = provedIntegerDigits;
            roundingScale = provedRoundingScale;
        }

        if (TryBuildNumericFormat(
            node,
            match,
            integerDigits,
            out var snowflakeFormat,
            out var useDynamicFormat))
        {
            // A model sized from a literal value, or TM9, is taken as matching; any other model is
            // marked as possibly differing.
            if (!useDynamicFormat)
            {
                EwiProcessor.AddEwiDecoration(node, ctx.OriginalNode, ctx, IssueName.FormatFunctionResultMayDiffer, CommentPos.Above, new[] { originalFormat });
            }

            var generationArguments = ReplaceFormatArgument(arguments, snowflakeFormat);
            // A proved width can require rounding the value first, so that any carry fits in the
            // added digit.
            if (roundingScale != NoRoundingNeeded)
            {
                generationArguments = RoundValueArgument(generationArguments, roundingScale);
            }

            return CreateToCharExpression(node, generationArguments, ctx);
        }

        // Reached when the model would need more than 38 digits.
        AddUnsupportedFormatEwi(node, ctx, originalFormat);
        return CreateToCharExpression(node, arguments, ctx);
    }

    /// <summary>
    /// Builds the integer part of the model. zerosToAdd counts the positions from the first 0 to
    /// the end, so '#,##0' forces 1 digit and '000' forces 3. Non-literal values get room for
    /// expressionIntegerDigits, and literal values get a model sized to the literal's digits.
    /// </summary>
    private static string GetTargetFormatTemplate(
        SqlFunctionExpr node,
        string integerFormatPart,
        int expressionIntegerDigits,
        out bool useDynamicFormat)
    {
        useDynamicFormat = false;
        var containsComma = integerFormatPart.Contains(GroupSeparator[0]);
        var cleanedIntegerPart = integerFormatPart.Replace(GroupSeparator, string.Empty);

        var zerosToAdd = cleanedIntegerPart.IndexOf('0');
        if (zerosToAdd < 0) zerosToAdd = 0;
        else zerosToAdd = cleanedIntegerPart.Length - zerosToAdd;

        var templateFormat = containsComma
            ? IntegerFormatWithGroupSeparator
            : IntegerFormat;

        if (node.ArgumentList.Arguments[ValueArgumentIndex].GetExpression() is not SqlLiteralExpr numberLiteralExpr)
        {
            return CreateNumericIntegerFormat(zerosToAdd, containsComma, Math.Max(zerosToAdd, expressionIntegerDigits));
        }

        var numberLiteral = numberLiteralExpr.Literal;
        // A literal's integer digits are those before the dot, ignoring sign and dollar
        // characters; '-1234.5' gives 4.
        var parsed = numberLiteral.Text.Split(DecimalSeparator[0])[0];
        var integerLiteralDigits = parsed.Trim('+', NegativeSign[0], '$').Length;

        // With no forced digits and no integer digits in the literal, the fixed 13-digit template
        // is used.
        if (zerosToAdd == 0 && integerLiteralDigits == 0)
        {
            return templateFormat;
        }

        useDynamicFormat = true;
        return CreateNumericIntegerFormat(
            zerosToAdd,
            containsComma,
            Math.Max(zerosToAdd, integerLiteralDigits));
    }

    /// <summary>
    /// Writes the model right to left into a buffer holding FM plus the digit and separator
    /// positions. With 1 forced digit, grouping and 4 digits, the length is 7 and the result is
    /// 'FM9,990'; with 7 digits it is 'FM9,999,990'.
    /// </summary>
    private static string CreateNumericIntegerFormat(int zerosToAdd, bool containsComma, int maxIntegerDigits)
    {
        // Grouping applies only when there are more than 3 digits.
        var hasComma = containsComma && maxIntegerDigits > ThousandsDivisorZeros;
        // The length is 2 for FM, plus the digits, plus one comma for each group of three beyond
        // the first.
        var targetNumericFormatLength = Math.Max(maxIntegerDigits + 2, hasComma ? maxIntegerDigits + 2 + ((maxIntegerDigits - 1) / ThousandsDivisorZeros) : maxIntegerDigits + 2);
        var format = new char[targetNumericFormatLength];
        format[0] = 'F';
        format[1] = 'M';
        // Index i counts positions from the right end. Each fourth position holds a comma and the
        // index then skips past it; forced zeros fill the rightmost digit positions and 9s fill
        // the rest.
        for (var i = 1; i <= targetNumericFormatLength - 2; i++)
        {
            if (hasComma && i > ThousandsDivisorZeros && i % 4 == 0)
            {
                format[targetNumericFormatLength - i] = GroupSeparator[0];
                i++;
            }

            if (zerosToAdd > 0)
            {
                format[targetNumericFormatLength - i] = '0';
                zerosToAdd--;
            }
            else
            {
                format[targetNumericFormatLength - i] = '9';
            }
        }

        return new string(format);
    }

    /// <summary>
    /// TM9 is used only for grouped pictures with no forced 0 in either the integer or the decimal
    /// part, such as '#,###.##'.
    /// </summary>
    private static bool CanUseTm9Format(string integerPart, string decimalPart)
    {
        var containsComma = integerPart.Contains(GroupSeparator[0]);
        var noDigitSymbol = !integerPart.Contains('0');
        var noDecimalDigitSymbol = string.IsNullOrEmpty(decimalPart) || !decimalPart.Contains('0');
        return containsComma && noDigitSymbol && noDecimalDigitSymbol;
    }

    /// <summary>
    /// '0.0#' has the decimal part '0#' and therefore 2 decimals.
    /// </summary>
    private static int GetDecimalCount(string decimalPart)
    {
        return string.IsNullOrEmpty(decimalPart)
            ? 0
            : CleanDecimalPart(decimalPart).Length;
    }

    /// <summary>
    /// Produces the full Snowflake model from a SupportedFormatRegex match. useDynamicFormat
    /// reports whether TM9 was used or the model was sized to a literal value.
    /// </summary>
    private bool TryBuildNumericFormat(
        SqlFunctionExpr node,
        System.Text.RegularExpressions.Match match,
        int expressionIntegerDigits,
        out string snowflakeFormat,
        out bool useDynamicFormat)
    {
        snowflakeFormat = string.Empty;
        useDynamicFormat = false;

        var originalIntegerPart = match.Groups[2].Value;

        var originalDecimalPart = match.Groups[3].Success
            ? match.Groups[3].Value
            : string.Empty;

        if (CanUseTm9Format(originalIntegerPart, originalDecimalPart))
        {
            snowflakeFormat = BuildTm9Format(GetDecimalCount(originalDecimalPart));
            useDynamicFormat = true;
            return true;
        }

        // Pictures with only a decimal part, such as '.00', get the fixed 13-digit integer model.
        if (string.IsNullOrEmpty(originalIntegerPart))
        {
            snowflakeFormat = IntegerFormat;
            useDynamicFormat = false;
        }
        else
        {
            snowflakeFormat = GetTargetFormatTemplate(
                node,
                originalIntegerPart,
                expressionIntegerDigits,
                out useDynamicFormat);
        }

        // For example, '#,##0.0#' appends '.09' after the integer model.
        if (!string.IsNullOrEmpty(originalDecimalPart))
        {
            snowflakeFormat += DecimalSeparator + CleanDecimalPart(originalDecimalPart);
        }

        // Fails when the total digit count exceeds 38, and the caller then reports the picture as
        // unsupported.
        if (CountFormatDigits(snowflakeFormat) > MaxPrecisionDigits)
        {
            snowflakeFormat = string.Empty;
            useDynamicFormat = false;
            return false;
        }

        return true;
    }

    /// <summary>
    /// The EWI receives the picture text without its quotes.
    /// </summary>
    private void AddUnsupportedFormatEwi(SqlFunctionExpr node, TSqlToSnowContext ctx, string originalFormat)
    {
        var formatWithoutQuotes = LiteralEmitterUtils.RemoveQuotes(originalFormat);
        EwiProcessor.AddEwiDecoration(node, ctx.OriginalNode, ctx, IssueName.FormatPatternNotSupported, CommentPos.Above, new[] { formatWithoutQuotes });
    }

    /// <summary>
    /// Handles two-argument '#,0', '#' and '##' by rounding to an integer. When no model can be
    /// built, a resolved type lets later converters try, while an unresolved type is reported as
    /// unsupported here.
    /// </summary>
    private SqlExpr? TryConvertRoundedIntegerPicture(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        if (!IsTwoArgRoundedIntegerFormat(node) ||
            !RoundedIntegerPictures.TryGetValue(originalFormat, out var picture))
        {
            return null;
        }

        var valueExpr = arguments.Arguments[ValueArgumentIndex].GetExpression();
        if (valueExpr is null)
        {
            return null;
        }

        if (!TryGetRoundedIntegerModel(node, ctx, picture, out var snowflakeFormat))
        {
            if (!IsArgumentTypeUnresolved(node, ctx))
            {
                return null;
            }

            AddUnsupportedFormatEwi(node, ctx, originalFormat);
            return CreateToCharExpression(node, arguments, ctx);
        }

        // '#,0' prints 0 for a zero value, so it needs no CASE.
        if (picture.ForcesADigit)
        {
            return CreateRoundedIntegerToChar(node, ctx, valueExpr, snowflakeFormat);
        }

        // With '#' pictures a zero value prints as empty text. The empty-string arm reproduces
        // that, and it is kept only when the result is provably used as a string.
        var resultUse = ClassifyResultUse(ctx);
        if (ShouldOmitRoundedIntegerEmptyStringArm(
            node,
            ctx,
            originalFormat,
            resultUse))
        {
            return CreateRoundedIntegerToChar(node, ctx, valueExpr, snowflakeFormat);
        }

        var roundedToChar = CreateRoundedIntegerToChar(node, ctx, valueExpr, snowflakeFormat);
        // Produces CASE WHEN ROUND(x, 0) = 0 THEN '' ELSE TO_CHAR(ROUND(x, 0), model) END.
        return Sql.CaseExpr(
            null,
            Sequence.Create(new List<SqlCaseOption>
            {
                Sql.CaseWhen(
                    Sql.Eql(
                        CreateRoundToInteger(valueExpr),
                        Sql.SignedNumericLiteral(0)),
                    Sql.LiteralExpr(string.Empty)),
                Sql.CaseElse(roundedToChar)
            }));
    }

    /// <summary>
    /// True means drop the empty-string arm; only StringValue keeps it, and Unproven also adds a
    /// may-differ EWI.
    /// </summary>
    private bool ShouldOmitRoundedIntegerEmptyStringArm(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        RoundedIntegerResultUse resultUse)
    {
        if (resultUse == RoundedIntegerResultUse.Unproven)
        {
            EwiProcessor.AddEwiDecoration(node, ctx.OriginalNode, ctx, IssueName.FormatFunctionResultMayDiffer, CommentPos.Above, new[] { originalFormat });
        }

        return resultUse != RoundedIntegerResultUse.StringValue;
    }

    private static SqlFunctionExpr CreateRoundedIntegerToChar(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        SqlExpr valueExpr,
        string snowflakeFormat)
    {
        var arguments = Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(CreateRoundToInteger(valueExpr)),
            Sql.Argument(Sql.LiteralExpr(snowflakeFormat))
        });

        return CreateToCharExpression(node, arguments, ctx);
    }

    /// <summary>
    /// Uses a minimum of one forced digit for '#,0' and none for '#'. INT with '#,0' gives 10
    /// digits and 'FM9,999,999,990', and the literal 42 with '#' gives 'FM99'.
    /// </summary>
    private static bool TryGetRoundedIntegerModel(
        SqlFunctionExpr node,
        TSqlToSnowContext context,
        RoundedIntegerPicture picture,
        out string model)
    {
        model = string.Empty;

        if (!TryGetRoundedValueIntegerDigits(node, context, out var integerDigits))
        {
            return false;
        }

        var minimumIntegerDigits = picture.ForcesADigit ? 1 : 0;
        var candidateModel = CreateNumericIntegerFormat(minimumIntegerDigits, picture.IsGrouped, integerDigits);
        if (CountFormatDigits(candidateModel) > MaxPrecisionDigits)
        {
            return false;
        }

        model = candidateModel;
        return true;
    }

    /// <summary>
    /// Finds the width of the rounded value. DECIMAL(5,2) can hold 999.99, which rounds to 1000, so
    /// one digit is added to its 3 integer digits, giving 4. Decimals without a declared precision
    /// and unresolved non-variable values get 38.
    /// </summary>
    private static bool TryGetRoundedValueIntegerDigits(
        SqlFunctionExpr node,
        TSqlToSnowContext context,
        out int integerDigits)
    {
        integerDigits = 0;
        var value = UnwrapUnarySign(node.ArgumentList.Arguments[ValueArgumentIndex].GetExpression());
        if (value is SqlLiteralExpr literal)
        {
            if (IsLiteralApproximate(literal))
            {
                return false;
            }

            // The return value can be ignored here, because IsLiteralApproximate already required
            // the literal to parse. NULL gives 0, which the next line raises to 1.
            TryGetLiteralDigitBound(literal, out integerDigits);

            integerDigits = Math.Max(integerDigits, 1);
            return true;
        }

        var argumentType = GetArgumentType(node, context);
        if (argumentType == null)
        {
            // Unresolved variables or parameters fail; other unresolved values assume the 38-digit
            // maximum.
            if (IsArgumentUnresolvedVariableOrParameter(node, context))
            {
                return false;
            }

            integerDigits = MaxPrecisionDigits;
            return true;
        }

        if (ApproximateNumericTypes.Contains(argumentType.Value))
        {
            return false;
        }

        if (TryGetExactNumericPrecisionAndScale(argumentType, out var precision, out var scale))
        {
            integerDigits = precision - scale;
            if (integerDigits <= 0)
            {
                integerDigits = 0;
                return false;
            }

            if (scale > 0)
            {
                integerDigits += 1;
            }

            return true;
        }

        if (ScalableExactNumericTypes.Contains(argumentType.Value))
        {
            integerDigits = MaxPrecisionDigits;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Walks up the parents, skipping argument, cast-operand, parenthesis and alias wrappers. A
    /// numeric CAST or CONVERT target gives NumericConversion, and an operation with a character
    /// literal operand, as in 'Total: ' + FORMAT(x, '#'), gives StringValue. After a SELECT body,
    /// further select bodies and queries are skipped, and a script statement gives StringValue.
    /// Anything else is Unproven.
    /// </summary>
    private static RoundedIntegerResultUse ClassifyResultUse(TSqlToSnowContext context)
    {
        var passedThroughScalarSubquery = false;
        foreach (var parent in context.GetParents())
        {
            if (parent is SqlArgumentBase or SqlArgumentList or SqlCastOperand or SqlParenthesizedExpr
                or SqlExprAliasBase)
            {
                continue;
            }

            if (passedThroughScalarSubquery)
            {
                if (parent is SqlSelectBody or ISqlQuery)
                {
                    continue;
                }

                return parent is IScriptStat
                    ? RoundedIntegerResultUse.StringValue
                    : RoundedIntegerResultUse.Unproven;
            }

            if (parent is SqlCastSpecification cast)
            {
                return ClassifyConversionTarget(cast.Target.GetDataType(), context);
            }

            if (parent is SqlFunctionExpr function &&
                string.Equals(function.GetFunctionName(), "CONVERT", StringComparison.OrdinalIgnoreCase))
            {
                // CONVERT counts only when its first argument is a simple data type.
                return function.ArgumentList.Arguments.First is TSqlDataTypeArgument
                {
                    DataType: SqlSimpleDataType { Value: var targetType }
                } ? ClassifyConversionTarget(targetType, context) : RoundedIntegerResultUse.Unproven;
            }

            if (parent is SqlBinaryOperation binary && (IsCharacterLiteral(binary.Left) || IsCharacterLiteral(binary.Right)))
            {
                return RoundedIntegerResultUse.StringValue;
            }

            if (parent is SqlSelectBody)
            {
                passedThroughScalarSubquery = true;
                continue;
            }

            return RoundedIntegerResultUse.Unproven;
        }

        return RoundedIntegerResultUse.Unproven;
    }

    private static RoundedIntegerResultUse ClassifyConversionTarget(
        SqlType? targetType,
        TSqlToSnowContext context)
    {
        return IsNumericConversionTarget(targetType, context)
            ? RoundedIntegerResultUse.NumericConversion
            : RoundedIntegerResultUse.Unproven;
    }

    /// <summary>
    /// Reads the raw literal text, drops a leading N prefix and checks for an opening quote, so
    /// N'abc' counts and 42 does not.
    /// </summary>
    private static bool IsCharacterLiteral(SqlExpr? expression)
    {
        if (expression is not ISqlLiteral literalExpression)
        {
            return false;
        }

        var literal = literalExpression.GetLiteral(LiteralFormat.Raw).TrimStart('N', 'n');
        return literal.Length >= 2 && literal[0] == '\'';
    }

    /// <summary>
    /// A target is numeric when it is in the exact or float sets or among the mapped numeric types.
    /// </summary>
    private static bool IsNumericConversionTarget(SqlType? targetType, TSqlToSnowContext context)
    {
        return targetType is { } exactTargetType &&
            (ScalableExactNumericTypes.Contains(exactTargetType) ||
            ApproximateNumericTypes.Contains(exactTargetType) ||
            context.Mappings.NumericTypes.Contains(exactTargetType));
    }

    /// <summary>
    /// Converts pictures like '000 kg'. The value is rounded to an integer. If its magnitude has at
    /// least as many digits as there are zeros, it prints plainly; otherwise it is padded with the
    /// FM zero model. The tail is then appended, so 7 gives '007 kg' and 1234 gives '1234 kg'.
    /// </summary>
    private static SqlExpr? TryConvertZeroPadWithLiteralTail(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        var match = ZeroPadLiteralTailRegex.Match(originalFormat);
        // Float-typed values and literals with non-digit integer parts are left to later
        // converters.
        if (!match.Success || !IsZeroPadValueDigitBounded(node, ctx))
        {
            return null;
        }

        var zeros = match.Groups[1].Value;
        var tail = match.Groups[2].Value;
        var valueExpr = arguments.Arguments[ValueArgumentIndex].GetExpression();
        if (valueExpr is null)
        {
            return null;
        }

        var pad = Sql.FunctionExpr(
            Sql.SingleNameExpr("ABS"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(CreateRoundToInteger(valueExpr))
            }));
        var digitBound = Sql.FunctionExpr(
            Sql.SingleNameExpr("POWER"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.SignedNumericLiteral(PowerBase)),
                Sql.Argument(Sql.SignedNumericLiteral(zeros.Length))
            }));
        var fitsCondition = Sql.GtEq(pad, digitBound);
        // The plain rendering takes over once the value is too wide for the fixed zero model.
        var plainText = Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_VARCHAR"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(CreateRoundToInteger(valueExpr))
            }));
        var paddedArguments = Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(CreateRoundToInteger(valueExpr)),
            Sql.Argument(Sql.LiteralExpr("FM" + zeros))
        });
        var fixedWidthPadded = CreateToCharExpression(node, paddedArguments, ctx);
        var conditional = node.Copy(
            Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(fitsCondition),
                Sql.Argument(plainText),
                Sql.Argument(fixedWidthPadded)
            }),
            ctx);
        return Sql.Concatenation(conditional, Sql.LiteralExpr(tail));
    }

    /// <summary>
    /// Builds a model from pictures like '000-00-0000'. Each separator run is quoted, and 38 minus
    /// the zero count optional 9s are prefixed, giving 'FM', 29 nines and 000"-"00"-"0000. The
    /// value is rounded to an integer first.
    /// </summary>
    private static SqlFunctionExpr? TryConvertForcedDigitGroups(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        // Approximate values and variables not declared as exact numeric are refused.
        if (!ForcedDigitGroupsFormatRegex.IsMatch(originalFormat) ||
            IsArgumentApproximateNumeric(node, ctx) ||
            ReferencesUnprovedExactVariable(node, ctx))
        {
            return null;
        }

        var numberFormat = LiteralEmitterUtils.RemoveQuotes(originalFormat);
        var zerosCount = numberFormat.Count(character => character == '0');
        var valueExpr = arguments.Arguments[ValueArgumentIndex].GetExpression();
        if (zerosCount > MaxPrecisionDigits || valueExpr is null)
        {
            return null;
        }

        var snowflakeFormat = ForcedDigitSeparatorRegex.Replace(
            numberFormat,
            separator => "\"" + separator.Value + "\"");
        var padding = new string('9', MaxPrecisionDigits - zerosCount);
        var resultFormat = "FM" + padding + snowflakeFormat;

        return CreateToCharExpression(
            node,
            CreateToCharArguments(CreateRoundToInteger(valueExpr), resultFormat),
            ctx);
    }

    /// <summary>
    /// True when the source value names a variable or parameter whose scoped declaration is absent
    /// or not exact numeric. It is also true when variables appear inside a larger expression whose
    /// type did not resolve.
    /// </summary>
    private static bool ReferencesUnprovedExactVariable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var sourceValue = GetSourceValueExpression(node, context);
        if (sourceValue is null)
        {
            return false;
        }

        var variableNames = sourceValue.DescendentCompounds(false)
            .OfType<SqlExprName>()
            .Where(IsVariableOrParameterName)
            .ToList();

        if (variableNames.Count == 0)
        {
            return false;
        }

        var parents = context.GetParents();
        if (variableNames.Any(name => !IsDeclaredExactNumeric(parents, name, context)))
        {
            return true;
        }

        return UnwrapUnarySign(sourceValue) is not SqlExprName && IsArgumentTypeUnresolved(node, context);
    }

    /// <summary>
    /// Requires a scoped declaration with a mapped numeric type outside the float family.
    /// </summary>
    private static bool IsDeclaredExactNumeric(
        Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents,
        SqlExprName variableName,
        TSqlToSnowContext context)
    {
        if (TSqlScopedVariableDeclarations.TryGetDeclaredType(parents, variableName.GetName(), out var declaredType) &&
            declaredType is { } exactType &&
            context.Mappings.NumericTypes.Contains(exactType.Value))
        {
            return !ApproximateNumericTypes.Contains(exactType.Value);
        }

        return false;
    }

    /// <summary>
    /// Only uppercase 'N2' with two arguments gets this fixed model; 'n2' falls through to the
    /// standard number converter.
    /// </summary>
    private static SqlFunctionExpr? TryConvertEnUsN2(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        if (!string.Equals(originalFormat, EnUsN2FormatLiteral, StringComparison.Ordinal))
        {
            return null;
        }

        if (node.ArgumentList.Arguments.Count != MinimumArgumentCount)
        {
            return null;
        }

        return CreateToCharExpression(
            node,
            ReplaceFormatArgument(arguments, EnUsN2SnowflakeFormat),
            ctx);
    }

    /// <summary>
    /// Converts '0,,'-style pictures. The value is rounded to a multiple of 10^(3*commas), divided,
    /// and rounded again to an integer; with '0,,', 2,400,000 becomes 2,000,000 and prints 2.
    /// Ungrouped bases use TO_VARCHAR, and grouped bases use the 37-digit grouped model.
    /// </summary>
    private static SqlFunctionExpr? TryConvertScaleByThousands(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        if (!TryMatchSupportedScalingFormat(originalFormat, out var match))
        {
            return null;
        }

        var baseFormat = match.Groups[1].Value;
        var commaCount = match.Groups[2].Value.Length;
        var containsGroupSeparator = baseFormat.Contains(GroupSeparator, StringComparison.Ordinal);

        // The quotient must fit in 32 integer digits: a 38-digit bound with 2 commas leaves 32,
        // which passes.
        if (!TryGetScaledValueDigitBound(node, ctx, out var digitBound) ||
            digitBound - ThousandsDivisorZeros * commaCount > SnowflakeQuotientIntegerDigits)
        {
            return null;
        }

        // Grouped bases are converted only in two-argument calls.
        if (containsGroupSeparator && node.ArgumentList.Arguments.Count != MinimumArgumentCount)
        {
            return null;
        }

        var valueExpr = arguments.Arguments[ValueArgumentIndex].GetExpression();
        if (valueExpr is null)
        {
            return null;
        }

        // The quotient is ROUND(ROUND(x, -3c) / 10^3c, 0), where c is the comma count.
        var roundedMultiple = CreateRoundToThousandsMultiple(valueExpr, commaCount);
        var quotient = CreateRoundToInteger(Sql.Div(roundedMultiple, CreateThousandsDivisor(commaCount)));

        if (!containsGroupSeparator)
        {
            return node.Copy(
                Sql.SingleNameExpr("TO_VARCHAR"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(quotient)
                }),
                ctx);
        }

        var generationArguments = Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(quotient),
            Sql.Argument(Sql.LiteralExpr(ScaledGroupedIntegerFormat))
        });
        return CreateToCharExpression(node, generationArguments, ctx);
    }

    /// <summary>
    /// Gets the value's digit bound. A literal gives its digit count, a name or cast gives its full
    /// declared precision, and other exact types give 38. Unresolved and float values fail.
    /// </summary>
    private static bool TryGetScaledValueDigitBound(
        SqlFunctionExpr node,
        TSqlToSnowContext context,
        out int digitBound)
    {
        digitBound = 0;
        var value = node.ArgumentList.Arguments[ValueArgumentIndex].GetExpression();
        if (value is SqlLiteralExpr literal)
        {
            return TryGetLiteralDigitBound(literal, out digitBound);
        }

        var argumentType = GetArgumentType(node, context);
        if (argumentType == null)
        {
            return false;
        }

        if (value is SqlExprName or SqlCast &&
            TryGetExactNumericPrecisionAndScale(argumentType, out var precision, out _))
        {
            digitBound = precision;
            return true;
        }

        if (!ScalableExactNumericTypes.Contains(argumentType.Value))
        {
            return false;
        }

        digitBound = MaxPrecisionDigits;
        return true;
    }

    /// <summary>
    /// NULL succeeds with bound 0. Otherwise the part before the first dot, without sign and dollar
    /// characters, must be all ASCII digits, so '-123.45' gives 3 and '1e5' fails.
    /// </summary>
    private static bool TryGetLiteralDigitBound(SqlLiteralExpr literal, out int digitBound)
    {
        digitBound = 0;
        var literalText = literal.Literal.Text;
        if (string.Equals(literalText, NullLiteralText, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        var integerPart = literalText.Split(DecimalSeparator[0])[0].Trim('+', '-', '$');
        foreach (var character in integerPart)
        {
            if (!char.IsAsciiDigit(character))
            {
                return false;
            }
        }

        digitBound = integerPart.Length;
        return true;
    }

    /// <summary>
    /// Two commas give the literal 1000000.
    /// </summary>
    private static SqlSignedNumericLiteral CreateThousandsDivisor(int commaCount)
    {
        var divisor = "1" + new string('0', commaCount * ThousandsDivisorZeros);
        return Sql.SignedNumericLiteral(Sql.Literal(divisor, LiteralKind.Integer));
    }

    /// <summary>
    /// Rounds to the scaled unit with a negative scale: two commas give ROUND(x, -6).
    /// </summary>
    private static SqlFunctionExpr CreateRoundToThousandsMultiple(SqlExpr valueExpr, int commaCount)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("ROUND"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(valueExpr),
                Sql.Argument(Sql.SignedNumericLiteral(RoundToIntegerScale - (ThousandsDivisorZeros * commaCount)))
            }));
    }

    private static SqlFunctionExpr CreateRoundToInteger(SqlExpr valueExpr)
    {
        return CreateRoundToScale(valueExpr, RoundToIntegerScale);
    }

    private static SqlFunctionExpr CreateRoundToScale(SqlExpr valueExpr, int scale)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("ROUND"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(valueExpr),
                Sql.Argument(Sql.SignedNumericLiteral(scale))
            }));
    }

    /// <summary>
    /// Wraps the value argument in ROUND(value, scale) and leaves the format argument in place.
    /// </summary>
    private static SqlArgumentList RoundValueArgument(SqlArgumentList arguments, int scale)
    {
        var generationArguments = arguments.Arguments.ToList();
        generationArguments[RoundValueArgumentIndex] = Sql.Argument(
            CreateRoundToScale(
                generationArguments[RoundValueArgumentIndex].GetExpression(),
                scale));
        return Sql.ArgumentList(generationArguments);
    }

    /// <summary>
    /// 'P' and 'P1' map to the grouped 13-digit model with 2 or 1 forced decimals and a trailing %;
    /// 'P1' gives 'FM9,999,999,999,999.0%'.
    /// </summary>
    private SqlFunctionExpr? TryConvertStandardPercentFormat(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        var match = StandardPercentFormatRegex.Match(originalFormat);
        if (!match.Success)
        {
            return null;
        }

        var decimals = ParsePrecision(match.Groups[1].Value, DefaultStandardFormatDecimals);
        var snowflakeFormat = BuildPercentFormat(IntegerFormatWithGroupSeparator, new string('0', decimals), isPrefix: false);

        return CreateToCharExpression(node, ReplaceFormatArgument(arguments, snowflakeFormat), ctx);
    }

    /// <summary>
    /// 'N' gives TM9(2,3) and 'N4' gives TM9(4,3); precision above 38 is clamped.
    /// </summary>
    private SqlFunctionExpr? TryConvertStandardNumberFormat(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        var match = StandardNumberFormatRegex.Match(originalFormat);
        if (!match.Success)
        {
            return null;
        }

        var decimals = ParsePrecision(match.Groups[1].Value, DefaultStandardFormatDecimals);
        var snowflakeFormat = BuildTm9Format(decimals);
        return CreateToCharExpression(node, ReplaceFormatArgument(arguments, snowflakeFormat), ctx);
    }

    /// <summary>
    /// Currency pictures become a CASE that renders the magnitude with the picture's model and adds
    /// the prefixes and suffix by sign. With 'C', 1234.5 gives '$1,234.50' and -12.5 gives
    /// '($12.50)'. With '€ #,##0', 1234.6 rounds to '€ 1,235'.
    /// </summary>
    private SqlExpr? TryConvertPrefixedCurrencyFormat(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        if (!PrefixedCurrencyPictures.TryGetValue(originalFormat, out var picture))
        {
            return null;
        }

        if (node.ArgumentList.Arguments.Count != MinimumArgumentCount)
        {
            return null;
        }

        var valueExpr = arguments.Arguments[ValueArgumentIndex].GetExpression();
        if (valueExpr is null)
        {
            return null;
        }

        if (picture.RequiresExactNumericValue &&
            (IsArgumentApproximateNumeric(node, ctx) ||
             IsArgumentUnresolvedVariableOrParameter(node, ctx)))
        {
            return null;
        }

        // A declared DECIMAL or NUMERIC without fractional scale drops the zero-text arm, so zero
        // goes through the positive arm.
        if (picture.ZeroText != null && RendersZeroWithDigit(node, ctx))
        {
            picture = picture with { ZeroText = null };
        }

        var exactCase = BuildPrefixedCurrencyCase(node, ctx, valueExpr, picture);
        // The EWI is attached to the CASE, which is the node returned in place of the call.
        if (picture.MarksCultureAssumption)
        {
            EwiProcessor.AddEwiDecoration(exactCase, ctx.OriginalNode, ctx, IssueName.FormatFunctionResultMayDiffer, CommentPos.Above, new[] { originalFormat });
        }

        return exactCase;
    }

    private static bool IsArgumentApproximateNumeric(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var value = UnwrapUnarySign(node.ArgumentList.Arguments[ValueArgumentIndex].GetExpression());
        if (value is SqlLiteralExpr literal)
        {
            return IsLiteralApproximate(literal);
        }

        var argumentType = GetArgumentType(node, context);
        return argumentType != null && ApproximateNumericTypes.Contains(argumentType.Value);
    }

    /// <summary>
    /// A literal is approximate when it has an exponent marker, a non-digit integer part, or more
    /// than 38 integer digits.
    /// </summary>
    private static bool IsLiteralApproximate(SqlLiteralExpr literal)
    {
        return literal.Literal.Text.Contains(ExponentMarker, StringComparison.OrdinalIgnoreCase) ||
            !TryGetLiteralDigitBound(literal, out var digitBound) ||
            digitBound > MaxPrecisionDigits;
    }

    /// <summary>
    /// True only when the type did not resolve and the source value mentions a name starting with
    /// @.
    /// </summary>
    private static bool IsArgumentUnresolvedVariableOrParameter(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        return IsArgumentTypeUnresolved(node, context) &&
            GetSourceValueExpression(node, context) is { } sourceValue &&
            sourceValue.DescendentCompounds(false)
            .OfType<SqlExprName>()
            .Any(IsVariableOrParameterName);
    }

    /// <summary>
    /// Names starting with @ are T-SQL variables or parameters.
    /// </summary>
    private static bool IsVariableOrParameterName(SqlExprName nameExpr)
    {
        return nameExpr.GetName()?.StartsWith(VariableNamePrefix) ?? false;
    }

    /// <summary>
    /// Prefers the value as written in the original source call over the current, possibly
    /// rewritten, node.
    /// </summary>
    private static SqlExpr? GetSourceValueExpression(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var sourceCall = node;
        if (context.OriginalNode is SqlFunctionExpr originalCall)
        {
            sourceCall = originalCall;
        }

        return sourceCall.ArgumentList.Arguments.Count > ValueArgumentIndex
            ? sourceCall.ArgumentList.Arguments[ValueArgumentIndex].GetExpression()
            : null;
    }

    /// <summary>
    /// True for DECIMAL or NUMERIC with a declared precision and either no scale or scale 0.
    /// </summary>
    private static bool RendersZeroWithDigit(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var argumentType = GetArgumentType(node, context);
        var size = argumentType != null && DeclaredPrecisionExactNumericTypes.Contains(argumentType.Value)
            ? argumentType.Size
            : null;
        return size is { HasPrecision: true } && (!size.HasScale || size.Scale == 0);
    }

    /// <summary>
    /// Negative values are rendered from -1 * (x), so the model prints an unsigned magnitude
    /// between the prefix and the suffix.
    /// </summary>
    private SqlCaseExpr BuildPrefixedCurrencyCase(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        SqlExpr valueExpr,
        PrefixedCurrencyPicture picture)
    {
        var parenthesizedValue = Sql.ParenthesizedExpr(new List<SqlExpr> { valueExpr });
        var notNullCondition = Sql.NullPredicate(
            parenthesizedValue,
            Sql.NullPredicateIsNotNull());
        var negativeCondition = Sql.Lt(
            parenthesizedValue,
            Sql.SignedNumericLiteral(0));

        var negated = Sql.SignedNumericLiteral(-1);
        var multiplyProduct = Sql.Mult(negated, Sql.ParenthesizedExpr(new List<SqlExpr> { valueExpr }));
        var negativeMagnitude = RenderMagnitude(node, ctx, multiplyProduct, picture);
        var currencyText = Sql.Concatenation(
            Sql.LiteralExpr(picture.NegativePrefix),
            negativeMagnitude);
        if (picture.NegativeSuffix.Length > 0)
        {
            currencyText = Sql.Concatenation(currencyText, Sql.LiteralExpr(picture.NegativeSuffix));
        }

        var positiveMagnitude = RenderMagnitude(node, ctx, valueExpr, picture);
        var positiveText = Sql.Concatenation(
            Sql.LiteralExpr(picture.PositivePrefix),
            positiveMagnitude);
        // The first arm tests IS NULL (a null predicate without NOT) and yields NULL. The remaining
        // arms are evaluated in order: zero text, then negative, then positive.
        var options = new List<SqlCaseOption>
        {
            Sql.CaseWhen(notNullCondition, Sql.LiteralExpr(SqlLiteral.Null))
        };
        // The zero test uses the same rounding as the magnitude, so 0.4 counts as zero for a
        // rounding picture.
        if (picture.ZeroText != null)
        {
            var zeroCondition = Sql.Eql(RoundMagnitude(parenthesizedValue, picture), Sql.SignedNumericLiteral(0));
            options.Add(Sql.CaseWhen(zeroCondition, Sql.LiteralExpr(picture.ZeroText)));
        }

        options.Add(Sql.CaseWhen(negativeCondition, currencyText));
        options.Add(Sql.CaseElse(positiveText));
        return Sql.CaseExpr(
            null,
            Sequence.Create(options));
    }

    /// <summary>
    /// Renders TO_CHAR of the magnitude with the picture's model, rounding to an integer first when
    /// the picture requires it.
    /// </summary>
    private static SqlFunctionExpr RenderMagnitude(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        SqlExpr magnitude,
        PrefixedCurrencyPicture picture)
    {
        var arguments = Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(RoundMagnitude(magnitude, picture)),
            Sql.Argument(Sql.LiteralExpr(picture.SnowflakeFormat))
        });
        return CreateToCharExpression(
            node,
            arguments,
            ctx);
    }

    private static SqlExpr RoundMagnitude(SqlExpr magnitude, PrefixedCurrencyPicture picture)
    {
        return picture.RoundsToInteger
            ? CreateRoundToInteger(magnitude)
            : magnitude;
    }

    /// <summary>
    /// '#,0%' uses a grouped 38-digit model with one forced digit and a trailing %. Exact literals
    /// and exact types render exactly, while unresolved and REAL values choose at runtime. Double
    /// types use the double rendering, except FLOAT with a declared precision of 24 or less; any
    /// other type returns null.
    /// </summary>
    private static SqlExpr? TryConvertGroupedForcedDigitPercent(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        // Unresolved variables or parameters are left to later converters.
        if (!string.Equals(
                originalFormat,
                GroupedForcedDigitPercentFormatLiteral,
                StringComparison.Ordinal) ||
            node.ArgumentList.Arguments.Count != MinimumArgumentCount ||
            arguments.Arguments[ValueArgumentIndex].GetExpression() is not { } valueExpr ||
            IsArgumentUnresolvedVariableOrParameter(node, ctx))
        {
            return null;
        }

        var snowflakeFormat = BuildPercentFormat(
            CreateNumericIntegerFormat(1, containsComma: true, MaxPrecisionDigits),
            string.Empty,
            isPrefix: false);
        if (UnwrapUnarySign(node.ArgumentList.Arguments[ValueArgumentIndex].GetExpression()) is SqlLiteralExpr literal)
        {
            return IsLiteralApproximate(literal)
                ? null
                : TSqlGroupedPercentRendering.RenderExact(valueExpr, snowflakeFormat);
        }

        var argumentType = GetArgumentType(node, ctx);
        if (argumentType is null ||
            argumentType.Value == SqlType.Real)
        {
            return TSqlGroupedPercentRendering.RenderByRuntimeType(valueExpr, snowflakeFormat);
        }

        if (ScalableExactNumericTypes.Contains(argumentType.Value))
        {
            return TSqlGroupedPercentRendering.RenderExact(valueExpr, snowflakeFormat);
        }

        return DoublePrecisionTypes.Contains(argumentType.Value)
            && argumentType.Size is not { HasPrecision: true, Precision: <= MaxSinglePrecisionFloatBits }
                ? TSqlGroupedPercentRendering.RenderDouble(valueExpr, snowflakeFormat)
                : null;
    }

    /// <summary>
    /// Handles percent pictures with forced digits. The value times 100 is rounded to the picture's
    /// decimals, rendered with a fixed model, and followed by %. Integer-only pictures are handled
    /// here only for an unresolved type; resolved ones continue down the chain.
    /// </summary>
    private SqlExpr? TryConvertRoundedPercentPicture(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        if (!TryMatchRoundedPercentPicture(originalFormat, out var integerPart, out var decimals) ||
            node.ArgumentList.Arguments.Count != MinimumArgumentCount ||
            arguments.Arguments[ValueArgumentIndex].GetExpression() is not { } valueExpr ||
            decimals == 0 && !IsArgumentTypeUnresolved(node, ctx))
        {
            return null;
        }

        // A picture whose integer part ends in 0 prints a leading zero for magnitudes below 1.
        var keepsZeroSide = integerPart.EndsWith('0');

        // The source must have an exact type with precision at most 36; otherwise the call is
        // marked unproved or passed on.
        if (!TryGetSourceTypedExactWidth(node, ctx, out var sourceInteger, out var sourceScale) ||
            sourceInteger > 36)
        {
            return MarkUnprovedSourceTypedPicture(node, ctx, originalFormat, arguments);
        }

        // Multiplying by 100 adds 2 integer digits, and rounding away fractional digits can carry
        // one more. DECIMAL(5,4) with '0.0%' gives 5-4+2 = 3, plus 1 = 4, and the model
        // 'FM9990.0'; 0.12345 renders as 12.3%.
        var integerDigits = sourceInteger - sourceScale + 2;
        if (sourceScale > decimals)
        {
            integerDigits++;
        }

        if (!TryCreateFixedDecimalsModel(integerPart, integerDigits, decimals, out var valueModel))
        {
            return MarkUnprovedSourceTypedPicture(node, ctx, originalFormat, arguments);
        }

        var roundedValue = CreateRoundToScale(
            Sql.Mult(valueExpr, Sql.SignedNumericLiteral(PercentMultiplier)),
            decimals);
        SqlExpr renderedRounded = CreateToCharExpression(
            node,
            CreateToCharArguments(roundedValue, valueModel),
            ctx);
        // Pictures without a forced integer digit, such as '#.0%', drop the leading 0 below
        // magnitude 1. So 0.004 becomes 0.4 and renders as '.4%'.
        if (!keepsZeroSide)
        {
            renderedRounded = TSqlFunctionCallBuilder.Call(
                "IFF",
                Sql.Lt(
                    TSqlFunctionCallBuilder.Call("ABS", roundedValue),
                    Sql.SignedNumericLiteral(1)),
                TSqlFunctionCallBuilder.Call(
                    "REPLACE",
                    renderedRounded,
                    Sql.LiteralExpr(LeadingZeroDecimal),
                    Sql.LiteralExpr(DecimalSeparator)),
                CreateToCharExpression(
                    node,
                    CreateToCharArguments(roundedValue, valueModel),
                    ctx));
        }

        return Sql.Concatenation(renderedRounded, Sql.LiteralExpr(PercentSymbol));
    }

    /// <summary>
    /// Handles pictures like '$0,,.0M': the captured prefix, a scaled and rounded value, then the
    /// captured suffix.
    /// </summary>
    private SqlExpr? TryConvertAffixedScalingPicture(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        var match = AffixedScalingFormatRegex.Match(originalFormat);
        if (!match.Success ||
            node.ArgumentList.Arguments.Count != MinimumArgumentCount ||
            arguments.Arguments[ValueArgumentIndex].GetExpression() is not { } valueExpr)
        {
            return null;
        }

        var negativePrefix = match.Groups[1].Value;
        var integerPart = match.Groups[2].Value;
        var commaCount = match.Groups[3].Value.Length;
        var decimals = match.Groups[4].Value.Length;
        var negativeSuffix = match.Groups[5].Value;

        // A picture with neither affix nor decimals is not handled here.
        if (negativePrefix.Length == 0 && negativeSuffix.Length == 0 && decimals == 0)
        {
            return null;
        }

        // Conversion needs at most 12 commas and 6 decimals, an exact source type, and a quotient
        // of at most 32 integer digits.
        if (commaCount > MaxScalingCommas ||
            decimals > MaxExactQuotientDecimals ||
            !TryGetSourceTypedExactWidth(node, ctx, out var sourceInteger, out var sourceScale) ||
            sourceInteger - ThousandsDivisorZeros * commaCount > SnowflakeQuotientIntegerDigits)
        {
            return MarkUnprovedSourceTypedPicture(node, ctx, originalFormat, arguments);
        }

        // DECIMAL(12,2) with '$0,,.0M' gives 12-2-6 = 4, plus one position, so 5 digits and the
        // model 'FM99990.0'.
        var integerDigits = Math.Max(sourceInteger - sourceScale - ThousandsDivisorZeros * commaCount, 0) + 1;
        if (!TryCreateFixedDecimalsModel(integerPart, integerDigits, decimals, out var valueModel))
        {
            return MarkUnprovedSourceTypedPicture(node, ctx, originalFormat, arguments);
        }

        // Computes ROUND(ABS(x), decimals - 3*commas) and divides. 1,234,567 with one decimal and
        // two commas gives ROUND(..., -5) = 1,200,000; dividing by 1,000,000 gives 1.2, printed as
        // '$1.2M'.
        var roundedScaled = CreateRoundToScale(
            TSqlFunctionCallBuilder.Call("ABS", valueExpr),
            decimals - ThousandsDivisorZeros * commaCount);
        var quotient = Sql.Div(roundedScaled, CreateThousandsDivisor(commaCount));
        // The minus sign is added only when the value is negative and its rounded quotient is
        // above zero, so -40 prints without a sign.
        var sign = TSqlFunctionCallBuilder.Call(
            "IFF",
            Sql.And(
                Sql.Lt(valueExpr, Sql.SignedNumericLiteral(0)),
                Sql.Gt(quotient, Sql.SignedNumericLiteral(0))),
            Sql.LiteralExpr(NegativeSign),
            Sql.LiteralExpr(string.Empty));

        // Pieces are concatenated in the order sign, prefix, digits, suffix.
        SqlExpr rendered = sign;
        if (negativePrefix.Length > 0)
        {
            rendered = Sql.Concatenation(rendered, Sql.LiteralExpr(negativePrefix));
        }

        rendered = Sql.Concatenation(
            rendered,
            CreateToCharExpression(
                node,
                CreateToCharArguments(quotient, valueModel),
                ctx));
        if (negativeSuffix.Length > 0)
        {
            rendered = Sql.Concatenation(rendered, Sql.LiteralExpr(negativeSuffix));
        }

        return rendered;
    }

    /// <summary>
    /// Builds a model with one forced integer digit, grouped when the picture has a comma, followed
    /// by forced decimals. It fails when more than 38 digits are needed.
    /// </summary>
    private static bool TryCreateFixedDecimalsModel(string integerPart, int integerDigits, int decimals, out string model)
    {
        model = CreateNumericIntegerFormat(1, integerPart.Contains(GroupSeparator, StringComparison.Ordinal), integerDigits);
        if (decimals > 0)
        {
            model += DecimalSeparator + new string('0', decimals);
        }

        return CountFormatDigits(model) <= MaxPrecisionDigits;
    }

    /// <summary>
    /// TO_CHAR arguments: the value and the model as a literal.
    /// </summary>
    private static SqlArgumentList CreateToCharArguments(SqlExpr value, string model)
    {
        return Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(value),
            Sql.Argument(Sql.LiteralExpr(model))
        });
    }

    /// <summary>
    /// Handles the remaining percent pictures. Grouped pictures without forced digits use TM9 with
    /// % before or after. Others use the fixed 13-digit model, or a 38-digit model with one forced
    /// digit when the type is unresolved; '0.0%' gives 'FM9999999999999.0%'.
    /// </summary>
    private SqlFunctionExpr? TryConvertCustomPercentFormat(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string originalFormat,
        SqlArgumentList arguments)
    {
        var match = SupportedFormatRegex.Match(originalFormat);
        if (!match.Success || !HasPercentSymbol(match))
        {
            return null;
        }

        // An unresolved variable or parameter gets the unsupported-pattern EWI and keeps the
        // original format.
        var argumentUnresolved = IsArgumentTypeUnresolved(node, ctx);
        if (argumentUnresolved && IsArgumentUnresolvedVariableOrParameter(node, ctx))
        {
            AddUnsupportedFormatEwi(node, ctx, originalFormat);
            return CreateToCharExpression(node, arguments, ctx);
        }

        var percentIsPrefix = match.Groups[1].Success && match.Groups[1].Value == PercentSymbol;
        var integerFormatPart = match.Groups[2].Value;
        var decimalFormatPart = match.Groups[3].Success
            ? match.Groups[3].Value
            : string.Empty;

        string snowflakeFormat;
        if (CanUseTm9Format(integerFormatPart, decimalFormatPart))
        {
            var tm9Format = BuildTm9Format(GetDecimalCount(decimalFormatPart));
            snowflakeFormat = percentIsPrefix
                ? PercentSymbol + tm9Format
                : tm9Format + PercentSymbol;
        }
        else
        {
            var format = integerFormatPart.Contains(GroupSeparator[0])
                ? IntegerFormatWithGroupSeparator
                : IntegerFormat;

            if (argumentUnresolved)
            {
                format = CreateNumericIntegerFormat(1, integerFormatPart.Contains(GroupSeparator[0]), MaxPrecisionDigits);
            }

            snowflakeFormat = BuildPercentFormat(
                format,
                decimalFormatPart,
                percentIsPrefix);
        }

        return CreateToCharExpression(
            node,
            ReplaceFormatArgument(arguments, snowflakeFormat),
            ctx);
    }
}
}
