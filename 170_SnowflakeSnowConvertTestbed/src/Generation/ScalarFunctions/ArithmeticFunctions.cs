using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// Arithmetic computed over operand values, with SQL null propagation.
/// </summary>
///
/// <remarks>
/// <para>
/// Arithmetic never inspects an operand's spelling: <c>price * 1.2</c> is a product of something and a literal, and
/// <c>price * (discount) * (tax)</c> has no leaf that is "the value". Operands are therefore
/// evaluated as expressions by the caller, through <see cref="ScalarOperands"/>.
/// </para>
///
/// <para>
/// The semantics are Snowflake's:
/// <c>SELECT ARRAY_CONSTRUCT(DIV0(7.5,2), 7/2, MOD(7,3), ROUND(2.5), ROUND(2.345,2), ROUND(123.456,-1), FLOOR(7.9), CEIL(7.1))</c>
/// yields <c>[3.75, 3.5, 1, 3, 2.35, 120, 7, 8]</c>.
/// </para>
/// </remarks>
internal sealed class ArithmeticFunctions : ITypedScalarFunction
{
    /// <summary>
    /// The widest <c>ROUND</c> scale computed, in either direction; beyond it the result is not
    /// computed.
    /// </summary>
    private const int MaxRoundingPlaces = 28;

    /// <summary>
    /// Each entry takes one operand already read as a number; integer-ness is carried through
    /// unchanged, so FLOOR or CEIL of an integer stays an integer.
    /// </summary>
    private static readonly Dictionary<string, Func<ScalarValue, ScalarValue?>> Unary = new(StringComparer.Ordinal)
    {
        ["negate"] = static number => ScalarValue.OfNumber(-number.Number, number.IsInteger),
        ["floor"] = static number => ScalarValue.OfNumber(Math.Floor(number.Number), number.IsInteger),
        ["ceiling"] = static number => ScalarValue.OfNumber(Math.Ceiling(number.Number), number.IsInteger),
        ["abs"] = static number => ScalarValue.OfNumber(Math.Abs(number.Number), number.IsInteger),
    };

    /// <summary>
    /// Add, subtract, multiply and modulo yield an integer only when both operands are integers;
    /// divide always yields a non-integer result unless it is integer division.
    /// </summary>
    private static readonly Dictionary<string, Func<ScalarValue, ScalarValue, ScalarValue?>> Binary = new(StringComparer.Ordinal)
    {
        ["add"] = static (left, right) => ScalarValue.OfNumber(left.Number + right.Number, BothIntegers(left, right)),
        ["subtract"] = static (left, right) => ScalarValue.OfNumber(left.Number - right.Number, BothIntegers(left, right)),
        ["multiply"] = static (left, right) => ScalarValue.OfNumber(left.Number * right.Number, BothIntegers(left, right)),
        ["divide"] = Divide,
        ["integer_divide"] = IntegerDivide,
        ["modulo"] = Modulo,
        ["round"] = Round,
    };

    /// <summary>
    /// Only these two may take more than two operands, because folding left to right gives the same
    /// result whatever the grouping.
    /// </summary>
    private static readonly HashSet<string> Associative = new(StringComparer.Ordinal) { "add", "multiply" };

    private static bool BothIntegers(ScalarValue left, ScalarValue right) =>
        left.IsInteger && right.IsInteger;

    /// <summary>
    /// Folds an n-ary associative operation left to right; a step that yields no value ends the fold
    /// without one.
    /// </summary>
    private static ScalarValue? Folded(Func<ScalarValue, ScalarValue, ScalarValue?> operation, ScalarValue?[] numbers)
    {
        // Callers reach here only with three or more numbers, so index 0 always exists.
        var accumulated = numbers[0];
        foreach (var next in numbers.Skip(1))
        {
            // An operand that did not read as a number, or an earlier step that produced nothing,
            // ends the fold with no result rather than skipping the gap.
            if (accumulated is not { } left || next is not { } right)
            {
                return null;
            }

            accumulated = operation(left, right);
        }

        return accumulated;
    }

    /// <summary>
    /// Division; a zero divisor has no quotient here, so the result is not computed.
    /// </summary>
    private static ScalarValue? Divide(ScalarValue left, ScalarValue right) =>
        right.Number == 0 ? null : ScalarValue.OfNumber(left.Number / right.Number, isInteger: false);

    /// <summary>
    /// Integer division: the quotient is truncated toward zero, so
    /// <c>DIV0(-7, 2)</c> is -3.
    /// </summary>
    private static ScalarValue? IntegerDivide(ScalarValue left, ScalarValue right) =>
        right.Number == 0 ? null : ScalarValue.OfNumber((left.Number - left.Number % right.Number) / right.Number, isInteger: true);


    /// <summary>
    /// A zero divisor yields no result, like division, instead of a NULL or a thrown exception.
    /// </summary>
    private static ScalarValue? Modulo(ScalarValue left, ScalarValue right)
    {
        if (right.Number == 0)
        {
            return null;
        }

        // The remainder takes the sign of the dividend: `MOD(-7, 2)` is -1, as in most
        // languages and unlike a true mathematical modulo.
        return ScalarValue.OfNumber(left.Number % right.Number, BothIntegers(left, right));
    }

    private static ScalarValue? Round(ScalarValue number, ScalarValue places)
    {
        // A scale that is not an integer, or lies outside plus or minus 28, is not computed; 28
        // matches the most decimal places a decimal can hold.
        if (places.AsInteger() is not { } scale || scale is < -MaxRoundingPlaces or > MaxRoundingPlaces)
        {
            return null;
        }

        // The cast is safe because the scale was just bounded to plus or minus 28.
        var digits = (int)scale;

        // Positive and zero scales follow `MidpointRounding.AwayFromZero`; the negative
        // side rounds the integer to the tens, hundreds, and so on, with a midpoint also away from
        // zero: `ROUND(25, -1)` is 30. `Math.Round` takes no negative scale, so the number is
        // scaled down first. Both paths are exact over decimal.
        var factor = new decimal(1, 0, 0, false, (byte)Math.Max(-digits, 0));
        // For ROUND(125, -1) the factor is 0.1, so 12.5 rounds away from zero to 13, and 13 / 0.1
        // gives 130.
        var rounded = digits >= 0
            ? Math.Round(number.Number, digits, MidpointRounding.AwayFromZero)
            : Math.Round(number.Number * factor, MidpointRounding.AwayFromZero) / factor;

        // `ROUND(<integer>, n)` is still an integer, whatever the scale: `ROUND(123, -1)` is 120.
        return ScalarValue.OfNumber(rounded, number.IsInteger);
    }

    /// <summary>
    /// Unary and Binary share no key, so every name appears once.
    /// </summary>
    public ArithmeticFunctions() =>
        Names = [.. Unary.Keys, .. Binary.Keys];

    public IReadOnlyList<string> Names { get; }

    /// <summary>
    /// Unary names take exactly one operand, add and multiply two or more, and every other binary
    /// name exactly two.
    /// </summary>
    public bool Accepts(string name, IReadOnlyList<ExprState> operands) =>
        Unary.ContainsKey(name) ? operands.Count == 1 : Associative.Contains(name) ? operands.Count >= 2 : operands.Count == 2;

    public ScalarValue? Apply(string name, ScalarOperands operands)
    {
        // Operands the caller cannot evaluate mean no result at all, which is distinct from a NULL
        // result.
        if (operands.Values() is not { } values)
        {
            return null;
        }

        // The SQL null combination: every arithmetic function over a NULL yields NULL.
        if (values.Any(static value => value.IsNull))
        {
            return ScalarValue.Null;
        }

        // An operand that does not read as a number becomes null here and then leaves the call
        // uncomputed.
        var numbers = values.Select(static value => value.AsNumber()).ToArray();

        // Three or more operands fold only through an associative operation: `SUBTRACT(1, 2, 3)` and
        // `DIVIDE(1, 2, 3)` name no Snowflake function, so such a call is not computed.
        if (numbers.Length > 2)
        {
            return Associative.Contains(name) ? Folded(Binary[name], numbers) : null;
        }

        // The arity has already been checked by Accepts, but a name given the wrong count still
        // falls through to no result instead of throwing.
        return numbers is [{ } x] && Unary.TryGetValue(name, out var unary)
            ? unary(x)
            : numbers is [{ } a, { } b] && Binary.TryGetValue(name, out var binary) ? binary(a, b) : null;
    }
}
