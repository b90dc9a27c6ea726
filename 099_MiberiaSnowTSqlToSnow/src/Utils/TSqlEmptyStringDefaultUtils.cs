/*
 * Rewrites a column DEFAULT whose value is an empty string literal, into a value that suits the
 * source column type. The literal may carry an N prefix and may sit in single-element parentheses.
 * Bit, integer, decimal and money types get a zero. Real and float types keep the empty string
 * under an explicit cast to the target type, and the caller is told the value cannot be converted.
 * Date and time types get a fixed substitute literal cast to the target type. Other defaults and
 * types come back unchanged with false.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlEmptyStringDefaultUtils
{
    /// <summary>
    /// Every replacement node in this class is built through this shared emitter instance.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;

    // The literal replaces the empty string with the value SQL Server itself migrates the
    // ''-default to, in its own format.
    private const string DateSubstitute = "1900-01-01";
    private const string DateTimeSubstitute = "1900-01-01 00:00:00.000";
    private const string DateTimeOffsetSubstitute = "1900-01-01 00:00:00.000 +00:00";
    private const string TimeSubstitute = "00:00:00";

    /// <summary>
    /// The date and time sets share no member, so the order in which TryGetSubstituteText checks
    /// them does not change its result.
    /// </summary>
    private static readonly HashSet<SqlType> DateTypes =
    [
        SqlType.Date,
    ];

    private static readonly HashSet<SqlType> DateTimeTypes =
    [
        SqlType.Datetime,
        SqlType.SmallDateTime,
        SqlType.DateTime2
    ];

    private static readonly HashSet<SqlType> DateTimeOffsetTypes =
    [
        SqlType.DateTimeOffset
    ];

    private static readonly HashSet<SqlType> TimeTypes =
    [
        SqlType.Time
    ];

    /// <summary>
    /// An empty-string default on any of these types becomes the literal 0.
    /// </summary>
    private static readonly HashSet<SqlType> ZeroValuedNumericTypes =
    [
        SqlType.Bit,
        SqlType.Tinyint,
        SqlType.Smallint,
        SqlType.Int,
        SqlType.Integer,
        SqlType.Bigint,
        SqlType.Decimal,
        SqlType.Numeric,
        SqlType.SmallMoney,
        SqlType.Money
    ];

    /// <summary>
    /// These types keep the empty string itself, only cast, and the out flag reports this.
    /// </summary>
    private static readonly HashSet<SqlType> UnconvertibleNumericTypes =
    [
        SqlType.Real,
        SqlType.Float,
        SqlType.DoublePrecision
    ];

    /// <summary>
    /// Rewrites the DEFAULT '' clause when the column type is date, time, or a
    /// numeric type.
    /// </summary>
    /// <returns>true if the default clause was rewritten.</returns>
    public static bool TryRewriteEmptyStringDefault(
        SqlDefaultClause defaultClause,
        SqlType sourceColumnType,
        SqlDataType snowflakeColumnType,
        out SqlDefaultClause rewrittenClause,
        out bool valueIsUnconvertible)
    {
        // Both out values are set first, so every false return hands back the original clause and
        // a false flag.
        rewrittenClause = defaultClause;
        valueIsUnconvertible = false;

        var emptyStringValue = GetEmptyStringValue(defaultClause);
        // Without a target type no cast can be built, so nothing is rewritten even for numeric
        // types.
        if (snowflakeColumnType is null || emptyStringValue is null)
        {
            return false;
        }

        if (ZeroValuedNumericTypes.Contains(sourceColumnType))
        {
            // Zero default is the closest to the original migration behavior
            rewrittenClause = BuildDefaultClause(KeepShapeOf(emptyStringValue, Sql.SignedNumericLiteral(0)));
            return true;
        }

        if (UnconvertibleNumericTypes.Contains(sourceColumnType))
        {
            // For example, DEFAULT '' on FLOAT becomes a cast of '' to the target type, with
            // valueIsUnconvertible set to true.
            rewrittenClause = BuildDefaultClause(Sql.ExplicitCast(emptyStringValue, snowflakeColumnType));
            valueIsUnconvertible = true;
            return true;
        }

        // Types in none of the sets, such as character types, leave the clause as it was.
        if (!TryGetSubstituteText(sourceColumnType, out var substituteText))
        {
            return false;
        }

        // For example, DEFAULT ('') on DATETIME2 becomes the parenthesized datetime substitute,
        // then cast to the target type.
        var substituteValue = KeepShapeOf(emptyStringValue, Sql.LiteralExpr(substituteText));
        rewrittenClause = BuildDefaultClause(Sql.ExplicitCast(substituteValue, snowflakeColumnType));
        return true;
    }

    private static SqlExpr? GetEmptyStringValue(SqlDefaultClause defaultClause)
    {
        // Only expression options are read; any other kind of default option yields null.
        if (defaultClause.DefaultOption.HasValue
            && defaultClause.DefaultOption.Value is SqlDefaultOptionExpression optionExpression)
        {
            var value = optionExpression.ValueExpression;
            // The original node is returned, parentheses included, so KeepShapeOf can copy its
            // shape.
            return IsEmptyStringLiteral(value) ? value : null;
        }

        return null;
    }

    /// <summary>
    /// Whether a column of this type has a date or time substitute for an empty-string default.
    /// </summary>
    public static bool IsDateOrTimeType(SqlType sourceColumnType) =>
        TryGetSubstituteText(sourceColumnType, out _);

    /// <summary>
    /// Nested single-element parentheses are unwrapped recursively, so (('')) also matches.
    /// </summary>
    private static bool IsEmptyStringLiteral(SqlExpr expr)
    {
        switch (expr)
        {
            case SqlParenthesizedExpr { Expr.Count: 1 } parenthesizedExpr:
                return IsEmptyStringLiteral(parenthesizedExpr.Expr[0]);
            case SqlLiteralExpr { Literal: var literal }:
                return IsEmptyStringLiteralText(literal);
            default:
                return false;
        }
    }

    private static bool IsEmptyStringLiteralText(SqlLiteral literal)
    {
        switch (literal.Kind)
        {
            case LiteralKind.CharString:
            case LiteralKind.NLiteral:
                var text = literal.Text.AsSpan();
                // One leading N or n is dropped, so N'' matches; the rest must be exactly two
                // quotes, so ' ' or '''' do not match.
                if (text.Length > 0 && (text[0] == 'N' || text[0] == 'n'))
                {
                    text = text[1..];
                }
                return text.SequenceEqual("''".AsSpan());
            default:
                return false;
        }
    }

    /// <summary>
    /// Wraps at most one level of parentheses, however deep the source nesting is.
    /// </summary>
    public static SqlExpr KeepShapeOf(SqlExpr sourceValue, SqlExpr replacement) =>
        sourceValue is SqlParenthesizedExpr
            ? Sql.ParenthesizedExpr(new List<SqlExpr> { replacement })
            : replacement;

    private static bool TryGetSubstituteText(SqlType sourceColumnType, out string substituteText)
    {
        if (DateTypes.Contains(sourceColumnType))
        {
            substituteText = DateSubstitute;
            return true;
        }
        if (DateTimeTypes.Contains(sourceColumnType))
        {
            substituteText = DateTimeSubstitute;
            return true;
        }
        if (DateTimeOffsetTypes.Contains(sourceColumnType))
        {
            substituteText = DateTimeOffsetSubstitute;
            return true;
        }
        if (TimeTypes.Contains(sourceColumnType))
        {
            substituteText = TimeSubstitute;
            return true;
        }
        // The empty text is only a placeholder; callers use it only when true is returned.
        substituteText = string.Empty;
        return false;
    }

    /// <summary>
    /// Builds the same expression-option shape that GetEmptyStringValue reads.
    /// </summary>
    private static SqlDefaultClause BuildDefaultClause(SqlExpr value) =>
        Sql.DefaultClause(Sql.DefaultOptionExpression(value));
}
