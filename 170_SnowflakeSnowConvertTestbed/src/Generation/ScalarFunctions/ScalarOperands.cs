using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// A call's operand expressions, read as values.
/// </summary>
/// <remarks>
/// Arguments arrive as node states: most carry their value in <c>Literal</c>, but a bare
/// keyword operand - <c>DAY</c> in <c>DATEADD(DAY, 3, ...)</c> - appears in the node's
/// canonical text instead. This is the only place that distinction matters; the forms ask
/// for values and never reopen that question.
/// </remarks>
internal sealed class ScalarOperands
{
    /// <summary>
    /// Each read goes through this delegate, so a node whose value is not statically known comes
    /// back as null instead of failing.
    /// </summary>
    private readonly Func<ExprState, ScalarValue?> _evaluate;

    /// <summary>
    /// Wraps a call's operand nodes together with the function that reads one of them
    /// as a value.
    /// </summary>
    public ScalarOperands(IReadOnlyList<ExprState> nodes, Func<ExprState, ScalarValue?> evaluate)
    {
        _evaluate = evaluate;
        Nodes = nodes;
    }

    /// <summary>The operand nodes themselves, for forms that read structure.</summary>
    public IReadOnlyList<ExprState> Nodes { get; }

    /// <summary>Operand <paramref name="index"/> as a value.</summary>
    public ScalarValue? Value(int index) => _evaluate(Nodes[index]);

    /// <summary>One node as a value, for the first-argument split used by the keyword forms.</summary>
    public ScalarValue? Value(ExprState node) => _evaluate(node);

    /// <summary>
    /// Every operand as a value, or <see langword="null"/> when any one of them is not
    /// statically known.
    /// </summary>
    public ScalarValue[]? Values()
    {
        // The array is sized to the operand count up front; it is never returned partly filled.
        var values = new ScalarValue[Nodes.Count];
        for (var index = 0; index < values.Length; index++)
        {
            // The first unknown operand ends the scan, so one opaque argument makes the whole call
            // opaque even when the rest are literals.
            if (Value(index) is not { } value)
            {
                return null;
            }

            values[index] = value;
        }

        return values;
    }

    /// <summary>The operand's canonical text, for the keyword forms that read one as a name.</summary>
    public string Keyword(int index) => Nodes[index].Canonical ?? string.Empty;
}
