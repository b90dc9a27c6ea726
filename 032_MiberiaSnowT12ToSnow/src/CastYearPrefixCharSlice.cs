/*
 * Recognises a DATE cast with no FORMAT whose operand joins the raw literal 01. with SUBSTR or
 * SUBSTRING(…, 4, 7). That slice must be over a CHAR(10) cast of an unformatted DATE cast of a
 * date value. The match is rewritten as TO_DATE over the prefix 1901/ joined to TO_CHAR(value,
 * 'MM/DD'). MatchAndCache must run first: it stores the innermost date value as a decoration on
 * the cast node. TryRewrite reads that decoration back, so a node that was never matched yields
 * null there.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.T12Data.SymbolTable;
using System;
using static Miberia.Snow.Common.FunctionArgumentUtils;
using static Miberia.T12Data.SymbolTable.TdTypeSolver;

namespace Miberia.Snow.T12ToSnow;

public static class CastYearPrefixCharSlice
{
    /// <summary>
    /// Returns false and stores nothing when any layer of the pattern fails. On success, the value
    /// is stored under this ItemInstance, which is what TryRewrite later looks up.
    /// </summary>
    public static bool MatchAndCache(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        var dateValue = MatchDateValue(node, ctx);
        if (dateValue is null)
        {
            return false;
        }

        node.SetDecoration(ctx.ItemInstance, MatchedDateValueKey, dateValue);
        return true;
    }

    /// <summary>
    /// Returns null for nodes without a cached match. A replacement is registered as type DATE,
    /// keeping the original node's comments.
    /// </summary>
    public static SqlExpr TryRewrite(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        if (!ctx.ItemInstance.GetDecoration<SqlExpr>(MatchedDateValueKey).TryGetValue(node, out var dateValue))
        {
            return null;
        }

        // An ADD_MONTHS whose first argument is an untyped NULL becomes TO_DATE(NULL,
        // 'YYYY/MM/DD') instead of the rebuilt expression, and its inner value is not sent on for
        // further replacement.
        if (IsUntypedNullDateSource(dateValue))
        {
            var replacement = NullDate();
            return node.RegisterNodeWithComments(SqlType.Date, ctx, ref replacement);
        }

        // The inner date value is replaced first so nested constructs are converted too; when
        // ContinueReplacing returns null the untouched value is embedded as is.
        var transformed = Rebuild(ctx.ContinueReplacing(dateValue) ?? dateValue);
        return node.RegisterNodeWithComments(SqlType.Date, ctx, ref transformed);
    }

    /// <summary>
    /// Peels the pattern from the outside in, returning null at the first mismatch, so only a
    /// complete match yields the inner value.
    /// </summary>
    private static SqlExpr MatchDateValue(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        if (!IsUnformattedDate(node))
        {
            return null;
        }

        if (node.ObtainCastOperandExpr() is not SqlConcatenation concatenation)
        {
            return null;
        }

        if (!IsUnquotedLiteral(concatenation.Left, YearPrefix))
        {
            return null;
        }

        return MonthDaySlice(concatenation.Right, ctx);
    }

    private static SqlExpr MonthDaySlice(SqlExpr expr, T12ToSnowReplacerContext ctx)
    {
        if (expr is not SqlFunctionExpr slice || !IsMonthDaySlice(slice))
        {
            return null;
        }

        // The slice's first argument must be a CAST to CHAR or CHARACTER of width 10 with no
        // FORMAT.
        if (slice.GetArgumentAt(0)?.GetExpression() is not SqlCastSpecification { } charCast || !IsUnformattedFixedChar(charCast))
        {
            return null;
        }

        // The operand inside that must itself be an unformatted cast to DATE; its own operand is
        // the value kept.
        if (charCast.ObtainCastOperandExpr() is not SqlCast sourceCast || !IsUnformattedDate(sourceCast))
        {
            return null;
        }

        var dateValue = sourceCast.ObtainCastOperandExpr();
        if (dateValue is null || !IsDateValue(dateValue, ctx))
        {
            return null;
        }

        return dateValue;
    }

    private static bool IsMonthDaySlice(SqlFunctionExpr function)
    {
        var functionName = function.GetNodeName();
        if (!functionName.Equals("SUBSTR", StringComparison.OrdinalIgnoreCase) && !functionName.Equals("SUBSTRING", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var arguments = function.ArgumentList?.Arguments;
        // Exactly three arguments are required, so the two-argument form without a length does not
        // match.
        if (arguments is not { Count: 3 })
        {
            return false;
        }

        // Comparison uses raw literal text, so SUBSTR(x, 4, 7) matches but SUBSTR(x, 04, 7) does
        // not.
        return IsUnquotedLiteral(arguments.GetArgumentAt(1)?.GetExpression(), SliceStart)
            && IsUnquotedLiteral(arguments.GetArgumentAt(2)?.GetExpression(), SliceLength);
    }

    /// <summary>
    /// A value counts as a date when the type solver, given a symbol resolver, reports DATE.
    /// Without a resolver or a resolved DATE type, only an ADD_MONTHS call, matched by name, is
    /// accepted.
    /// </summary>
    private static bool IsDateValue(SqlExpr expr, T12ToSnowReplacerContext ctx)
    {
        if (ctx.SymbolResolver is not null
            && Miberia.T12Data.SymbolTable.TdTypeSolver.Instance.GetType(expr, key => ctx.SymbolResolver.GetSymbol(key)) is { Value: SqlType.Date })
        {
            return true;
        }

        return expr is SqlFunctionExpr addMonths
            && addMonths.GetNodeName().Equals("ADD_MONTHS", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsUnformattedDate(SqlExpr expr)
        => expr is SqlCast cast
            && cast.IsTargetDate()
            && string.IsNullOrEmpty(cast.ObtainCastFormat());

    /// <summary>
    /// Rejects a cast carrying a FORMAT or a string width other than 10, then requires the target
    /// to be a simple CHAR or CHARACTER type.
    /// </summary>
    private static bool IsUnformattedFixedChar(SqlCastSpecification cast)
    {
        if (!string.IsNullOrEmpty(cast.ObtainCastFormat()) || cast.GetStringTargetWidth() != FixedCharWidth)
        {
            return false;
        }

        return cast.GetTargetDataType() is SqlSimpleDataType simpleType
            && simpleType.GetName(NameFormat.Quoted).IsCharOrCharacterType();
    }

    private static bool IsUntypedNullDateSource(SqlExpr expr)
    {
        if (expr is not SqlFunctionExpr addMonths || !addMonths.GetNodeName().Equals("ADD_MONTHS", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return addMonths.GetArgumentAt(0)?.GetExpression() is { } expectedNull
            && ExpressionUtils.IsUntypedNullLiteral(expectedNull);
    }

    /// <summary>
    /// Builds TO_DATE(NULL, 'YYYY/MM/DD'), using the same date picture as the rebuilt expression.
    /// </summary>
    private static SqlExpr NullDate()
    {
        var sql = SqlEmit.Instance;
        var arguments = new List<SqlArgumentBase>
        {
            sql.Argument(sql.LiteralExpr(sql.Literal("NULL", LiteralKind.Null))),
            sql.Argument(sql.LiteralExpr(YearMonthDayPicture))
        };
        return sql.FunctionExpr(sql.SingleNameExpr("TO_DATE"), sql.ArgumentList(arguments));
    }

    /// <summary>
    /// Matches only literal nodes, compared by raw text ignoring case; any other expression,
    /// including null, returns false.
    /// </summary>
    private static bool IsUnquotedLiteral(SqlExpr expr, string text)
        => expr is SqlLiteralExpr literal
           && literal.GetLiteral(LiteralFormat.Raw).Equals(text, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// For a value d, produces TO_DATE('1901/' || TO_CHAR(d, 'MM/DD'), 'YYYY/MM/DD'), so the year
    /// is fixed at 1901 and only month and day come from d.
    /// </summary>
    private static SqlExpr Rebuild(SqlExpr dateValue)
    {
        var sql = SqlEmit.Instance;
        var monthDayArguments = new List<SqlArgumentBase>
        {
            sql.Argument(dateValue),
            sql.Argument(sql.LiteralExpr(MonthDayPicture))
        };
        var monthDay = sql.FunctionExpr(sql.SingleNameExpr("TO_CHAR"), sql.ArgumentList(monthDayArguments));
        var text = sql.Concatenation(sql.LiteralExpr(ReconstructedYear), monthDay);
        var arguments = new List<SqlArgumentBase>
        {
            sql.Argument(text),
            sql.Argument(sql.LiteralExpr(YearMonthDayPicture))
        };
        return sql.FunctionExpr(sql.SingleNameExpr("TO_DATE"), sql.ArgumentList(arguments));
    }

    private const long MatchedDateValueKey = 639055107654330043L;
    private const string YearPrefix = "01.";
    private const string ReconstructedYear = "1901/";
    private const string MonthDayPicture = "MM/DD";
    private const string YearMonthDayPicture = "YYYY/MM/DD";
    private const string SliceStart = "4";
    private const string SliceLength = "7";
    private const int FixedCharWidth = 10;
}
