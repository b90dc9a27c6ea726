namespace Snowflake.SnowConvert.EtlToDbt.Utils;

using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Translates DataConvert's per-column failure dispositions into SQL. Each
/// <see cref="ColumnConversion"/> carries its own error and truncation dispositions: covered
/// columns get a safe value, a truncated prefix or a redirect predicate, and whatever the SQL
/// projection does not cover is reported as an untranslated disposition.
/// </summary>
public static partial class DataConvertDispositionRules
{
    /// <summary>Output name of the whole-row redirect target.</summary>
    public const string ErrorOutputGroup = "Data Conversion Error Output";
    /// <summary>Suffix of the per-column error table.</summary>
    public const string ErrorOutputSuffix = "_error_output";
    /// <summary>
    /// Integer code of the redirected row's failure; BuildErrorColumns projects it as a typed NULL.
    /// </summary>
    public const string ErrorCodeColumn = "ErrorCode";
    public const string ErrorColumnColumn = "ErrorColumn";

    /// <summary>
    /// Disposition values are compared case-insensitively; any value other than this or
    /// IgnoreFailure counts as a failing disposition.
    /// </summary>
    public const string RedirectRow = "RedirectRow";
    private const string IgnoreFailure = "IgnoreFailure";
    internal const string FailComponent = "FailComponent";

    /// <summary>Character type codes.</summary>
    internal const string StrType = "STR";
    internal const string WstrType = "WSTR";
    /// <summary>Decimal's type code.</summary>
    internal const string DecimalType = "DECIMAL";
    /// <summary>
    /// No entry in TypeRanges, so DT_NUMERIC is bounded by its declared precision and scale in
    /// GetNumericSourceRange.
    /// </summary>
    private const string NumericType = "NUMERIC";

    /// <summary>
    /// Maximum decimal mantissa (2^96 - 1), as an exact integer digit string.
    /// </summary>
    private const string DecimalMaxMantissa = "79228162514264337593543950335";

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly Miberia.SnowFlake.Sql.Ast.SfEmit Sf = Miberia.SnowFlake.Sql.Ast.SfEmit.Instance;

    private static readonly HashSet<string> StringTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "STR",
        "WSTR"
    };

    private static readonly HashSet<string> NumericTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "I1",
        "I2",
        "I4",
        "I8",
        "UI1",
        "UI2",
        "UI4",
        "UI8",
        "NUMERIC",
        "DECIMAL",
        "R4",
        "R8",
    };

    /// <summary>Inclusive ranges of the SSIS numeric types, as literal text.</summary>
    private static readonly Dictionary<string, (string Min, string Max)> TypeRanges = new(StringComparer.OrdinalIgnoreCase)
    {
        ["I1"] = ("-128", "127"),
        ["I2"] = ("-32768", "32767"),
        ["I4"] = ("-2147483648", "2147483647"),
        ["I8"] = ("-9223372036854775808", "9223372036854775807"),
        ["UI1"] = ("0", "255"),
        ["UI2"] = ("0", "65535"),
        ["UI4"] = ("0", "4294967295"),
        ["UI8"] = ("0", "18446744073709551615"),
        ["R4"] = ("-3.4028234663852886E38", "3.4028234663852886E38"),
        ["R8"] = ("-1.7976931348623157E308", "1.7976931348623157E308"),
    };

    /// <summary>
    /// None of these types has a range check; a string source cast to one of them is bounded only
    /// by TRY_CAST returning NULL.
    /// </summary>
    private static readonly HashSet<string> TemporalAndBooleanTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "DBDATE",
        "DATE",
        "DBTIME",
        "DBTIME2",
        "DBTIMESTAMP",
        "DBTIMESTAMP2",
        "BOOL",
    };

    /// <summary>Code pages whose DT_STR width is a character count (single-byte pages).</summary>
    private static readonly HashSet<int> SingleByteCodePages = new()
    {
        437,
        850,
        874,
        1250,
        1251,
        1252,
        1253,
        1254,
        1255,
        1256,
        1257,
        1258,
        20127,
        28591,
        28592,
        28595,
        28597,
        28599,
        28605,
    };

    /// <summary>
    /// Splitting needs at least one redirected column and every redirected column fully translated;
    /// one untranslatable redirect keeps the rows unsplit.
    /// </summary>
    public static bool ShouldSplit(IEnumerable<ColumnConversion> conversions)
    {
        var redirects = conversions.Where(HasRedirect).ToList();
        return redirects.Count > 0 && redirects.All(c => GetUntranslatedDispositions(c).Count == 0);
    }

    /// <summary>
    /// The ignore or redirect dispositions a column carries whose failure kind the SQL
    /// projection does not cover; empty when the column translates cleanly.
    /// </summary>
    public static IReadOnlyList<(DataConvertDispositionKind Kind, string Disposition)> GetUntranslatedDispositions(
        ColumnConversion conversion)
    {
        // A FailComponent or missing disposition never counts as untranslated, since failing needs
        // no SQL of its own.
        var untranslated = new List<(DataConvertDispositionKind, string)>();
        if (conversion.ErrorRowDisposition is { } error && !IsFail(error) && !IsErrorCovered(conversion))
        {
            untranslated.Add((DataConvertDispositionKind.Error, error));
        }
        if (conversion.TruncationRowDisposition is { } truncation && !IsFail(truncation)
                                                                  && !IsTruncationCovered(conversion))
        {
            untranslated.Add((DataConvertDispositionKind.Truncation, truncation));
        }
        return untranslated;
    }

    /// <summary>
    /// The projected value of a column: a plain cast when it carries untranslated dispositions,
    /// the safe value when its error disposition applies, the target-length prefix when its
    /// truncation disposition applies, and a plain cast otherwise.
    /// </summary>
    public static SqlExpr BuildValue(ColumnConversion conversion, Func<SqlExpr> source, bool redirectHandled)
    {
        // With any untranslated disposition the column falls back to a plain cast, so its failures
        // still raise an error at run time instead of being half handled.
        if (GetUntranslatedDispositions(conversion).Count > 0)
        {
            return BuildCast(conversion, source());
        }
        // Error handling wins over truncation when both apply, because the safe value already
        // yields NULL for a value that will not fit.
        if (IsErrorCovered(conversion) && Applies(conversion.ErrorRowDisposition, redirectHandled))
        {
            return BuildSafeValue(conversion, source);
        }
        if (IsTruncationCovered(conversion) && Applies(conversion.TruncationRowDisposition, redirectHandled))
        {
            // TargetLength is already known positive here, since IsTruncationCovered checked it.
            if (TargetLength(conversion) is { } length)
            {
                return BuildLeft(source(), length);
            }
        }
        return BuildCast(conversion, source());
    }

    /// <summary>
    /// The predicate of the failure kind a redirected column belongs to, or null when the
    /// column's redirect is not a translatable kind.
    /// </summary>
    public static SqlExpr? BuildRedirectPredicate(ColumnConversion conversion, Func<SqlExpr> source)
    {
        // Both predicates exclude a NULL source, so a NULL input is never redirected as a failure.
        return GetRedirectKind(conversion) switch
        {
            DataConvertDispositionKind.Error => Sql.And(
                Sql.NullPredicate(source(), Sql.NullPredicateIsNotNull(Sql.NotKeyword(), null)),
                Sql.NullPredicate(BuildSafeValue(conversion, source), Sql.NullPredicateIsNotNull(null, null))),
            DataConvertDispositionKind.Truncation when TargetLength(conversion) is { } length => Sql.And(
                Sql.NullPredicate(source(), Sql.NullPredicateIsNotNull(Sql.NotKeyword(), null)),
                Sql.Gt(
                    Call("LENGTH", source()),
                    Number(length.ToString(CultureInfo.InvariantCulture)),
                    null,
                    null)),
            _ => null
        };
    }

    /// <summary>
    /// The redirect error output's ErrorCode: a CASE with one WHEN per redirected column,
    /// carrying that failure kind's data conversion error code.
    /// </summary>
    public static SqlExpr BuildErrorCode(
        IEnumerable<ColumnConversion> conversions,
        Func<ColumnConversion, SqlExpr> source)
        => BuildErrorCode(conversions, source, SsisErrorCodes.DataConversion);

    /// <summary>
    /// The ErrorCode case over a given set of error codes.
    /// </summary>
    public static SqlExpr BuildErrorCode(
        IEnumerable<ColumnConversion> conversions,
        Func<ColumnConversion, SqlExpr> source,
        SsisConversionErrorCodes codes)
    {
        var options = new List<SqlCaseOption>();
        foreach (var conversion in conversions)
        {
            // Columns without a translatable redirect add no WHEN, so the CASE yields NULL for
            // rows they would have flagged.
            if (BuildRedirectPredicate(conversion, () => source(conversion)) is { } predicate)
            {
                options.Add(Sql.CaseWhen(
                    predicate,
                    Number(ErrorCodeOf(conversion, GetRedirectKind(conversion)!.Value, codes).ToString(CultureInfo.InvariantCulture))));
            }
        }
        // WHENs follow the order of the conversions, so when several columns fail on one row the
        // first one listed sets the code.
        return Sql.CaseExpr(null, options.ToArray());
    }

    private static DataConvertDispositionKind? GetRedirectKind(ColumnConversion conversion)
    {
        // This check must stay first, so a column with untranslated dispositions never produces a
        // predicate and never splits the output.
        if (GetUntranslatedDispositions(conversion).Count > 0)
        {
            return null;
        }
        if (IsErrorCovered(conversion) && IsRedirect(conversion.ErrorRowDisposition))
        {
            return DataConvertDispositionKind.Error;
        }
        if (IsTruncationCovered(conversion) && IsRedirect(conversion.TruncationRowDisposition))
        {
            return DataConvertDispositionKind.Truncation;
        }
        return null;
    }

    /// <summary>
    /// A redirected column's code: truncation failures carry the truncated code; value
    /// failures distinguish "can't be converted" (text source) from overflow.
    /// </summary>
    private static int ErrorCodeOf(ColumnConversion conversion, DataConvertDispositionKind kind, SsisConversionErrorCodes codes)
    {
        if (kind == DataConvertDispositionKind.Truncation)
        {
            return codes.Truncated;
        }
        // A text source failing to parse maps to "can't convert"; a numeric source fails only by
        // leaving the target's range, so it maps to overflow.
        return IsStringSource(conversion) ? codes.CantConvertValue : codes.DataOverflow;
    }

    /// <summary>
    /// The two columns the redirect error output adds beside the source columns, as typed NULLs.
    /// </summary>
    public static SqlExpr[] BuildErrorColumns() =>
    [
        NullNumberAs(ErrorCodeColumn),
        NullNumberAs(ErrorColumnColumn),
    ];

    /// <summary>
    /// Redirect predicates combined with OR, each parenthesized.
    /// </summary>
    public static SqlExpr CombineRedirectPredicates(IReadOnlyList<SqlExpr> predicates)
    {
        // Throws on an empty list; callers must pass at least one predicate.
        SqlExpr combined = Sql.ParenthesizedExpr(new[] { predicates[0] });
        foreach (var predicate in predicates.Skip(1))
        {
            combined = Sql.Or(combined, Sql.ParenthesizedExpr(new[] { predicate }));
        }
        return combined;
    }

    private static bool HasRedirect(ColumnConversion conversion)
        => IsRedirect(conversion.ErrorRowDisposition) || IsRedirect(conversion.TruncationRowDisposition);

    /// <summary>
    /// Resolves whether a disposition is active: IgnoreFailure always, the redirect value only
    /// when this output group handles the redirect.
    /// </summary>
    private static bool Applies(string? disposition, bool redirectHandled)
        => IsIgnore(disposition) || (redirectHandled && IsRedirect(disposition));

    private static bool IsFail(string? disposition)
        => !IsIgnore(disposition) && !IsRedirect(disposition);

    private static bool IsIgnore(string? disposition)
        => string.Equals(disposition, IgnoreFailure, StringComparison.OrdinalIgnoreCase);

    private static bool IsRedirect(string? disposition)
        => string.Equals(disposition, RedirectRow, StringComparison.OrdinalIgnoreCase);

    internal static bool IsNumericType(string? ssisType) => NumericTypes.Contains(Normalize(ssisType));
    internal static bool IsStringType(string? ssisType) => StringTypes.Contains(Normalize(ssisType));

    /// <summary>Inclusive range of an integer type, or null when the type has no range that fits a long.</summary>
    public static (long Min, long Max)? IntegerRange(string? ssisType)
    {
        // The UI8 maximum and both float ranges do not parse as long, so those types return null.
        if (TypeRanges.TryGetValue(Normalize(ssisType), out var range)
            && long.TryParse(range.Min, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var min)
            && long.TryParse(range.Max, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var max))
        {
            return (min, max);
        }
        return null;
    }

    private static bool IsStringSource(ColumnConversion conversion) => StringTypes.Contains(Normalize(conversion.SourceType));

    /// <summary>
    /// Truncation is covered only for a string source cast to a character-length target with a
    /// positive length: DT_WSTR, or DT_STR on a single-byte code page.
    /// </summary>
    private static bool IsTruncationCovered(ColumnConversion conversion)
    {
        // A DT_STR width on a multi-byte code page counts bytes, so cutting LEFT by characters
        // would not match it and truncation is left untranslated.
        return IsStringSource(conversion) && IsCharacterLengthTarget(conversion)
               && TargetLength(conversion) is > 0;
    }

    private static bool IsCharacterLengthTarget(ColumnConversion conversion)
    {
        var target = Normalize(conversion.TargetType);
        if (string.Equals(target, WstrType, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        return string.Equals(target, StrType, StringComparison.OrdinalIgnoreCase)
               && int.TryParse(conversion.TargetCodePage, NumberStyles.Integer, CultureInfo.InvariantCulture, out var codePage)
               && SingleByteCodePages.Contains(codePage);
    }

    private static int? TargetLength(ColumnConversion conversion)
        => int.TryParse(conversion.TargetLength, NumberStyles.Integer, CultureInfo.InvariantCulture, out var length)
            ? length
            : null;

    private static string Normalize(string? ssisType)
    {
        var value = (ssisType ?? string.Empty).Trim();
        // Strips a leading "DT_", so "DT_WSTR" and "WSTR" compare equal.
        return value.StartsWith("DT_", StringComparison.OrdinalIgnoreCase) ? value[3..] : value;
    }

    /// <summary>
    /// The value of an error-covered column: a numeric source is cast only inside the target's
    /// range and yields NULL outside it; a string source is try-cast and, for a numeric target
    /// with a known range, kept only inside that range.
    /// </summary>
    private static SqlExpr BuildSafeValue(ColumnConversion conversion, Func<SqlExpr> source)
    {
        var target = Normalize(conversion.TargetType);
        if (!IsStringSource(conversion))
        {
            // The null-forgiving access assumes a numeric source always maps to a target with a
            // known range; a target without one throws here.
            var (min, max) = GetNumericSourceRange(conversion, target)!.Value;
            var overflow = Sql.BetweenPredicate(source(), Sql.BetweenPredicatePart2(Number(min), Number(max), null, null));
            // The BETWEEN is the in-range condition, despite the variable's name: inside the range
            // the value is cast, outside it NULL.
            return Call("IFF", overflow, BuildCast(conversion, source()), Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)));
        }
        // A non-numeric target, such as a date or boolean, relies on TRY_CAST alone to return NULL
        // on a bad value.
        if (!NumericTypes.Contains(target))
        {
            return TryCast(conversion, source());
        }
        if (GetRange(conversion, target) is not { } range)
        {
            return TryCast(conversion, source());
        }
        // TRY_CAST can still succeed beyond the SSIS type's range, for example "300" as I1, so the
        // range check is added after it.
        var inRange = Sql.BetweenPredicate(TryCast(conversion, source()), Sql.BetweenPredicatePart2(Number(range.Min), Number(range.Max), null, null));
        return Call("IFF", inRange, TryCast(conversion, source()), Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)));
    }

    /// <summary>
    /// The target type's inclusive range. DT_DECIMAL is bounded by the maximum mantissa at its
    /// declared scale.
    /// </summary>
    private static (string Min, string Max)? GetRange(ColumnConversion conversion, string type)
    {
        if (TypeRanges.TryGetValue(type, out var range))
        {
            return range;
        }
        if (string.Equals(type, DecimalType, StringComparison.OrdinalIgnoreCase))
        {
            // An unparsable scale counts as 0, giving the whole mantissa as an integer bound.
            var scale = 0;
            if (int.TryParse(conversion.TargetScale, NumberStyles.Integer, CultureInfo.InvariantCulture, out var declaredScale))
            {
                // Clamped so a pathological XML value cannot throw here.
                scale = Math.Clamp(declaredScale, 0, DecimalMaxMantissa.Length - 1);
            }
            var max = DecimalMaxMantissa;
            if (scale > 0)
            {
                // Inserts the point scale digits from the right: at scale 4 the maximum becomes
                // 7922816251426433759354395.0335.
                max = DecimalMaxMantissa[..^scale] + "." + DecimalMaxMantissa[^scale..];
            }
            return ("-" + max, max);
        }
        return null;
    }

    /// <summary>
    /// The inclusive range a numeric source must fall in: the target type's own range, or for
    /// DT_NUMERIC the largest value its declared precision and scale hold.
    /// </summary>
    private static (string Min, string Max)? GetNumericSourceRange(ColumnConversion conversion, string target)
    {
        if (GetRange(conversion, target) is { } range)
        {
            return range;
        }
        if (!string.Equals(target, NumericType, StringComparison.OrdinalIgnoreCase)
            || !int.TryParse(conversion.TargetPrecision, NumberStyles.Integer, CultureInfo.InvariantCulture, out var precision)
            || precision is < 1 or > 38)
        {
            return null;
        }
        // Scale is clamped to the precision, so there are never negative integer digits.
        var scale = 0;
        if (int.TryParse(conversion.TargetScale, NumberStyles.Integer, CultureInfo.InvariantCulture, out var declaredScale))
        {
            scale = Math.Clamp(declaredScale, 0, precision);
        }
        var intDigits = precision - scale;
        var bound = new string('9', intDigits);
        // With scale equal to precision no integer digits remain: precision 3 and scale 3 give
        // 0.999.
        if (bound.Length == 0)
        {
            bound = "0";
        }
        if (scale > 0)
        {
            bound += "." + new string('9', scale);
        }
        // Precision 5 and scale 2 give the range -999.99 to 999.99.
        return ("-" + bound, bound);
    }

    /// <summary>
    /// TRY_CAST to the column's declared target type.
    /// </summary>
    private static SqlExpr TryCast(ColumnConversion conversion, SqlExpr source)
        => Sf.TryCastFunction(source, DataTypeConverter.ConvertToSqlDataType(conversion, Sql));

    /// <summary>
    /// Plain cast to the column's declared target type.
    /// </summary>
    private static SqlExpr BuildCast(ColumnConversion conversion, SqlExpr source)
        => Sql.ExplicitCast(source, DataTypeConverter.ConvertToSqlDataType(conversion, Sql));

    /// <summary>
    /// The raw source prefix at the target length.
    /// </summary>
    private static SqlExpr BuildLeft(SqlExpr source, int length)
        => Call("LEFT", source, Number(length.ToString(CultureInfo.InvariantCulture)));

    /// <summary>
    /// Typed NULL number under an alias.
    /// </summary>
    private static SqlExpr NullNumberAs(string alias)
        => Sql.ExprAlias(Sql.ExplicitCast(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)), Sf.NumberType(null)), Sql.AsClause(Sql.SimpleName(alias), true));

    /// <summary>
    /// A numeric literal expression of its source-text form.
    /// </summary>
    private static SqlExpr Number(string text)
        => Sql.LiteralExpr(Sql.Literal(text, LiteralKind.Number));

    private static SqlExpr Call(string name, params SqlExpr[] args)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr(name),
            Sql.ArgumentList(args.Select(arg => Sql.Argument(arg)).ToArray()));
}
