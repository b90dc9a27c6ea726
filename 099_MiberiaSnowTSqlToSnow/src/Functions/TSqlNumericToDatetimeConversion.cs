using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Globalization;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow.Functions;

// Static helpers that classify numeric-to-datetime CAST/CONVERT shapes. This
// class performs no ReplaceState mutation and raises no EWI; callers own those
// actions, checking the result of TryClassify first.

public static class TSqlNumericToDatetimeConversion
{
    /// <summary>
    /// Day offsets count from this epoch, so 0 is 1900-01-01, 1 is 1900-01-02 and -1 is 1899-12-31.
    /// </summary>
    private static readonly DateTime Epoch = new DateTime(1900, 1, 1);

    /// <summary>
    /// True for the datetime-family type targets: date, timestamp_ntz and the
    /// TSql datetime spellings other than time.
    /// </summary>
    public static bool IsDatetimeTarget(SqlDataType targetType)
    {
        if (targetType is not SqlDateTimeType dateTimeType)
        {
            return false;
        }

        return dateTimeType.DateTime switch
        {
            SqlDate or SqlTimestampNTZ => true,
            TSqlDateTimes tsqlDateTime => tsqlDateTime.Alias.Kind != Miberia.Transact.Sql.Ast.Keyword.Time,
            _ => false
        };
    }

    /// <summary>
    /// True when the replacement context's original node is a CAST/CONVERT
    /// whose type target is datetime or datetime2.
    /// </summary>
    public static bool IsNumericDayOffsetTarget(TSqlToSnowContext ctx)
    {
        if (ctx.OriginalNode is not SqlFunctionExpr function || function.ArgumentList.Arguments.Count == 0)
        {
            return false;
        }

        var first = function.ArgumentList.Arguments.First;
        // The target type comes from a leading data-type argument (the CONVERT shape) or from the
        // AS post-argument of a composite argument (the CAST shape); any other first argument
        // gives null and so false.
        var targetType = first switch
        {
            TSqlDataTypeArgument dataTypeArg => dataTypeArg.DataType,
            // The type carried as the AS post-argument of a composite argument.
            SqlCompositeArgument composite when composite.PostArguments is { Count: > 0 }
                && composite.PostArguments.First is TSqlAsDataTypePostArgument asType => asType.Type,
            _ => null
        };

        // Only datetime and datetime2 count here; date, smalldatetime and the other datetime
        // spellings fall through as ordinary conversions.
        return targetType is SqlDateTimeType { DateTime: TSqlDateTimes tsqlDateTime } &&
            tsqlDateTime.Alias.Kind is Miberia.Transact.Sql.Ast.Keyword.Datetime or Miberia.Transact.Sql.Ast.Keyword.Datetime2;
    }

    /// <summary>
    /// Returns the expression of the original call's argument at
    /// <paramref name="index"/>, unwrapped from a composite argument; null when
    /// there is no such argument.
    /// </summary>
    public static SqlExpr GetSourceOperand(TSqlToSnowContext ctx, int index)
    {
        // Any index past the last argument, or a negative one, gives null instead of throwing.
        if (index < 0 || ctx.OriginalNode is not SqlFunctionExpr { ArgumentList.Arguments.Count: > 0 } function || function.ArgumentList.Arguments.Count <= index)
        {
            return null;
        }

        var argument = function.ArgumentList.Arguments[index];

        return argument switch
        {
            SqlCompositeArgument composite when composite.Argument is { HasValue: true } innerArgument =>
                FunctionArgumentUtils.GetExpression(innerArgument.Value),
            SqlCompositeArgument => null,
            _ => FunctionArgumentUtils.GetExpression(argument)
        };
    }

    /// <summary>
    /// Classifies one conversion expression shape. <paramref name="sourceOperand"/>
    /// and <paramref name="convertedOperand"/> are the TSql source operand and the
    /// already-converted Snow expression. Returns false (ordinary conversion)
    /// when the operand is not character-spelled and the target is not a
    /// datetime type-target.
    /// </summary>
    public static bool TryClassify(SqlExpr sourceOperand,
        SqlExpr convertedOperand,
        TSqlToSnowContext ctx,
        out string isoDate,
        out IssueName? issue)
    {
        isoDate = string.Empty;
        issue = null;

        // The character-spelled case is checked first.
        if (IsCharacterSpelledOperand(sourceOperand, convertedOperand, ctx))
        {
            issue = IssueName.CharacterSpelledIntegerOffset;

            return true;
        }

        if (!IsNumericDayOffsetTarget(ctx))
        {
            return false;
        }

        // A literal that resolves returns true with isoDate set and issue left null; callers tell
        // a fixed date from a warning this way.
        if (TryResolveDate(sourceOperand, out isoDate))
        {
            return true;
        }

        if (!IsUnresolvedNumericOffset(sourceOperand, ctx))
        {
            return false;
        }

        // Literals reach here only when they are out of range or not integers, for example 1.5 or
        // a value past DateTime.MaxValue.
        issue = IssueName.NumericIntegerToDateOffset;

        // Boolean-typed operands also pass the numeric check, so the more specific issue replaces
        // the generic one.
        if (IsBooleanValuedOperand(sourceOperand, ctx))
        {
            issue = IssueName.BooleanIntegerToDateOffset;
        }

        return true;
    }

    /// <summary>
    /// Evaluates an integer literal operand (negated literals included) as a day
    /// offset from the 1900-01-01 epoch. Returns false for non-literal operands
    /// and for offsets outside DateTime.Min/MaxValue.
    /// </summary>
    public static bool TryResolveDate(SqlExpr operand, out string isoDate)
    {
        isoDate = string.Empty;

        if (!TryGetIntegerLiteral(operand, out var days))
        {
            return false;
        }

        // The range bounds come from DateTime itself, which keeps AddDays from throwing
        // ArgumentOutOfRangeException. For example, -693595 is the smallest offset allowed, giving
        // 0001-01-01.
        if (days < (DateTime.MinValue - Epoch).Days || days > (DateTime.MaxValue - Epoch).Days)
        {
            return false;
        }

        // The invariant culture and fixed pattern give a locale-independent ISO date, for example
        // 45000 gives 2023-03-15.
        isoDate = Epoch.AddDays(days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        return true;
    }

    /// <summary>
    /// An unresolved numeric offset: a numeric literal that fails date
    /// resolution, or an expression whose symbol resolves to a numeric type or
    /// boolean.
    /// </summary>
    public static bool IsUnresolvedNumericOffset(SqlExpr sourceOperand, TSqlToSnowContext ctx)
    {
        var expr = Unwrap(sourceOperand);

        if (IsNumericLiteral(expr))
        {
            // A numeric literal is decided by resolution alone and is not looked up as a symbol.
            return !TryResolveDate(expr, out _);
        }

        return IsNumeric(expr, ctx);
    }

    /// <summary>
    /// True when the source operand is not numeric-valued and the converted
    /// operand is a character conversion.
    /// </summary>
    public static bool IsCharacterSpelledOperand(SqlExpr sourceOperand,
        SqlExpr convertedOperand,
        TSqlToSnowContext ctx)
        => !IsNumericValuedOperand(sourceOperand, ctx) && IsCharacterConversion(Unwrap(convertedOperand));

    /// <summary>
    /// True when the operand is a numeric literal or an expression whose symbol
    /// resolves to a numeric or boolean type. Unresolved symbols are not
    /// evidence.
    /// </summary>
    public static bool IsNumericValuedOperand(SqlExpr sourceOperand, TSqlToSnowContext ctx)
    {
        var expr = Unwrap(sourceOperand);

        return IsNumericLiteral(expr) || IsNumeric(expr, ctx);
    }

    /// <summary>
    /// True when the operand's symbol resolves to a boolean type.
    /// </summary>
    public static bool IsBooleanValuedOperand(SqlExpr sourceOperand, TSqlToSnowContext ctx)
    {
        var expr = Unwrap(sourceOperand);

        // Unlike IsNumeric, this checks only boolean mappings, so numeric types return false here.
        var symbolType = TSqlTypeSolver.Instance.GetType(
            expr,
            key => ctx.SymbolResolver.GetSymbol(key),
            null,
            true);

        return symbolType is not null && ctx.Mappings.BooleanTypes.Contains(symbolType.Value);
    }

    // Unwraps an argument node and single-inner-expression wrappers to the
    // operand's real SqlExpr before symbol resolution or literal checks.
    private static SqlExpr Unwrap(SqlExpr expr)
    {
        if (expr is SqlArgumentBase argument)
        {
            // If the argument yields no expression, the argument node itself is unwrapped.
            return CommonUtils.GetSingleInnerExpr(FunctionArgumentUtils.GetExpression(argument) ?? expr);
        }

        return CommonUtils.GetSingleInnerExpr(expr);
    }

    // A numeric literal, or a negation of one.
    private static bool IsNumericLiteral(SqlExpr expr) => expr switch
    {
        SqlSignedNumericLiteral => true,
        SqlNegate negate => Unwrap(negate.Expr!) is SqlSignedNumericLiteral,
        _ => false
    };

    // Resolves the expression's symbol type; numeric and boolean types both
    // count as numeric evidence.
    private static bool IsNumeric(SqlExpr expr, TSqlToSnowContext ctx)
    {
        var symbolType = TSqlTypeSolver.Instance.GetType(
            expr,
            key => ctx.SymbolResolver.GetSymbol(key),
            null,
            true);

        // An unresolved type counts as non-numeric, so an unknown operand can still be treated as
        // character-spelled.
        if (symbolType is null)
        {
            return false;
        }

        return TSqlTypeSolver.Instance.IsNumericType(symbolType.Value)
            || ctx.Mappings.BooleanTypes.Contains(symbolType.Value);
    }

    // Function names that perform a character conversion.
    private static readonly HashSet<string> StringConversionFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "TO_VARCHAR",
        "TO_CHAR"
    };

    private static bool IsCharacterConversion(SqlExpr expr)
    {
        // CAST(x AS VARCHAR|CHAR(n)): the type target is a string type.
        if (expr is SqlCastSpecification { Target: SqlCastTargetType { TypeTarget: SqlSimpleDataType simpleType } } &&
            simpleType.Value.IsString())
        {
            return true;
        }

        // TO_VARCHAR/TO_CHAR(x).
        if (expr is not SqlFunctionExpr conversion || conversion.ArgumentList.Arguments.Count == 0)
        {
            return false;
        }

        if (StringConversionFunctions.Contains(
                FunctionArgumentUtils.GetFunctionName(conversion, NameFormat.ToUpper)))
        {
            return true;
        }

        // CONVERT(varchar(30), x): first argument is a TSqlDataTypeArgument.
        return conversion.ArgumentList.Arguments.First is TSqlDataTypeArgument
        {
            DataType: SqlSimpleDataType argumentType
        } && argumentType.Value.IsString();
    }

    // Integer literals are either a bare SqlSignedNumericLiteral or a SqlNegate
    // wrapping one.
    private static bool TryGetIntegerLiteral(SqlExpr operand, out long days)
    {
        days = 0;
        var expr = CommonUtils.GetSingleInnerExpr(operand);

        // Anything other than a literal or a negated literal gives an empty string, which TryParse
        // rejects.
        var text = expr switch
        {
            SqlSignedNumericLiteral literal => literal.Literal.Text,
            SqlNegate { Expr: { } innerExpr } negate when
                CommonUtils.GetSingleInnerExpr(innerExpr) is SqlSignedNumericLiteral innerLiteral
                    => "-" + innerLiteral.Literal.Text,
            _ => string.Empty
        };

        // Only a leading sign is allowed, so decimal or exponent text fails and the literal does
        // not count as an integer.
        return long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out days);
    }
}
