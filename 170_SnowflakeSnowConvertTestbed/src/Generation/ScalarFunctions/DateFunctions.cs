/*
 * Evaluates date built-ins by name through a table that maps each name to a TypedForm holding its
 * operand-count bounds, an evaluator and, for forms whose first operand is a part keyword, a check
 * that the keyword is known. Accepts and Apply both look the name up in that table, so unknown
 * names are rejected or yield null. Each evaluator coerces its moment operand and returns SQL NULL
 * when a value operand is null. It returns null, meaning no result, when an operand has no value
 * or the part operation fails. Reading, naming, shifting and differencing all go through one
 * shared NeutralDateParts instance.
 */
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

/// <summary>
/// Reads, names, shifts and compares the parts of a moment.
/// </summary>
internal sealed class DateFunctions : ITypedScalarFunction
{
    public DateFunctions()
    {
        // The comparer is ordinal, so names match case-sensitively. year, month and day take
        // exactly one operand and need no keyword check because their part is fixed. last_day
        // takes one or two operands.
        _forms = new Dictionary<string, TypedForm>(StringComparer.Ordinal)
        {
            ["year"] = new TypedForm(1, 1, operands => Read("year", operands.Value(PartOperand)), null),
            ["month"] = new TypedForm(1, 1, operands => Read("month", operands.Value(PartOperand)), null),
            ["day"] = new TypedForm(1, 1, operands => Read("day", operands.Value(PartOperand)), null),
            ["date_part"] = new TypedForm(2, 2, operands => Read(operands.Keyword(0), operands.Value(1)), part => ReadsPart(part)),
            ["date_name"] = new TypedForm(2, 2, Name, part => ReadsPart(part)),
            ["date_add"] = new TypedForm(3, 3, Add, part => ReadsPart(part)),
            ["date_diff"] = new TypedForm(3, 3, Diff, part => ReadsPart(part)),
            ["last_day"] = new TypedForm(1, 2, LastDay, null)
        };
        // The names are snapshotted after the table is filled, so they list exactly its keys.
        Names = _forms.Keys.ToArray();
    }

    public IReadOnlyList<string> Names {get;}

    public bool Accepts(string name, IReadOnlyList<ExprState> operands)
        => _forms.TryGetValue(name, out var form) && form.Accepts(operands);

    public ScalarValue? Apply(string name, ScalarOperands operands)
        => _forms.TryGetValue(name, out var form) ? form.Apply(operands) : null;

    /// <summary>
    /// Index 0 holds the part keyword for the keyword forms, and the lone moment for year, month
    /// and day.
    /// </summary>
    private const int PartOperand = 0;
    private readonly Dictionary<string, TypedForm> _forms;
    private readonly NeutralDateParts _parts = new();

    // A null moment propagates null.
    private static ScalarValue? Moment(ScalarValue? value)
        => value is {IsNull: false} moment ? moment.AsMoment() : value;

    /// <summary>
    /// The check compares the keyword's canonical spelling with the parts NeutralDateParts knows.
    /// </summary>
    private bool ReadsPart(IReadOnlyList<ExprState> operands)
        => _parts.Knows(operands[PartOperand].Canonical);

    /// <summary>
    /// Reading has three outcomes: SQL NULL for a null moment, an integer when the part is
    /// readable, and null when the operand has no value or the part can't be read.
    /// </summary>
    private ScalarValue? Read(string part, ScalarValue? operand)
        => Moment(operand) is {} moment
            ? moment.IsNull
                ? ScalarValue.Null
                : _parts.TryRead(part, moment.Moment, out var number)
                    ? ScalarValue.OfInteger(number)
                    : null
            : null;

    private ScalarValue? Name(ScalarOperands operands)
        => Moment(operands.Value(1)) is {} moment
            ? moment.IsNull
                ? ScalarValue.Null
                : _parts.TryName(operands.Keyword(0), moment.Moment, out var name)
                    ? ScalarValue.OfText(name)
                    : null
            : null;

    /// <summary>
    /// The count is in operand 1 and the moment in operand 2. A count that is not an integer gives
    /// null, and the shifted value comes back as TryAdd produced it.
    /// </summary>
    private ScalarValue? Add(ScalarOperands operands)
        => operands.Value(1) is {} counts && Moment(operands.Value(2)) is {} moments
            ? counts.IsNull || moments.IsNull
                ? ScalarValue.Null
                : counts.AsInteger() is {} number
                && _parts.TryAdd(operands.Keyword(0), number, moments, out var shifted)
                    ? shifted
                    : null
            : null;

    /// <summary>
    /// The start is in operand 1 and the end in operand 2. If either is null, the result is SQL
    /// NULL.
    /// </summary>
    private ScalarValue? Diff(ScalarOperands operands)
        => Moment(operands.Value(1)) is {} start && Moment(operands.Value(2)) is {} end
            ? start.IsNull || end.IsNull
                ? ScalarValue.Null
                : _parts.TryDiff(operands.Keyword(0), start.Moment, end.Moment, out var elapsed)
                    ? ScalarValue.OfInteger(elapsed)
                    : null
            : null;

    // LAST_DAY(d) is the last day of the month; LAST_DAY(d, n) of the
    // month shifted by the offset n.
    private ScalarValue? LastDay(ScalarOperands operands)
        => Moment(operands.Value(0)) is {} start && (operands.Nodes.Count > 1 ? operands.Value(1) : ScalarValue.OfInteger(0)) is {} offset
            ? start.IsNull || offset.IsNull
                ? ScalarValue.Null
                : offset.AsInteger() is {} months
                && _parts.TryAdd("month", months, start, out var shifted)
                    // DateOnly truncates the carried date-and-time to its date.
                    ? DateOnly.FromDateTime(shifted.Moment) is {} day
                        ? ScalarValue.OfDate(new DateOnly(day.Year, day.Month, DateTime.DaysInMonth(day.Year, day.Month)))
                        : null
                    : null
            : null;
}
