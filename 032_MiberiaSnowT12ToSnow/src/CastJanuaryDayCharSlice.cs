using System;
using System.Collections.Generic;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.T12Data.SymbolTable;
namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Migration rule for a Teradata date built from a fixed character slice of a shifted date.
/// </summary>
/// <remarks>
/// Matches <c>CAST('01.01.' || SUBSTR(CAST(CAST(ADD_MONTHS(value, months) AS DATE) AS CHAR(10)), 7, 4) AS DATE)</c>,
/// where the value is a date or timestamp and the months are integral or a non-whole constant cast
/// to an integral type, and rebuilds it as
/// <c>TO_DATE('1901/01/' || TO_CHAR(ADD_MONTHS(value, months), 'DD'), 'YYYY/MM/DD')</c>.
/// Casts whose months are a rounded non-whole constant are marked for review.
/// </remarks>
public static class CastJanuaryDayCharSlice
{
    /// <summary>
    /// Decoration holding the matched <c>ADD_MONTHS</c> expression of a cast.
    /// </summary>
    private const long MatchedDateValueKey = 5102847361928473651;

    /// <summary>
    /// Decoration marking a cast whose month is a non-whole constant.
    /// </summary>
    private const long RoundingMarkerKey = 5102847361928473652;

    private const string DayPrefix = "01.01.";
    private const string ReconstructedJanuary = "1901/01/";
    private const string DayPicture = "DD";
    private const string YearMonthDayPicture = "YYYY/MM/DD";
    private const string SliceStart = "7";
    private const string SliceLength = "4";
    private const int FixedCharWidth = 10;
    private const int MaxConstantDepth = 32;
    private const int DecimalScaleMask = 0x00FF0000;

    /// <summary>
    /// Matches the pattern and records the matched <c>ADD_MONTHS</c> expression on the cast,
    /// marking the cast when its month is a non-whole constant.
    /// </summary>
    /// <returns><see langword="true"/> when the node matched.</returns>
    public static bool MatchAndCache(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        var dateValue = MatchDateValue(node, ctx);
        if (dateValue == null)
        {
            return false;
        }

        var instance = ctx.ItemInstance;
        DecorationUtils.SetDecoration(node, instance, MatchedDateValueKey, dateValue);
        // The mark lets a later step flag the cast for review, because a truncated fractional
        // month may round differently in Snowflake.
        if (MonthRounds(dateValue))
        {
            instance.GetDecoration<bool>(RoundingMarkerKey).Save(node, true);
        }
        return true;
    }

    /// <summary>
    /// Reports whether the cast was marked as having a non-whole month.
    /// </summary>
    public static bool TakeRoundingMarker(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        return ctx.ItemInstance.GetDecoration<bool>(RoundingMarkerKey).TryGetValue(node, out var marked)
            && marked;
    }

    /// <summary>
    /// Rewrites a matched cast to the rebuilt date expression.
    /// </summary>
    /// <returns>
    /// The replacement expression, or <see langword="null"/> when the node is not a match.
    /// </returns>
    public static SqlExpr TryRewrite(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        if (!ctx.ItemInstance.GetDecoration<SqlExpr>(MatchedDateValueKey).TryGetValue(node, out var dateValue))
        {
            return null;
        }

        // The inner date expression is rewritten first so nested Teradata constructs are converted
        // too; when that yields null, the original node is used as it is.
        var replacement = Rebuild(ctx.ContinueReplacing(dateValue) ?? dateValue);
        return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Date, ctx, ref replacement);
    }

    /// <summary>
    /// Matches <c>CAST('01.01.' || slice AS DATE)</c> and returns the inner
    /// <c>ADD_MONTHS(date, N)</c> expression.
    /// </summary>
    private static SqlExpr MatchDateValue(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        if (!IsUnformattedDate(node))
        {
            return null;
        }

        if (CastSpecificationUtils.ObtainCastOperandExpr(node) is not SqlConcatenation concatenation)
        {
            return null;
        }

        // The literal comparison ignores case; the prefix holds no letters, so only the exact
        // prefix matches.
        if (!IsUnquotedLiteral(concatenation.Left, DayPrefix))
        {
            return null;
        }

        return DaySlice(concatenation.Right, ctx);
    }

    /// <summary>
    /// Matches <c>SUBSTR(CAST(CAST(ADD_MONTHS(date, N) AS DATE) AS CHAR(10)), 7, 4)</c> and returns
    /// the <c>ADD_MONTHS(date, N)</c> expression.
    /// </summary>
    private static SqlExpr DaySlice(SqlExpr expr, T12ToSnowReplacerContext ctx)
    {
        if (expr is not SqlFunctionExpr function || !IsDaySlice(function))
        {
            return null;
        }

        // The nesting must be exactly SUBSTR over CHAR(10) over DATE over ADD_MONTHS; any extra
        // wrapper, such as a display format, makes the pattern unmatched.
        if (FunctionArgumentUtils.GetArgumentAt(function, 0)?.GetExpression() is not SqlCastSpecification toChar
            || !IsUnformattedFixedChar(toChar)
            || CastSpecificationUtils.ObtainCastOperandExpr(toChar) is not SqlCast toDate
            || !IsUnformattedDate(toDate))
        {
            return null;
        }

        var dateValue = CastSpecificationUtils.ObtainCastOperandExpr(toDate);
        // Only ADD_MONTHS over a date or timestamp with an integral or rounding month is accepted;
        // anything else leaves the cast unchanged.
        return dateValue != null && IsAddMonthsOfDate(dateValue, ctx) ? dateValue : null;
    }

    /// <summary>
    /// Reports whether the function is a three-argument <c>SUBSTR</c> or <c>SUBSTRING</c>
    /// starting at 7 with length 4.
    /// </summary>
    private static bool IsDaySlice(SqlFunctionExpr function)
    {
        if (!function.GetNodeName().Equals("SUBSTR", StringComparison.OrdinalIgnoreCase)
            && !function.GetNodeName().Equals("SUBSTRING", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The start and length are compared as literal text, so 7 and 4 written as expressions
        // such as 3+4 do not match.
        return function.ArgumentList?.Arguments is { Count: 3 } arguments
            && FunctionArgumentUtils.GetArgumentAt(arguments, 1)?.GetExpression() is { } start
            && IsUnquotedLiteral(start, SliceStart)
            && FunctionArgumentUtils.GetArgumentAt(arguments, 2)?.GetExpression() is { } length
            && IsUnquotedLiteral(length, SliceLength);
    }

    /// <summary>
    /// Reports whether the node is <c>ADD_MONTHS(value, months)</c> with a date or timestamp value
    /// and an integral or rounding month.
    /// </summary>
    private static bool IsAddMonthsOfDate(SqlExpr expr, T12ToSnowReplacerContext ctx)
    {
        if (expr is not SqlFunctionExpr function
            || !function.GetNodeName().Equals("ADD_MONTHS", StringComparison.OrdinalIgnoreCase)
            || function.ArgumentList?.Arguments is not { Count: 2 } arguments)
        {
            return false;
        }

        var value = FunctionArgumentUtils.GetArgumentAt(arguments, 0)?.GetExpression();
        var months = FunctionArgumentUtils.GetArgumentAt(arguments, 1)?.GetExpression();
        // A NULL date argument does not match, since the rebuilt expression would only yield NULL.
        if (value == null || months == null || ExpressionUtils.IsNullExpression(value))
        {
            return false;
        }

        return IsDateOrTimestamp(value, ctx) && (IsIntegerMonth(months, ctx) || IsRoundingIntegralMonth(months));
    }

    /// <summary>
    /// Reports whether the node specifies a date or timestamp: a temporal literal or a resolved
    /// temporal column, parameter, or expression.
    /// </summary>
    private static bool IsDateOrTimestamp(SqlExpr expr, T12ToSnowReplacerContext ctx)
    {
        if (expr is SqlLiteralExpr { Literal.Kind: LiteralKind.Date
            or LiteralKind.TimeStamp
            or LiteralKind.DateTime })
        {
            return true;
        }

        // Without a symbol resolver, only temporal literals can be recognised as dates.
        if (ctx.SymbolResolver == null)
        {
            return false;
        }

        // The type solver resolves columns and parameters through the symbol table, so a typed
        // column counts as a date.
        var type = TdTypeSolver.Instance.GetType(expr, key => ctx.SymbolResolver.GetSymbol(key));
        return type != null && (type.Value is SqlType.Date or SqlType.Timestamp);
    }

    /// <summary>
    /// Reports whether the node specifies an integral month: an integer literal or a resolved
    /// integral column, parameter, cast, or expression whose constant cast operand fits.
    /// </summary>
    private static bool IsIntegerMonth(SqlExpr expr, T12ToSnowReplacerContext ctx)
    {
        if (expr is SqlLiteralExpr { Literal.Kind: LiteralKind.Integer })
        {
            return true;
        }

        if (ctx.SymbolResolver == null)
        {
            return false;
        }

        // The resolved type must be integral; a decimal column is rejected even when its values
        // happen to be whole.
        var type = TdTypeSolver.Instance.GetType(expr, key => ctx.SymbolResolver.GetSymbol(key), null, true);
        if (type == null || !IsIntegralType(type.Value))
        {
            return false;
        }

        return CastLiteralFits(expr, type.Value);
    }

    /// <summary>
    /// Reports whether the type is one of the integral SQL types this matcher accepts.
    /// </summary>
    private static bool IsIntegralType(SqlType type)
    {
        return type
            is SqlType.Byteint
            or SqlType.Smallint
            or SqlType.Integer
            or SqlType.Bigint
            or SqlType.Int
            or SqlType.Tinyint;
    }

    /// <summary>
    /// Decides whether a cast wrapping a constant fits its integral target.
    /// </summary>
    /// <remarks>
    /// A whole constant must lie in the target's range; a non-whole constant is accepted only
    /// for <c>INT</c> and <c>INTEGER</c> targets. A non-cast or a non-constant operand is accepted
    /// on its declared type alone.
    /// </remarks>
    private static bool CastLiteralFits(SqlExpr expr, SqlType type)
    {
        if (!TryUnwrapGrouping(expr, out var unwrapped))
        {
            return false;
        }

        if (unwrapped is not SqlCast nested)
        {
            return true;
        }

        var nestedOperand = CastSpecificationUtils.ObtainCastOperandExpr(nested);
        if (nestedOperand == null)
        {
            return true;
        }

        if (!TryReadConstantDecimal(nestedOperand, 0, out var nestedValue, out var operandIsConstant))
        {
            // An operand that cannot be read as a constant is judged on the resolved type alone,
            // so a column or parameter under the cast still counts as an integral month.
            return true;
        }

        return TryWholeInteger(nestedValue, out var wholeValue)
            ? ValueFitsIntegralType(type, wholeValue)
            : type is SqlType.Int or SqlType.Integer;
    }

    /// <summary>
    /// Decides whether a month expression is a non-whole numeric constant cast to an integral
    /// type other than <c>INT</c> or <c>INTEGER</c>, whose truncated value fits that type.
    /// </summary>
    private static bool IsRoundingIntegralMonth(SqlExpr expr)
    {
        if (!TryUnwrapGrouping(expr, out var unwrapped) || unwrapped is not SqlCast cast)
        {
            return false;
        }

        var targetType = CastSpecificationUtils.GetTargetDataType(cast)?.Value;
        // INT and INTEGER targets are excluded here because IsIntegerMonth already accepts a
        // non-whole constant cast to them without marking it.
        if (targetType == null || !IsIntegralType(targetType.Value) || targetType is SqlType.Int or SqlType.Integer)
        {
            return false;
        }

        var operand = CastSpecificationUtils.ObtainCastOperandExpr(cast);
        if (operand == null || !TryReadConstantDecimal(operand, 0, out var value, out var isConstant) || !isConstant)
        {
            return false;
        }

        // The value must have a fraction, and its truncated part must fit the target, so CAST(2.7
        // AS SMALLINT) qualifies and CAST(2 AS SMALLINT) does not; such casts are the ones whose
        // month may round differently.
        return !TryWholeInteger(value, out _) && TryWholeInteger(decimal.Truncate(value), out var truncated) && ValueFitsIntegralType(targetType.Value, truncated);
    }

    /// <summary>
    /// Reports whether the month argument of the matched <c>ADD_MONTHS</c> is a rounding
    /// integral month.
    /// </summary>
    private static bool MonthRounds(SqlExpr dateValue)
    {
        return dateValue is SqlFunctionExpr { ArgumentList.Arguments: { Count: 2 } arguments }
            && FunctionArgumentUtils.GetArgumentAt(arguments, 1)?.GetExpression() is { } month
            && IsRoundingIntegralMonth(month);
    }

    /// <summary>
    /// Unwraps single-expression parentheses around an operand; fails only when the depth bound
    /// stops at a further parenthesis.
    /// </summary>
    private static bool TryUnwrapGrouping(SqlExpr expr, out SqlExpr unwrapped)
    {
        unwrapped = expr;
        var depth = 0;
        // The grouping counts as unwrapped when every parenthesis was skipped, or when the depth
        // bound stopped on an operand that is not itself parenthesized.
        return TrySkipGroupings(ref unwrapped, ref depth, out _) || unwrapped is not SqlParenthesizedExpr;
    }

    /// <summary>
    /// Skips leading single-expression parentheses, refusing one nested past the depth bound.
    /// </summary>
    private static bool TrySkipGroupings(ref SqlExpr expr, ref int depth, out SqlExpr blocked)
    {
        blocked = expr;
        // Only parentheses holding exactly one expression are skipped; a list such as (1, 2) stays
        // as it is and will not be read as a constant.
        while (expr is SqlParenthesizedExpr { Expr.Count: 1 } grouped)
        {
            // The bound keeps deeply nested input from driving unbounded work; the operand where
            // skipping stopped is reported so the caller can still tell whether it is a name.
            if (depth >= MaxConstantDepth)
            {
                blocked = grouped.Expr[0];
                return false;
            }
            expr = grouped.Expr[0];
            depth++;
        }
        return true;
    }

    /// <summary>
    /// Evaluates a numeric constant expression.
    /// </summary>
    /// <remarks>
    /// <paramref name="isConstant"/> reports whether the expression holds no bindable name, even
    /// when its value cannot be read.
    /// </remarks>
    private static bool TryReadConstantDecimal(SqlExpr expr, int depth, out decimal value, out bool isConstant)
    {
        value = default;
        isConstant = true;
        // Past the depth bound no value is read, but a bare name still reports the expression as
        // non-constant.
        if (depth >= MaxConstantDepth)
        {
            // Only a name found at the bound counts as bindable; any other node there is assumed
            // constant.
            isConstant = expr is not SqlExprName;
            return false;
        }

        var current = depth;
        if (!TrySkipGroupings(ref expr, ref current, out var blocked))
        {
            isConstant = blocked is not SqlExprName;
            return false;
        }

        if (expr is SqlLiteralExpr literal)
        {
            return TryParseNumericLiteral(literal, out value);
        }

        if (expr is SqlPositive positive)
        {
            return TryReadConstantDecimal(positive.Expr, current + 1, out value, out isConstant);
        }

        if (expr is SqlNegate negate)
        {
            if (!TryReadConstantDecimal(negate.Expr, current + 1, out var operand, out isConstant))
            {
                return false;
            }
            return TryNegate(operand, out value);
        }

        // Any other unary operator gives no value, but when its operand reads cleanly the
        // expression is still constant.
        if (expr is SqlUnaryExpr unary)
        {
            if (!TryReadConstantDecimal(unary.Expr, current + 1, out _, out isConstant))
            {
                return false;
            }
            // The operand read succeeded, so the expression holds no bindable name even though its
            // value is not produced.
            isConstant = true;
            return false;
        }

        if (expr is SqlBinaryOperation binary)
        {
            return TryReadBinaryDecimal(binary, current, out value, out isConstant);
        }

        if (expr is SqlCast cast)
        {
            return TryReadNestedCastDecimal(cast, current, out value, out isConstant);
        }

        if (expr is SqlCaseExpr caseExpr)
        {
            return TryReadCaseDecimal(caseExpr, current, out value, out isConstant);
        }

        // A predicate yields no number; constancy depends on its operands, and a subquery anywhere
        // inside counts as constant because its names are not bound here.
        if (expr is SqlPredicate)
        {
            if (ContainsQuery(expr, current))
            {
                isConstant = true;
                return false;
            }
            isConstant = PredicateOperandsAreConstant(expr, current + 1);
            return false;
        }

        // Any other node, such as a function call, is non-constant only when it holds a name
        // outside subqueries and function names.
        isConstant = !HoldsBindableName(expr, current);
        return false;
    }

    /// <summary>
    /// Reports whether the node holds a name outside any subquery and function name.
    /// </summary>
    private static bool HoldsBindableName(SqlCompound node, int depth)
    {
        if (depth >= MaxConstantDepth)
        {
            return node is SqlExprName;
        }

        if (node is SqlSubQuery)
        {
            return false;
        }

        if (node is SqlFunctionExpr function)
        {
            foreach (var child in function.Children(false))
            {
                // The function name is skipped so that a call such as ABS(1) is not mistaken for a
                // reference to a column.
                if (!ReferenceEquals(child, function.Name)
                    && child is SqlCompound compound
                    && HoldsBindableName(compound, depth + 1))
                {
                    return true;
                }
            }
            return false;
        }

        if (node is SqlExprName)
        {
            return true;
        }

        foreach (var child in node.Children(false))
        {
            if (child is SqlCompound compound && HoldsBindableName(compound, depth + 1))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports whether the node contains a subquery.
    /// </summary>
    private static bool ContainsQuery(SqlCompound node, int depth)
    {
        if (depth >= MaxConstantDepth)
        {
            return node is SqlSubQuery;
        }

        if (node is SqlSubQuery)
        {
            return true;
        }

        foreach (var child in node.Children(false))
        {
            if (child is SqlCompound compound && ContainsQuery(compound, depth + 1))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports whether every operand of a predicate is constant.
    /// </summary>
    private static bool PredicateOperandsAreConstant(SqlCompound node, int depth)
    {
        if (depth >= MaxConstantDepth)
        {
            return node is not SqlExprName;
        }

        if (node is SqlParenthesizedExpr grouped)
        {
            foreach (var inner in grouped.Expr)
            {
                if (!PredicateOperandsAreConstant(inner, depth + 1))
                {
                    return false;
                }
            }
            return true;
        }

        // A non-predicate operand is judged by the constant reader; only its constancy is used,
        // not whether a value could be read.
        if (node is SqlExpr expr && node is not SqlPredicate)
        {
            TryReadConstantDecimal(expr, depth, out _, out var isConstant);
            return isConstant;
        }

        foreach (var child in node.Children(false))
        {
            if (child is not SqlCompound compound || !PredicateOperandsAreConstant(compound, depth + 1))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reads both operands of a binary operation as constants.
    /// </summary>
    private static bool TryReadBinaryOperands(SqlExpr leftExpr, SqlExpr rightExpr, int depth, out decimal leftValue, out decimal rightValue, out bool isConstant)
    {
        leftValue = default;
        rightValue = default;
        // When the left operand is constant but unreadable, the right one is still examined so
        // that a name on the right marks the whole operation non-constant.
        if (!TryReadConstantDecimal(leftExpr, depth + 1, out leftValue, out var leftConstant))
        {
            if (!leftConstant)
            {
                isConstant = false;
                return false;
            }

            // The expression is non-constant only when the right operand also fails to read and
            // holds a bindable name.
            if (!TryReadConstantDecimal(rightExpr, depth + 1, out _, out var rightConstant) && !rightConstant)
            {
                isConstant = false;
                return false;
            }

            isConstant = true;
            return false;
        }

        if (!TryReadConstantDecimal(rightExpr, depth + 1, out rightValue, out isConstant))
        {
            return false;
        }

        isConstant = true;
        return true;
    }

    /// <summary>
    /// Evaluates a constant addition, subtraction, multiplication, or division.
    /// </summary>
    private static bool TryReadBinaryDecimal(SqlBinaryOperation binary, int depth, out decimal value, out bool isConstant)
    {
        value = default;
        if (!TryReadBinaryOperands(binary.Left, binary.Right, depth, out var left, out var right, out isConstant))
        {
            return false;
        }

        if (binary is SqlPlus)
        {
            return TryAdd(left, right, out value);
        }

        if (binary is SqlMinus)
        {
            return TrySubtract(left, right, out value);
        }

        if (binary is SqlMult)
        {
            return TryMultiply(left, right, out value);
        }

        // Any other binary operator yields no value, though constancy from the operands still
        // holds.
        return binary is SqlDiv && TryDivide(left, right, out value);
    }

    /// <summary>
    /// Evaluates a cast of a whole constant to an integral type it fits.
    /// </summary>
    private static bool TryReadNestedCastDecimal(SqlCast nested, int depth, out decimal value, out bool isConstant)
    {
        value = default;
        var operand = CastSpecificationUtils.ObtainCastOperandExpr(nested);
        if (operand == null)
        {
            isConstant = false;
            return false;
        }

        if (!TryReadConstantDecimal(operand, depth + 1, out var operandValue, out isConstant)
            || !TryWholeInteger(operandValue, out var wholeValue))
        {
            return false;
        }

        var target = CastSpecificationUtils.GetTargetDataType(nested);
        if (target == null || !IsIntegralType(target.Value) || !ValueFitsIntegralType(target.Value, wholeValue))
        {
            return false;
        }

        value = wholeValue;
        return true;
    }

    /// <summary>
    /// Evaluates a constant simple or searched <c>CASE</c> expression.
    /// </summary>
    private static bool TryReadCaseDecimal(SqlCaseExpr caseExpr, int depth, out decimal value, out bool isConstant)
    {
        value = default;
        isConstant = true;
        var subject = default(decimal);
        var simple = false;
        if (caseExpr.Expr.HasValue)
        {
            if (!TryReadConstantDecimal(caseExpr.Expr.Value, depth + 1, out subject, out var subjectConstant))
            {
                isConstant = subjectConstant;
                return false;
            }
            simple = true;
        }

        // Branches are visited in order and the first matching WHEN or the ELSE decides the value,
        // the way SQL evaluates CASE.
        foreach (var option in caseExpr.CaseOption)
        {
            if (option is SqlCaseWhen whenOption)
            {
                if (!TryWhenMatches(whenOption, simple, subject, depth, out var matches, out isConstant))
                {
                    return false;
                }

                // A non-matching branch is skipped, but a branch whose condition cannot be decided
                // stops evaluation, because its outcome is unknown.
                if (!matches)
                {
                    continue;
                }

                if (whenOption.Expr == null)
                {
                    return false;
                }

                return TryReadConstantDecimal(whenOption.Expr, depth + 1, out value, out isConstant);
            }

            if (option is SqlCaseElse elseOption)
            {
                if (elseOption.Expr == null)
                {
                    return false;
                }

                return TryReadConstantDecimal(elseOption.Expr, depth + 1, out value, out isConstant);
            }

            // An option of any other kind ends evaluation without a value.
            return false;
        }
        // With no matching branch and no ELSE, CASE yields NULL, which is not a number.
        return false;
    }

    /// <summary>
    /// Decides whether a <c>WHEN</c> branch matches.
    /// </summary>
    private static bool TryWhenMatches(SqlCaseWhen whenOption, bool simple, decimal subject, int depth, out bool matches, out bool isConstant)
    {
        matches = false;
        if (whenOption.Condition == null)
        {
            isConstant = true;
            return false;
        }

        if (simple)
        {
            if (!TryReadConstantDecimal(whenOption.Condition, depth + 1, out var candidate, out isConstant))
            {
                return false;
            }
            // A simple CASE matches by numeric equality, so WHEN 1.0 matches a subject of 1.
            matches = candidate == subject;
            return true;
        }

        return TryReadSearchedCondition(whenOption.Condition, depth, out matches, out isConstant);
    }

    /// <summary>
    /// Evaluates a constant comparison in a searched <c>CASE</c>.
    /// </summary>
    private static bool TryReadSearchedCondition(SqlExpr condition, int depth, out bool matches, out bool isConstant)
    {
        matches = false;
        var current = depth;
        if (!TrySkipGroupings(ref condition, ref current, out var blocked))
        {
            isConstant = blocked is not SqlExprName;
            return false;
        }

        // A condition holding a subquery cannot be evaluated here and is treated as constant
        // without a value.
        if (ContainsQuery(condition, current))
        {
            isConstant = true;
            return false;
        }

        if (condition is not SqlBinaryOperation comparison)
        {
            TryReadConstantDecimal(condition, current + 1, out _, out isConstant);
            return false;
        }

        if (!TryReadBinaryOperands(comparison.Left, comparison.Right, current, out var left, out var right, out isConstant))
        {
            return false;
        }

        if (comparison is SqlEql)
        {
            matches = left == right;
            return true;
        }

        // Both SqlNotEq and SqlDifferent stand for inequality and are treated the same.
        if (comparison is SqlNotEq or SqlDifferent)
        {
            matches = left != right;
            return true;
        }

        if (comparison is SqlLt)
        {
            matches = left < right;
            return true;
        }

        if (comparison is SqlLtEq)
        {
            matches = left <= right;
            return true;
        }

        if (comparison is SqlGt)
        {
            matches = left > right;
            return true;
        }

        if (comparison is SqlGtEq)
        {
            matches = left >= right;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Parses an integer or decimal literal; a decimal literal written without a fraction is
    /// given one decimal place.
    /// </summary>
    private static bool TryParseNumericLiteral(SqlLiteralExpr literal, out decimal value)
    {
        value = default;
        var text = literal.GetLiteral();
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        if (IsIntegerLiteralKind(literal.Literal.Kind))
        {
            // Integer literals parse as long; text beyond that range fails instead of overflowing.
            if (!long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var whole))
            {
                return false;
            }
            value = whole;
            return true;
        }

        if (!IsDecimalLiteralKind(literal.Literal.Kind))
        {
            return false;
        }

        // Exponent notation is allowed so float literals such as 1E2 read as 100.
        if (!decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out value))
        {
            return false;
        }

        // Giving a fraction-free decimal literal one place keeps it apart from an integer literal,
        // so 10.0 / 4 evaluates to 2.5 while 10 / 4 truncates to 2.
        return TryMarkDecimalOperand(ref value);
    }

    /// <summary>
    /// Runs an arithmetic operation, failing on overflow.
    /// </summary>
    private static bool TryArithmetic(Func<decimal> operation, out decimal value)
    {
        try
        {
            value = operation();
            return true;
        }
        catch (OverflowException)
        {
            value = default;
            return false;
        }
    }

    /// <summary>
    /// Gives a scale-zero decimal one decimal place so division does not truncate it.
    /// </summary>
    private static bool TryMarkDecimalOperand(ref decimal value)
    {
        if (!IsScaleZero(value))
        {
            return true;
        }

        var current = value;
        // Multiplying a whole decimal by 1.0m raises its scale to one without changing its value,
        // so 3 becomes 3.0 and a later division keeps its fraction instead of being truncated.
        return TryArithmetic(() => current * OneDecimalPlace, out value);
    }

    private static bool TryNegate(decimal number, out decimal value)
    {
        return TryArithmetic(() => -number, out value);
    }

    private static bool TryAdd(decimal left, decimal right, out decimal value)
    {
        return TryArithmetic(() => left + right, out value);
    }

    private static bool TrySubtract(decimal left, decimal right, out decimal value)
    {
        return TryArithmetic(() => left - right, out value);
    }

    private static bool TryMultiply(decimal left, decimal right, out decimal value)
    {
        return TryArithmetic(() => left * right, out value);
    }

    /// <summary>
    /// Divides, truncating when both operands are scale-zero as integer division does.
    /// </summary>
    private static bool TryDivide(decimal left, decimal right, out decimal value)
    {
        value = default;
        if (right == decimal.Zero)
        {
            return false;
        }

        try
        {
            var quotient = left / right;
            // Two scale-zero operands stand for integer literals, so the quotient is truncated
            // toward zero the way integer division is: 7 / 2 gives 3 and -7 / 2 gives -3, while
            // 7.0 / 2 stays 3.5.
            if (IsScaleZero(left) && IsScaleZero(right))
            {
                value = decimal.Truncate(quotient);
                return true;
            }
            value = quotient;
            return true;
        }
        catch (OverflowException)
        {
            value = default;
            return false;
        }
        catch (DivideByZeroException)
        {
            value = default;
            return false;
        }
    }

    private static bool IsScaleZero(decimal number)
    {
        // The fourth element of decimal.GetBits holds the scale in bits 16 to 23, so masking it
        // shows whether the value was written without decimal places.
        return (decimal.GetBits(number)[3] & DecimalScaleMask) == 0;
    }

    /// <summary>
    /// Converts a whole decimal within the <see cref="long"/> range.
    /// </summary>
    private static bool TryWholeInteger(decimal number, out long value)
    {
        // Values with a fraction or outside the long range are rejected before the cast, so the
        // conversion to long never throws.
        if (number != decimal.Truncate(number) || number < long.MinValue || number > long.MaxValue)
        {
            value = 0;
            return false;
        }

        value = (long)number;
        return true;
    }

    private static bool IsIntegerLiteralKind(LiteralKind kind)
    {
        return kind
            is LiteralKind.Integer;
    }

    private static bool IsDecimalLiteralKind(LiteralKind kind)
    {
        return kind
            is LiteralKind.Decimal
            or LiteralKind.Float;
    }

    /// <summary>
    /// Reports whether a value fits an integral type, inclusive both ends.
    /// </summary>
    private static bool ValueFitsIntegralType(SqlType type, long value)
    {
        return type switch
        {
            SqlType.Byteint => value is >= sbyte.MinValue and <= sbyte.MaxValue,
            SqlType.Tinyint => value is >= byte.MinValue and <= byte.MaxValue,
            SqlType.Smallint => value is >= short.MinValue and <= short.MaxValue,
            SqlType.Int or SqlType.Integer => value is >= int.MinValue and <= int.MaxValue,
            SqlType.Bigint => true,
            _ => false
        };
    }

    /// <summary>
    /// Reports whether the expression is a <c>CAST(x AS DATE)</c> without a display format.
    /// </summary>
    private static bool IsUnformattedDate(SqlExpr expr)
    {
        return expr is SqlCast cast
            && CastSpecificationUtils.IsTargetDate(cast)
            && string.IsNullOrEmpty(CastSpecificationUtils.ObtainCastFormat(cast));
    }

    /// <summary>
    /// Reports whether the cast is a <c>CAST(x AS CHAR(10))</c> without a display format.
    /// </summary>
    private static bool IsUnformattedFixedChar(SqlCastSpecification cast)
    {
        if (!string.IsNullOrEmpty(CastSpecificationUtils.ObtainCastFormat(cast))
            || CastSpecificationUtils.GetStringTargetWidth(cast) != FixedCharWidth
            || CastSpecificationUtils.GetTargetDataType(cast) is not SqlSimpleDataType target)
        {
            return false;
        }

        return CastSpecificationUtils.IsCharOrCharacterType(target.GetName(NameFormat.ExpandedNonEscaped));
    }

    /// <summary>
    /// Reports whether the node is an unquoted literal with text equal to the target, compared
    /// ignoring case.
    /// </summary>
    private static bool IsUnquotedLiteral(SqlExpr expr, string text)
    {
        return expr is SqlLiteralExpr literal
            && literal.GetLiteral().Equals(text, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds <c>TO_DATE('1901/01/' || TO_CHAR(dateValue, 'DD'), 'YYYY/MM/DD')</c>.
    /// </summary>
    private static SqlExpr Rebuild(SqlExpr dateValue)
    {
        var emit = SqlEmit.Instance;
        List<SqlArgumentBase> dayArguments =
        [
            emit.Argument(dateValue),
            emit.Argument(emit.LiteralExpr((SqlLiteral)DayPicture))
        ];
        var day = emit.FunctionExpr(
            emit.SingleNameExpr((SqlIdent)"TO_CHAR"),
            emit.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)dayArguments));
        // The rebuilt string joins the fixed January prefix with the two-digit day from TO_CHAR,
        // and TO_DATE then reads it back with the picture YYYY/MM/DD.
        var reconstructedDay = emit.Concatenation(emit.LiteralExpr((SqlLiteral)ReconstructedJanuary), day);
        List<SqlArgumentBase> dateArguments =
        [
            emit.Argument(reconstructedDay),
            emit.Argument(emit.LiteralExpr((SqlLiteral)YearMonthDayPicture))
        ];
        return emit.FunctionExpr(
            emit.SingleNameExpr((SqlIdent)"TO_DATE"),
            emit.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)dateArguments));
    }

    /// <summary>One with a single decimal place.</summary>
    private const decimal OneDecimalPlace = 1.0m;
}
