using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// The built-in text functions, each a character-for-character rewrite of the value at its
/// operand.
/// </summary>
/// <remarks>
/// Strictness matters here more than anywhere: substitution writes the result back as a
/// literal, so a declined call changes no text while a mistaken one changes a row's value
/// under the answer key. Where this engine and Snowflake agree only for a restricted
/// argument shape, the function declines outside that shape instead of generalising.
/// </remarks>
internal sealed class TextFunctions : ITypedScalarFunction
{
    /// <summary>The fill character of the trims.</summary>
    private const char Space = ' ';

    /// <summary>
    /// The keys are lower case and matched ordinally, so callers must pass names already
    /// lower-cased.
    /// </summary>
    private static readonly Dictionary<string, TypedForm> Forms = new(StringComparer.Ordinal)
    {
        ["left"] = TypedForm.Strict(2, 2, values => Side(values, fromStart: true)),
        ["right"] = TypedForm.Strict(2, 2, values => Side(values, fromStart: false)),
        ["substring"] = TypedForm.Strict(3, 3, Substring),
        ["concat"] = new TypedForm(1, int.MaxValue, operands => operands.Values() is { } values ? Joined(values) : null, null),
        ["concat_strict"] = TypedForm.Strict(2, int.MaxValue, Joined),
        ["concat_ws"] = new TypedForm(2, int.MaxValue, ConcatWs, null),
        ["upper"] = TypedForm.Strict(1, 1, values => ScalarValue.OfText(values[0].AsText().ToUpperInvariant())),
        ["lower"] = TypedForm.Strict(1, 1, values => ScalarValue.OfText(values[0].AsText().ToLowerInvariant())),
        ["trim"] = TypedForm.Strict(1, 1, values => ScalarValue.OfText(values[0].AsText().Trim(Space))),
        ["ltrim"] = TypedForm.Strict(1, 1, values => ScalarValue.OfText(values[0].AsText().TrimStart(Space))),
        ["rtrim"] = TypedForm.Strict(1, 1, values => ScalarValue.OfText(values[0].AsText().TrimEnd(Space))),
        ["replace"] = TypedForm.Strict(3, 3, values => Replace(values, StringComparison.Ordinal)),
        ["replace_ci"] = TypedForm.Strict(3, 3, values => Replace(values, StringComparison.OrdinalIgnoreCase)),
    };

    /// <summary>
    /// The Names list is taken from the table, so adding a form also registers its name.
    /// </summary>
    public IReadOnlyList<string> Names { get; } = [.. Forms.Keys];

    /// <inheritdoc />
    public bool Accepts(string name, IReadOnlyList<ExprState> operands) =>
        Forms.TryGetValue(name, out var form) && form.Accepts(operands);

    /// <inheritdoc />
    public ScalarValue? Apply(string name, ScalarOperands operands) =>
        Forms.TryGetValue(name, out var form) ? form.Apply(operands) : null;

    /// <summary>One side of the value, capped by a non-negative count.</summary>
    /// <remarks>
    /// A zero count gives the empty text: <c>LEFT('a', 0)</c> is <c>''</c>,
    /// never <c>NULL</c>.
    /// </remarks>
    private static ScalarValue? Side(ScalarValue[] values, bool fromStart)
    {
        var text = values[0].AsText();
        // A count that is fractional, out of range or negative declines the call instead of being
        // rounded or clamped.
        if (values[1].AsInteger() is not { } count || count < 0)
        {
            return null;
        }

        // Capped at the text length, the count fits in an int even when the operand was a long.
        var length = (int)Math.Min(count, text.Length);
        return ScalarValue.OfText(fromStart ? text[..length] : text[^length..]);
    }

    /// <summary>
    /// The three-argument <c>SUBSTRING(text, start, length)</c>, where <c>start</c> counts
    /// from one and a non-positive <c>start</c> takes its characters from before the text.
    /// </summary>
    private static ScalarValue? Substring(ScalarValue[] values)
    {
        var text = values[0].AsText();
        if (values[1].AsInteger() is not { } start
            || values[2].AsInteger() is not { } count
            || count < 0)
        {
            return null;
        }

        // A start below one is moved to the first character; the end stays computed from the
        // original start.
        var first = Math.Max(start, 1);
        // The end is exclusive and one-based: start -1 with count 4 ends at 3, giving two
        // characters. Checked arithmetic throws on long overflow instead of wrapping to a wrong
        // end.
        var end = Math.Min(checked(start + count), text.Length + 1L);
        // An end at or before the first character gives the empty text, which covers both a start
        // past the text and a count spent before it.
        return ScalarValue.OfText(end <= first ? string.Empty : text.Substring((int)first - 1, (int)(end - first)));
    }

    /// <summary><c>CONCAT</c>, reading a <c>NULL</c> argument as the empty text.</summary>
    private static ScalarValue? Joined(ScalarValue[] values) =>
        ScalarValue.OfText(string.Concat(values.Select(value => value.AsText())));

    /// <summary><c>CONCAT_WS</c>: non-null arguments after the separator, joined by it.</summary>
    /// <remarks>
    /// A <c>NULL</c> separator declines the call.
    /// </remarks>
    private static ScalarValue? ConcatWs(ScalarOperands operands)
    {
        // The pattern needs a known, non-null first operand, and the rest bind as the values to
        // join.
        if (operands.Values() is not [{ IsNull: false } separator, .. { } values])
        {
            return null;
        }

        return ScalarValue.OfText(string.Join(separator.AsText(), values.Where(value => !value.IsNull).Select(value => value.AsText())));
    }

    /// <summary>Substitutes every occurrence of the needle, declining an empty needle.</summary>
    private static ScalarValue? Replace(ScalarValue[] values, StringComparison comparison)
    {
        // An empty needle is declined, since there is nothing to search for.
        var needle = values[1].AsText();
        return needle.Length == 0
            ? null
            : ScalarValue.OfText(values[0].AsText().Replace(needle, values[2].AsText(), comparison));
    }
}
