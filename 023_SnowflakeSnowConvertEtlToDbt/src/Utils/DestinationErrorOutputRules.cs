/*
 * Decides, per destination column, whether an incoming value can fail to fit its target, and if so
 * builds a SQL predicate that flags such rows. Type names are normalized first. Identical types go
 * through length, precision and code-page checks. Differing types are handed to
 * DataConvertDispositionRules and kept only for string-to-numeric conversions. ShouldSplit asks
 * whether every column is decidable and at least one needs a check, and BuildRedirectPredicates
 * then builds those predicates against a column expression the caller supplies.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class DestinationErrorOutputRules
{
    public const string ErrorOutputGroup = "Destination Error Output";
    public const string ErrorOutputSuffix = "_error_output";
    private const string NumericType = "NUMERIC";
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Code page identifiers are matched as exact strings, so "01252" or " 1252" does not count as
    /// single-byte.
    /// </summary>
    private static readonly HashSet<string> SingleByteCodePages = new(StringComparer.Ordinal) { "874", "1250", "1251", "1252", "1253", "1254", "1255", "1256", "1257", "1258", "28591" };

    public static bool ShouldSplit(IReadOnlyList<DestinationColumnCheck> checks)
    {
        // An empty list, or one where every column fits without a runtime check, yields false.
        var hasCheck = false;
        foreach (var check in checks)
        {
            // Placeholder source; only the presence of a predicate matters here.
            if (!TryBuildPredicate(check, () => Sql.SingleNameExpr(check.DestinationName), out var predicate)) return false;
            hasCheck |= predicate is not null;
        }
        return hasCheck;
    }

    public static List<SqlExpr> BuildRedirectPredicates(
        IReadOnlyList<DestinationColumnCheck> checks,
        Func<DestinationColumnCheck, SqlExpr> source)
    {
        var predicates = new List<SqlExpr>();
        // Undecidable columns and columns needing no check are skipped, so the result can be
        // shorter than checks or empty.
        foreach (var check in checks)
            if (TryBuildPredicate(check, () => source(check), out var predicate) && predicate is not null)
                predicates.Add(predicate);
        return predicates;
    }

    private static bool TryBuildPredicate(
        DestinationColumnCheck check, Func<SqlExpr> source, out SqlExpr? predicate)
    {
        predicate = null;
        // Normalization makes "DT_WSTR" and " wstr" compare equal, so both reach the same-type
        // path.
        var sourceType = Normalize(check.SourceType);
        var targetType = Normalize(check.TargetType);
        if (string.Equals(sourceType, targetType, StringComparison.OrdinalIgnoreCase))
            return TryBuildSameTypePredicate(check, sourceType, source, out predicate);

        // For differing types, a RedirectRow conversion is described to the shared rules, with
        // zero or negative dimensions passed as empty text.
        predicate = DataConvertDispositionRules.BuildRedirectPredicate(new ColumnConversion
        {
            SourceType = check.SourceType,
            TargetType = check.TargetType ?? string.Empty,
            TargetLength = DimensionText(check.TargetLength),
            TargetPrecision = DimensionText(check.TargetPrecision),
            TargetScale = DimensionText(check.TargetScale),
            ErrorRowDisposition = "RedirectRow"
        }, source);
        // Only string-to-numeric conversions are accepted; any other type change, or a null
        // predicate from the rules, reports the column as undecidable.
        if (predicate is null ||
            !DataConvertDispositionRules.IsStringType(check.SourceType) ||
            !DataConvertDispositionRules.IsNumericType(check.TargetType))
        {
            predicate = null;
            return false;
        }
        return true;
    }

    private static bool TryBuildSameTypePredicate(
        DestinationColumnCheck check, string type, Func<SqlExpr> source, out SqlExpr? predicate)
    {
        predicate = null;
        // The check passes when neither scale nor integer digits shrink: source 10,2 into target
        // 12,2 passes (2>=2, 10>=8), but into 8,2 it fails (6<8). Numerics never get a predicate.
        if (type is NumericType or "DECIMAL")
            return check.TargetScale >= check.SourceScale &&
                   check.TargetPrecision - check.TargetScale >= check.SourcePrecision - check.SourceScale;
        var textType = type is "STR" or "WSTR";
        // An unknown target length, or a known source length that fits, needs no runtime check;
        // for example, any type with target length 0 succeeds here.
        if (check.TargetLength <= 0 ||
            (check.SourceLength > 0 && check.SourceLength <= check.TargetLength)) return true;
        // Non-text types that overflow, and text with unknown source length, cannot be checked.
        if (!textType || check.SourceLength <= 0) return false;
        // DT_STR lengths are only compared when both sides use the same single-byte code page.
        if (type == "STR" &&
            (!SingleByteCodePages.Contains(check.TargetCodePage ?? string.Empty) ||
             check.SourceCodePage != check.TargetCodePage)) return false;

        // Builds "source IS NOT NULL AND LENGTH(source) > target length", e.g. "LENGTH(col) > 50"
        // for WSTR 100 into 50. source() is called once per operand.
        predicate = Sql.And(
            Sql.NullPredicate(source(), Sql.NullPredicateIsNotNull(Sql.NotKeyword())),
            Sql.Gt(
                Sql.FunctionExpr(Sql.SingleNameExpr("LENGTH"), Sql.ArgumentList(new SqlArgumentBase[] { Sql.Argument(source()) })),
                Sql.LiteralExpr(Sql.Literal(Text(check.TargetLength), LiteralKind.Number))));
        return true;
    }

    private static string Normalize(string ssisType)
    {
        // Null becomes empty, and " dt_str " becomes "STR".
        var type = (ssisType ?? string.Empty).Trim().ToUpperInvariant();
        return type.StartsWith("DT_", StringComparison.Ordinal) ? type[3..] : type;
    }

    private static string Text(int value) => value.ToString(System.Globalization.CultureInfo.InvariantCulture);

    private static string DimensionText(int value) => value <= 0 ? string.Empty : Text(value);
}
