using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

internal sealed partial class ExecLogPlanner
{
    /// <summary>A value of the declared type category for a NOT NULL parameter nothing reads.</summary>
    private static string? Placeholder(string? typeCategory) =>
        typeCategory?.Trim().ToLowerInvariant() switch
        {
            "integer" or "number" or "boolean" => "0",
            "date" => "1900-01-01",
            "string" => string.Empty,
            _ => null,
        };

    /// <summary>
    /// The window a binding is the low or high bound of, with that bound's value drawn from the
    /// column's samples; null when it bounds no window that can be drawn.
    /// </summary>
    private static (BetweenPair Pair, string Value)? PairBound(
        ProcedureInputs inputs,
        ProcedureColumnBindingState binding)
    {
        foreach (var pair in inputs.Shape.Pairs)
        {
            // Bindings are matched by reference, so only the shape's own binding instances match a
            // window bound.
            var isLow = ReferenceEquals(pair.LowBinding, binding);
            if (!isLow && !ReferenceEquals(pair.HighBinding, binding))
            {
                continue;
            }

            // The first window whose samples give a usable range decides the result; later windows
            // on the same binding are not looked at.
            if (BetweenPairWindow.Window(pair, inputs.Samples.Samples(pair.Table, pair.Column)) is (var lowValue, var highValue))
            {
                return (pair, isLow ? lowValue : highValue);
            }
        }

        return null;
    }
}
