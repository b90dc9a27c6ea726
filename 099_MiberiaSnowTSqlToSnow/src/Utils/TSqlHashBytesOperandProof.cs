/*
 * Decides whether a T-SQL CAST to VARCHAR is applied to an exact numeric expression whose rendered
 * text is certain to fit the target length. RendersProvenText hands the operand to GetShape, which
 * walks the expression tree recursively and turns literals, declared names, arithmetic, nested
 * casts, CASE arms and a few functions into a TSqlExactNumericShape (precision, scale, sign,
 * integral). Each rule returns null as soon as a part cannot be classified, and that null travels
 * up through every caller. The result is true only when a shape exists and its MaxRenderedWidth is
 * no larger than the declared VARCHAR length, or 30 when no length is given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Stateless, so any caller can invoke it in any order; the only outside data read is the symbol
/// and column information reached through the context.
/// </summary>
public static class TSqlHashBytesOperandProof
{
    /// <summary>
    /// Length assumed for a VARCHAR cast written without a size, both as the default and as the
    /// fallback in GetEffectiveCastLength.
    /// </summary>
    private const int UnsizedVarcharCastLength = 30;
    /// <summary>
    /// Precision assumed for DECIMAL/NUMERIC types written or declared without one.
    /// </summary>
    private const int DefaultDecimalPrecision = 18;
    /// <summary>
    /// Lower bound on the result scale that Multiply accepts for non-integral operands.
    /// </summary>
    private const int MinimumClampedScale = 6;
    /// <summary>
    /// Any integer of at most 9 digits is below 2,147,483,647, so such literals can safely take the
    /// 10-digit INT shape.
    /// </summary>
    private const int SafeIntegerLiteralDigits = 9;

    public static bool RendersProvenText(SqlCastSpecification cast, TSqlToSnowContext ctx)
    {
        // Only a simple VARCHAR target with a present operand qualifies; other targets or a
        // missing operand give false.
        if (cast.Target is not SqlCastTargetType { TypeTarget: SqlSimpleDataType targetType } || targetType.Value != SqlType.Varchar ||
            !cast.CastOperand.Operand.HasValue1)
        {
            return false;
        }

        TSqlExactNumericShape? shape = GetShape(cast.CastOperand.Operand.Value1, ctx);
        // For example, an INT operand compared against VARCHAR(5) fails if its maximum width
        // exceeds 5, while an unsized VARCHAR allows up to 30.
        return shape is not null && shape.MaxRenderedWidth <= GetEffectiveCastLength(targetType);
    }

    /// <summary>
    /// Central dispatcher, called again by every composite rule; null means "not provably exact
    /// numeric", and the whole proof then fails.
    /// </summary>
    private static TSqlExactNumericShape? GetShape(SqlExpr expression, TSqlToSnowContext ctx)
    {
        // GetExpr is applied before matching, so wrapper nodes do not hide the inner expression
        // type.
        SqlExpr unwrapped = expression.GetExpr();
        switch (unwrapped)
        {
            case SqlLiteralExpr literal:
                return GetLiteralShape(literal);
            case SqlExprName name:
                return GetDeclaredShape(name, ctx);
            case SqlMult multiply:
                return Combine(multiply, ctx, Multiply);
            case SqlPlus plus:
                return Combine(plus, ctx, AddOrSubtract);
            case SqlMinus minus:
                return Combine(minus, ctx, AddOrSubtract);
            case SqlMod modulo:
                return Combine(modulo, ctx, Modulo);
            case SqlDiv divide:
                return Combine(divide, ctx, Divide);
            case SqlCastSpecification { Target: SqlCastTargetType { TypeTarget: SqlSimpleDataType } target } cast
                when cast.CastOperand.Operand.HasValue1:
                return GetConversionShape((SqlSimpleDataType)target.TypeTarget, cast.CastOperand.Operand.Value1, ctx);
            case SqlExplicitCast { DataType: SqlSimpleDataType } cast:
                return GetConversionShape((SqlSimpleDataType)cast.DataType, cast.Expr, ctx);
            case SqlCaseExpr caseExpr:
                return GetCaseShape(caseExpr, ctx);
            case SqlFunctionExpr function:
                return GetFunctionShape(function, ctx);
            default:
                return null;
        }
    }

    /// <summary>
    /// Only unsigned digit strings with an optional single dot are accepted; signs, exponents or
    /// any other character make AreDigits fail.
    /// </summary>
    private static TSqlExactNumericShape? GetLiteralShape(SqlLiteralExpr literal)
    {
        string text = literal.Literal.Text;
        if (text.Length == 0)
        {
            return null;
        }

        int separator = text.IndexOf('.', StringComparison.Ordinal);
        string integerPart = text;
        string decimalPart = string.Empty;
        if (separator >= 0)
        {
            integerPart = text[..separator];
            decimalPart = text[(separator + 1)..];
        }

        if (!AreDigits(integerPart) || !AreDigits(decimalPart))
        {
            return null;
        }

        // A dotless literal needs 1 to 9 digits; "1234567890" is rejected even though it might fit
        // an INT.
        if (separator < 0 && (integerPart.Length == 0 || integerPart.Length > SafeIntegerLiteralDigits))
        {
            return null;
        }

        if (separator < 0)
        {
            return new TSqlExactNumericShape(10, 0, true, true);
        }

        int scale = decimalPart.Length;
        // Leading zeros are not counted, and precision is never below the scale: "012.50" gives 2
        // + 2 = 4, ".5" gives 0 + 1 = 1, and "." gives 0, which is rejected.
        int precision = Math.Max(integerPart.TrimStart('0').Length + scale, scale);
        if (precision == 0 || precision > 38)
        {
            return null;
        }

        return new TSqlExactNumericShape(precision, scale, true, false);
    }

    private static TSqlExactNumericShape? GetDeclaredShape(SqlExprName name, TSqlToSnowContext ctx)
    {
        // The name is resolved through the type solver first; the ALTER TABLE column lookup is
        // consulted only when that returns null.
        SqlSymbolType? type = TSqlTypeSolver.Instance.GetType(name, key => ctx.SymbolResolver.GetSymbol(key), null, true);
        if (type is null && TSqlHashBytesAlterTableColumn.GetType(name, ctx) is { } columnType)
        {
            type = columnType;
        }

        return type is not null ? GetSymbolShape(type) : null;
    }

    private static TSqlExactNumericShape? GetSymbolShape(SqlSymbolType declaredType)
        => declaredType.Value switch
        {
            SqlType.IntType or SqlType.Integer or SqlType.Bigint or SqlType.Smallint or SqlType.Tinyint => GetIntegerShape(declaredType.Value),
            SqlType.Dec or SqlType.Decimal or SqlType.Number or SqlType.Numeric => GetDeclaredExactNumericShape(declaredType.Size),
            _ => null
        };

    /// <summary>
    /// Digit counts match the widest value of each integer type; TINYINT is the only one marked
    /// unsigned.
    /// </summary>
    private static TSqlExactNumericShape? GetIntegerShape(SqlType type)
        => type switch
        {
            SqlType.Tinyint => new TSqlExactNumericShape(3, 0, false, true),
            SqlType.Smallint => new TSqlExactNumericShape(5, 0, true, true),
            SqlType.IntType or SqlType.Integer => new TSqlExactNumericShape(10, 0, true, true),
            SqlType.Bigint => new TSqlExactNumericShape(19, 0, true, true),
            _ => null
        };

    private static TSqlExactNumericShape GetDeclaredExactNumericShape(SqlSymbolTypeSize? size)
    {
        int precision = size?.HasPrecision == true ? (int)size.Precision : DefaultDecimalPrecision;
        // A missing or zero scale becomes 0, and a missing precision becomes 18.
        int scale = size?.HasScale == true && size.Scale > 0 ? (int)size.Scale : 0;
        return new TSqlExactNumericShape(precision, scale, true, false);
    }

    /// <summary>
    /// The written target type decides the shape, but the operand must still be provable.
    /// Converting a fractional source (scale &gt; 0) to an integer type returns null.
    /// </summary>
    private static TSqlExactNumericShape? GetConversionShape(SqlSimpleDataType targetType, SqlExpr operand, TSqlToSnowContext ctx)
    {
        if (GetWrittenTypeShape(targetType) is not { } target)
        {
            return null;
        }

        if (GetShape(operand, ctx) is not { } source)
        {
            return null;
        }

        return target.Integral && source.Scale > 0 ? null : target;
    }

    private static TSqlExactNumericShape? GetWrittenTypeShape(SqlSimpleDataType targetType)
        => targetType.Value switch
        {
            SqlType.Tinyint or SqlType.Smallint or SqlType.IntType or SqlType.Integer or SqlType.Bigint => GetIntegerShape(targetType.Value),
            SqlType.Dec or SqlType.Decimal or SqlType.Number or SqlType.Numeric => GetWrittenExactNumericShape(targetType),
            _ => null
        };

    private static TSqlExactNumericShape? GetWrittenExactNumericShape(SqlSimpleDataType targetType)
    {
        int precision = DefaultDecimalPrecision;
        int scale = 0;
        if (targetType.DataTypeSize.HasValue)
        {
            SqlDataTypeSize size = targetType.DataTypeSize.Value;
            // NumberStyles.None accepts only plain digits, so a signed or spaced precision or
            // scale text makes the whole shape null.
            if (size.Precision.HasValue && !int.TryParse(size.TypePrecision.GetPrecisionValue(), NumberStyles.None, CultureInfo.InvariantCulture, out precision))
            {
                return null;
            }
            if (size.Scale.HasValue && !int.TryParse(size.TypeScale.GetPrecisionValue(), NumberStyles.None, CultureInfo.InvariantCulture, out scale))
            {
                return null;
            }
        }

        // DECIMAL(5,7) or DECIMAL(0) become null; with no size at all the result is (18,0).
        return precision <= 0 || precision > 38 || scale > precision
            ? null
            : new TSqlExactNumericShape(precision, scale, true, false);
    }

    /// <summary>
    /// Both sides are always evaluated, and the operator-specific rule runs only when both have
    /// shapes.
    /// </summary>
    private static TSqlExactNumericShape? Combine(
        SqlBinaryOperation operation,
        TSqlToSnowContext ctx,
        Func<TSqlExactNumericShape, TSqlExactNumericShape, TSqlExactNumericShape?> combine)
    {
        TSqlExactNumericShape? left = GetShape(operation.Left, ctx);
        TSqlExactNumericShape? right = GetShape(operation.Right, ctx);
        return left is null || right is null ? null : combine(left, right);
    }

    /// <summary>
    /// Scales add up, and the product is refused when that sum exceeds the larger of 6 and 38 minus
    /// the combined leading digits plus one. With leading digits 20 and 15, the limit is max(6, 2)
    /// = 6, so scales 4 + 4 = 8 give null.
    /// </summary>
    private static TSqlExactNumericShape? Multiply(TSqlExactNumericShape left, TSqlExactNumericShape right)
    {
        if (left.Integral && right.Integral)
        {
            return CombineIntegral(left, right);
        }

        int scale = left.Scale + right.Scale;
        int requiredDigits = Math.Max(MinimumClampedScale, 38 - (left.LeadingDigits + right.LeadingDigits + 1));
        // The precision bound p1 + p2 + 1 leaves room for the extra digit a product may carry.
        return scale > requiredDigits ? null : new TSqlExactNumericShape(left.Precision + right.Precision + 1, scale, left.Signed || right.Signed, false);
    }

    private static TSqlExactNumericShape? AddOrSubtract(TSqlExactNumericShape left, TSqlExactNumericShape right)
    {
        if (left.Integral && right.Integral)
        {
            return CombineIntegral(left, right);
        }

        // The result keeps the larger scale and the larger integer part, plus one digit for a
        // carry; a total above 38 is refused.
        int scale = Math.Max(left.Scale, right.Scale);
        int leadingDigits = Math.Max(left.LeadingDigits, right.LeadingDigits);
        return scale + leadingDigits > 38 ? null : new TSqlExactNumericShape(leadingDigits + scale + 1, scale, left.Signed || right.Signed, false);
    }

    private static TSqlExactNumericShape? Modulo(TSqlExactNumericShape left, TSqlExactNumericShape right)
    {
        if (left.Integral && right.Integral)
        {
            return CombineIntegral(left, right);
        }

        int scale = Math.Max(left.Scale, right.Scale);
        // The remainder cannot exceed the smaller operand, so the smaller count of leading digits
        // is used and no carry digit is added.
        return new TSqlExactNumericShape(Math.Min(left.LeadingDigits, right.LeadingDigits) + scale, scale, left.Signed || right.Signed, false);
    }

    /// <summary>
    /// Only integer division is proven; any fractional operand makes the quotient unprovable.
    /// </summary>
    private static TSqlExactNumericShape? Divide(TSqlExactNumericShape left, TSqlExactNumericShape right)
        => left.Integral && right.Integral ? CombineIntegral(left, right) : null;

    /// <summary>
    /// Integral results keep the wider operand's precision and are signed if either side is.
    /// </summary>
    private static TSqlExactNumericShape CombineIntegral(TSqlExactNumericShape left, TSqlExactNumericShape right)
        => new(Math.Max(left.Precision, right.Precision), 0, left.Signed || right.Signed, true);

    private static TSqlExactNumericShape? GetCaseShape(SqlCaseExpr caseExpr, TSqlToSnowContext ctx)
    {
        List<SqlExpr> arms = [];
        // The expression of each WHEN and ELSE option becomes an arm; any other option kind makes
        // the whole CASE unprovable.
        foreach (SqlCaseOption option in caseExpr.CaseOption)
        {
            switch (option)
            {
                case SqlCaseWhen caseWhen:
                    arms.Add(caseWhen.Expr);
                    break;
                case SqlCaseElse sqlElse:
                    arms.Add(sqlElse.Expr);
                    break;
                default:
                    return null;
            }
        }

        return GetUnionShape(arms, ctx);
    }

    private static TSqlExactNumericShape? GetFunctionShape(SqlFunctionExpr function, TSqlToSnowContext ctx)
    {
        if (GetArguments(function) is not { } arguments)
        {
            return null;
        }

        if (TSqlFunctionIdentity.HasDirectConvertedName(function, "COALESCE") || TSqlFunctionIdentity.HasDirectConvertedName(function, "NULLIF"))
        {
            // COALESCE and NULLIF need at least two arguments, and every argument must be
            // provable.
            return arguments.Count >= 2 ? GetUnionShape(arguments, ctx) : null;
        }

        if (TSqlFunctionIdentity.HasDirectConvertedName(function, "IIF") || TSqlFunctionIdentity.HasDirectConvertedName(function, "IFF"))
        {
            // For IIF/IFF the first argument is the condition, so only the two result branches are
            // combined.
            return arguments.Count == 3 ? GetUnionShape([arguments[1], arguments[2]], ctx) : null;
        }

        if (TSqlFunctionIdentity.HasDirectConvertedName(function, "TRUNC") && arguments.Count == 1)
        {
            // A single-argument TRUNC becomes integral, with precision equal to the argument's
            // leading digits.
            return GetShape(arguments[0], ctx) is { } argument
                ? new TSqlExactNumericShape(argument.LeadingDigits, 0, argument.Signed, true)
                : null;
        }

        return null;
    }

    private static List<SqlExpr>? GetArguments(SqlFunctionExpr function)
    {
        List<SqlExpr> arguments = [];
        foreach (SqlArgumentBase argument in function.ArgumentList.Arguments)
        {
            // Any argument that is not a plain SqlArgument stops the collection and gives null.
            if (argument is not SqlArgument sqlArgument)
            {
                return null;
            }

            arguments.Add(sqlArgument.Expr);
        }

        return arguments;
    }

    /// <summary>
    /// An empty arm list has no shape. Otherwise the widest scale, leading digits and precision are
    /// taken, the result is signed if any arm is, and integral only if all arms are.
    /// </summary>
    private static TSqlExactNumericShape? GetUnionShape(List<SqlExpr> arms, TSqlToSnowContext ctx)
    {
        if (arms.Count == 0)
        {
            return null;
        }

        int scale = 0, leadingDigits = 0, precision = 0;
        bool signed = false, integral = true;
        foreach (SqlExpr arm in arms)
        {
            TSqlExactNumericShape? shape = GetShape(arm, ctx);
            if (shape is null)
            {
                return null;
            }

            scale = Math.Max(scale, shape.Scale);
            leadingDigits = Math.Max(leadingDigits, shape.LeadingDigits);
            precision = Math.Max(precision, shape.Precision);
            signed |= shape.Signed;
            integral &= shape.Integral;
        }

        if (integral)
        {
            return new TSqlExactNumericShape(precision, 0, signed, true);
        }

        // Unlike AddOrSubtract, no carry digit is added, because the result is a single chosen arm
        // and not a sum.
        return scale + leadingDigits > 38 ? null : new TSqlExactNumericShape(leadingDigits + scale, scale, signed, false);
    }

    /// <summary>
    /// Returns true for an empty string, which allows ".5" and "5." in GetLiteralShape.
    /// </summary>
    private static bool AreDigits(string text)
    {
        foreach (char ch in text)
        {
            if (!char.IsAsciiDigit(ch))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The declared length is used when the helper can read one; otherwise the length is 30.
    /// </summary>
    private static long GetEffectiveCastLength(SqlSimpleDataType targetType)
        => TSqlDataTypeSizeUtils.TryGetDeclaredLength(targetType, UnsizedVarcharCastLength, out long declaredLength)
            ? declaredLength
            : UnsizedVarcharCastLength;
}
