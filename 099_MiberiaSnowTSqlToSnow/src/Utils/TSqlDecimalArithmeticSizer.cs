using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Decides whether an arithmetic expression holds an exact numeric result, and derives its
/// precision and scale with SQL Server's sizing rules for addition, subtraction, multiplication
/// and division.
///
/// <para>
/// Operands are numeric literals, names, function calls and casts whose resolved type is an
/// integer type or a declared exact numeric type, optionally under a unary minus or plus. Any
/// other operand has no shape, and neither has an operation whose operands are both integral.
/// A result past 38 digits is reported as exceeding the maximum precision.
/// </para>
/// </summary>
public static class TSqlDecimalArithmeticSizer
{
    private const int MaxPrecision = 38;

    // SQL Server's minimum result scale of a division.
    private const int MinimumQuotientScale = 6;

    // SQL Server's precision of each exact integer type.
    private const int IntPrecision = 10;
    private const int BigintPrecision = 19;
    private const int SmallintPrecision = 5;
    private const int TinyintPrecision = 3;

    /// <summary>
    /// The exact numeric result type of <paramref name="expression"/>'s arithmetic, or
    /// <c>null</c> when it has none or the result is integral.
    ///
    /// <para><paramref name="exceedsMaxPrecision"/> is set when the derived result is wider than
    /// 38 digits. <paramref name="truncatesQuotient"/> is set when the expression holds a
    /// division.</para>
    /// </summary>
    public static TSqlExactNumericShape? GetDecimalResult(SqlExpr expression, TSqlToSnowContext ctx,
        out bool exceedsMaxPrecision, out bool truncatesQuotient)
    {
        // Precision overflow and division flags are reported even when no shape is returned.
        var (shape, wide, quotient) = GetSize(expression, ctx);
        exceedsMaxPrecision = wide;
        truncatesQuotient = quotient;

        // An integral result, for example INT + INT, yields null, because only non-integral exact
        // results are sized here.
        return shape is { Integral: false } ? shape : null;
    }

    private static DecimalSize GetSize(SqlExpr expression, TSqlToSnowContext ctx)
    {
        switch (expression.GetExpr())
        {
            case SqlPlus plus:
                return Combine(plus, ctx, AddOrSubtract);
            case SqlMinus minus:
                return Combine(minus, ctx, AddOrSubtract);
            case SqlMult mult:
                return Combine(mult, ctx, Multiply);
            case SqlDiv div:
                // The division flag is set on every division result, including None and Wide.
                return Combine(div, ctx, Divide) with { TakesQuotient = true };
            // A literal with an exponent is approximate numeric, so it has no exact shape.
            case TSqlSignedNumericELiteral { E: not null }:
                return DecimalSize.None;
            case SqlUnaryExpr unaryExpr:
                // A unary minus or plus keeps the operand's shape, since the sign adds no digits.
                return unaryExpr is SqlNegate or SqlPositive ? GetSize(unaryExpr.Expr, ctx) : DecimalSize.None;
            case SqlLiteralExpr
            {
                Literal: 
                {
                    Kind: LiteralKind.Money or LiteralKind.Integer
                        or LiteralKind.Number
                } literal
            }:
                return new DecimalSize(GetLiteralShape(literal.Text), false, false);
            case SqlExprName:
            case SqlFunctionExpr:
            case SqlCastSpecification:
                return new DecimalSize(GetResolvedShape(expression, ctx), false, false);
            default:
                return DecimalSize.None;
        }
    }

    private static TSqlExactNumericShape? GetLiteralShape(string text)
    {
        var dotIndex = text.IndexOf('.', StringComparison.Ordinal);
        var integer = text;
        var fraction = string.Empty;

        if (dotIndex >= 0)
        {
            integer = text[..dotIndex];
            fraction = text[(dotIndex + 1)..];
        }

        // Only plain digits, with an optional decimal point, have a shape.
        if (!AreDigits(integer) || !AreDigits(fraction) || integer.Length + fraction.Length == 0)
        {
            return null;
        }

        var scale = fraction.Length;

        // Leading zeros drop out of the precision.
        var precision = Math.Max(integer.TrimStart('0').Length + scale, Math.Max(scale, 1));

        // A literal wider than 38 digits has no shape instead of being reported as wide; a literal
        // without a decimal point is integral.
        return precision > MaxPrecision ? null : new TSqlExactNumericShape(precision, scale, true, dotIndex < 0);
    }

    private static TSqlExactNumericShape? GetResolvedShape(SqlExpr expression, TSqlToSnowContext ctx)
    {
        // The resolver turns names, calls and casts into symbol types; an unresolved type has no
        // shape.
        var type = TSqlTypeSolver.Instance.GetType(expression, key => ctx.SymbolResolver.GetSymbol(key), null, true);

        if (type is null)
        {
            return null;
        }

        switch (type.Value)
        {
            case SqlType.Int:
            case SqlType.Integer:
                return IntegerShape(IntPrecision);
            case SqlType.Bigint:
                return IntegerShape(BigintPrecision);
            case SqlType.Smallint:
                return IntegerShape(SmallintPrecision);
            case SqlType.Tinyint:
                return IntegerShape(TinyintPrecision);
            case SqlType.Dec:
            case SqlType.Decimal:
            case SqlType.Money:
                return GetDeclaredDecimalShape(type);
            default:
                return null;
        }
    }

    private static TSqlExactNumericShape? GetDeclaredDecimalShape(SqlSymbolType type)
    {
        var size = type.Size;

        // Only a declared precision of 1..38 digits has a shape.
        if (size is not { HasPrecision: true, Precision: > 0 } || size.Precision > MaxPrecision)
        {
            return null;
        }

        // An unset scale is 0.
        var scale = size.HasScale ? size.Scale : 0;

        // A negative scale, or a scale above the precision, has no shape; a declared DECIMAL is
        // never integral, even at scale 0.
        return scale < 0 || scale > size.Precision ? null : new TSqlExactNumericShape((int)size.Precision, (int)scale, true, false);
    }

    private static TSqlExactNumericShape IntegerShape(int precision)
    {
        return new TSqlExactNumericShape(precision, 0, true, true);
    }

    /// <summary>
    /// Combines the two operands of an arithmetic operation, deriving the result's precision and
    /// scale with <paramref name="derive"/>. The result is <see cref="DecimalSize.Wide"/> when an
    /// operand or the result is wider than <see cref="MaxPrecision"/>, and
    /// <see cref="DecimalSize.None"/> when an operand has no shape or both operands are integral.
    /// </summary>
    private static DecimalSize Combine(SqlBinaryOperation operation, TSqlToSnowContext ctx,
        Func<TSqlExactNumericShape, TSqlExactNumericShape, (int precision, int scale)> derive)
    {
        var left = GetSize(operation.Left, ctx);
        var right = GetSize(operation.Right, ctx);

        // Width overflow in either operand wins over a missing shape on the other side.
        if (left.ExceedsMaxPrecision || right.ExceedsMaxPrecision)
        {
            return DecimalSize.Wide;
        }

        // Both operands being integral gives None, so INT * INT stays integer arithmetic.
        if (left.Shape is not { } leftShape || right.Shape is not { } rightShape
            || (leftShape.Integral && rightShape.Integral))
        {
            return DecimalSize.None;
        }

        var (precision, scale) = derive(leftShape, rightShape);

        if (precision > MaxPrecision)
        {
            return DecimalSize.Wide;
        }

        // The division flag carries up from the operands, so (a / b) + c still reports a division.
        return new DecimalSize(new TSqlExactNumericShape(precision, scale, true, false), false,
            left.TakesQuotient || right.TakesQuotient);
    }

    /// <summary>
    /// Precision and scale of <c>left + right</c> and <c>left - right</c>: the widest scale, plus
    /// the widest integer part grown by one.
    /// </summary>
    private static (int precision, int scale) AddOrSubtract(TSqlExactNumericShape left,
        TSqlExactNumericShape right)
    {
        var scale = Math.Max(left.Scale, right.Scale);

        // For example, DECIMAL(5,2) + DECIMAL(7,4) gives scale 4 and precision 4 + 5 + 1 = 10.
        return (scale + Math.Max(left.LeadingDigits, right.LeadingDigits) + 1, scale);
    }

    /// <summary>
    /// Precision and scale of <c>left * right</c>: the precision sum plus one, and the scale sum.
    /// </summary>
    private static (int precision, int scale) Multiply(TSqlExactNumericShape left,
        TSqlExactNumericShape right)
    {
        // For example, DECIMAL(5,2) * DECIMAL(7,4) gives precision 13 and scale 6.
        return (left.Precision + right.Precision + 1, left.Scale + right.Scale);
    }

    /// <summary>
    /// Precision and scale of <c>left / right</c>: the scale is <c>leftScale + rightPrecision + 1</c>,
    /// floored at <see cref="MinimumQuotientScale"/>, and the precision adds the dividend's integer
    /// part and the divisor's scale to it.
    /// </summary>
    private static (int precision, int scale) Divide(TSqlExactNumericShape left,
        TSqlExactNumericShape right)
    {
        // For example, DECIMAL(5,2) / DECIMAL(7,4) gives scale max(6, 2 + 7 + 1) = 10 and
        // precision 3 + 4 + 10 = 17.
        var scale = Math.Max(MinimumQuotientScale, left.Scale + right.Precision + 1);

        return (left.LeadingDigits + right.Scale + scale, scale);
    }

    private static bool AreDigits(string text)
    {
        foreach (var character in text)
        {
            // Only ASCII digits count; an empty string passes, so the caller rejects an empty
            // literal separately.
            if (character < '0' || character > '9')
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The exact numeric shape of an expression, whether its derived result is wider than 38
    /// digits, and whether it holds a division.
    /// </summary>
    private readonly record struct DecimalSize(TSqlExactNumericShape? Shape, bool ExceedsMaxPrecision, bool TakesQuotient)
    {
        public static readonly DecimalSize None = new(null, false, false);
        /// <summary>
        /// Wide carries no shape, so any operation that contains it stays Wide.
        /// </summary>
        public static readonly DecimalSize Wide = new(null, true, false);
    }
}
