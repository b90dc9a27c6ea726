using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// The logical operators read as scalar calls: a binary one for two or more
/// operands of three-valued truth and a unary one for its operand.
/// </summary>
internal sealed class LogicOperators : ITypedScalarFunction
{
    /// <summary>
    /// The names are "and", "or" and "not". The unary name is added separately because it has no
    /// deciding value.
    /// </summary>
    public IReadOnlyList<string> Names { get; } = Deciding.Keys.Append("not").ToArray();

    /// <summary>
    /// The binary connectives take two or more operands; "not" takes exactly one.
    /// </summary>
    public bool Accepts(string name, IReadOnlyList<ExprState> operands)
        => Deciding.ContainsKey(name) ? operands.Count >= 2 : operands.Count is 1;

    // NULL propagates unless a deciding operand settles the answer.
    public ScalarValue? Apply(string name, ScalarOperands operands)
    {
        // If any operand lacks a value, or is neither an integer nor a truth, the call does not
        // apply at all.
        var values = operands.Values();

        return values is null || values.Any(value => value is not ({ Kind: ScalarValueKind.Number, IsInteger: true } or { Kind: ScalarValueKind.Truth }))

            ? null
            : Deciding.TryGetValue(name, out var deciding) ? Connect(deciding, values) : Negate(values[0]);
    }

    /// <summary>
    /// Example for AND: (true, NULL) gives NULL, and (false, NULL) gives false. Both only when no
    /// operand equals the deciding value.
    /// </summary>
    private static ScalarValue Connect(bool deciding, ScalarValue[] values)
        => values.Any(value => !value.IsNull && value.Truth == deciding)
            ? ScalarValue.OfTruth(deciding)
            : values.Any(value => value.IsNull) ? ScalarValue.Null : ScalarValue.OfTruth(!deciding);

    /// <summary>
    /// NOT NULL stays NULL.
    /// </summary>
    private static ScalarValue Negate(ScalarValue value)
        => value.IsNull ? value : ScalarValue.OfTruth(!value.Truth);

    // The deciding value of each connective: AND is false next to a known false,
    // and OR is true next to a known true.
    private static readonly Dictionary<string, bool>
        Deciding = new(StringComparer.Ordinal) { ["and"] = false, ["or"] = true };
}
