using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// <c>CAST</c> and <c>FORMAT_DATE</c>, the two functions whose computation must walk the neutral form
/// of a value rather than its spelling.
/// </summary>
///
/// <remarks>
/// <para>
/// <c>CAST(expr AS type)</c> arrives as a <c>type</c> node beside the value; the value is computed
/// and cast to the type that node names.
/// </para>
///
/// <para>
/// <c>FORMAT_DATE</c> reads the value as a moment and formats it by its pattern, which must be well
/// formed. A NULL stays NULL, a value that is no moment is not computed, and a <c>type</c> node
/// beside the arguments casts the result.
/// </para>
/// </remarks>
///
/// <seealso href="https://docs.snowflake.com/en/sql-reference/functions/cast" />
/// <seealso href="https://docs.snowflake.com/en/sql-reference/functions/format_date" />
internal sealed class ConversionFunctions : ITypedScalarFunction
{
    private readonly Dictionary<string, TypedForm> _forms;
    private readonly NeutralTypes _types = new();
    private readonly DatePattern _patterns = new();

    public ConversionFunctions()
    {
        _forms = new(StringComparer.Ordinal)
        {
            ["cast"] = new TypedForm(2, 2, Cast, operands => Types(operands).Count() == 1),
            ["format_date"] = new TypedForm(2, 3, FormatDate, ReadsPattern),
        };

        Names = [.. _forms.Keys];
    }

    public IReadOnlyList<string> Names { get; }

    public bool Accepts(string name, IReadOnlyList<ExprState> operands) =>
        _forms.TryGetValue(name, out var form) && form.Accepts(operands);

    public ScalarValue? Apply(string name, ScalarOperands operands) =>
        _forms.TryGetValue(name, out var form) ? form.Apply(operands) : null;

    private static IEnumerable<ExprState> Types(IReadOnlyList<ExprState> operands) =>
        operands.Where(IsType);

    private static List<ExprState> Values(IReadOnlyList<ExprState> operands) =>
        operands.Where(operand => !IsType(operand)).ToList();

    private static bool IsType(ExprState operand) => operand.Op == "type";

    private ScalarValue? Cast(ScalarOperands operands)
    {
        // Accepts has ensured two operands and one type node, so exactly one value node sits at
        // index 0.
        if (operands.Value(Values(operands.Nodes)[0]) is not { } value)
        {
            return null;
        }

        return _types.Cast(value, Types(operands.Nodes).First().Canonical);
    }

    private bool ReadsPattern(IReadOnlyList<ExprState> operands)
    {
        // At most one type node is allowed, and exactly two value nodes, the date and the pattern,
        // must remain.
        if (Types(operands).Count() > 1 || Values(operands) is not [_, var pattern])
        {
            return false;
        }

        // The pattern is read as written; one that is not well formed is not computed.
        return _patterns.IsWellFormed(pattern.Canonical);
    }

    private ScalarValue? FormatDate(ScalarOperands operands)
    {
        var values = Values(operands.Nodes);
        // A value that cannot be computed is null here and falls to the else branch, giving no
        // result.
        var value = operands.Value(values[0]);
        ScalarValue formatted;
        if (value is { IsNull: true } nullValue)
        {
            // Null in, null out.
            formatted = nullValue;
        }
        else if (value?.AsMoment() is { } moment)
        {
            // The pattern is read from the node as written rather than evaluated, which matches
            // the well-formedness check in Accepts.
            formatted = ScalarValue.OfText(_patterns.Format(values[1].Canonical ?? string.Empty, moment.Moment));
        }
        else
        {
            return null;
        }

        // A type node beside the arguments names the type the result is cast to.
        var cast = Types(operands.Nodes).FirstOrDefault();
        // The cast applies to a NULL as well, so a NULL moment still passes through the type
        // node's cast.
        return cast is null ? formatted : _types.Cast(formatted, cast.Canonical);
    }
}
