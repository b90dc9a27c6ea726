/*
 * Describes one accepted call shape of a scalar function: an inclusive argument-count range, an
 * optional keyword check that accepts by default, and the evaluator. Strict builds an evaluator
 * that returns ScalarValue.Null when any operand value is null, and plain null, meaning no result,
 * when the operands yield no values.
 */
using Snowflake.SnowConvert.Testbed.State;
namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

internal sealed record TypedForm(
    int Fewest,
    int Most,
    Func<ScalarOperands, ScalarValue?> Apply,
    Func<IReadOnlyList<ExprState>, bool>? ReadsKeywords = null)
{
    public static TypedForm Strict(int fewest, int most, Func<ScalarValue[], ScalarValue?> compute) =>
        new(
            fewest,
            most,
            operands =>
            {
                var values = operands.Values();
                return values is null ? null : StrictlyOver(values, compute);
            });

    public bool Accepts(IReadOnlyList<ExprState> operands)
    {
        return operands.Count >= Fewest && operands.Count <= Most && (ReadsKeywords?.Invoke(operands) ?? true);
    }

    private static ScalarValue? StrictlyOver(ScalarValue[] values, Func<ScalarValue[], ScalarValue?> compute)
    {
        return values.Any(value => value.IsNull) ? ScalarValue.Null : compute(values);
    }
}
