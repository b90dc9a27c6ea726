using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Decides whether a <see cref="ValueNode"/> denotes the run-date
/// (<c>CURRENT_DATE</c> / <c>CURRENT_TIMESTAMP</c>). The decision is data-driven: the same dialect
/// mappings the classifier already consults supply the volatile-default keywords and the reader's
/// clock-convert arity, so no function name is hardcoded here.
/// </summary>
public static class RunDateRecognizer
{
    /// <summary>The cast operator token carried by an operator node's <c>Fn</c>.</summary>
    public const string CastOperator = "cast";

    /// <summary>
    /// Whether <paramref name="value"/> is the run-date: a bare clock call, a cast that only
    /// converts one, or a bound parameter carrying one. A literal never is.
    /// </summary>
    public static bool IsRunDate(ILanguageMappings mappings, ValueNode value)
    {
        if (value == null)
        {
            return false;
        }

        // Only "fn" and "operator" nodes can be conversions; parameter and column leaves qualify
        // solely by carrying a run-date keyword name, and a literal falls to the default.
        switch (value.Kind)
        {
            case "fn":
                if (!IsClock(mappings, value.Fn))
                {
                    break;
                }
                // A clock keyword counts only when called with no arguments; a clock call with
                // arguments falls through to the type-argument check below.
                return value.Args == null || !System.Linq.Enumerable.Any(value.Args);

            case "operator":
                if (string.Equals(value.Fn, CastOperator, StringComparison.Ordinal))
                {
                    // A cast has no mapped type argument, so null makes every non-type argument
                    // count as a candidate reading.
                    return ConvertsOneReading(mappings, value.Args, null);
                }
                return false;

            case "parameter":
                return IsClock(mappings, value.Parameter);

            case "column":
                return IsClock(mappings, value.Column);

            default:
                return false;
        }

        // Reached only when the "fn" is not itself a clock: a mapped function with a type argument
        // may still wrap exactly one run-date reading.
        var typeArgument = TypeArgumentOf(mappings, value.Fn);
        return typeArgument.HasValue && ConvertsOneReading(mappings, value.Args, typeArgument.Value);
    }

    /// <summary>
    /// Sees through a string conversion wrapped around the run-date. Called once the run-date has
    /// been replaced by its placeholder, so only the conversion chain remains; the run-date's own
    /// arguments are discarded with it.
    /// </summary>
    public static ValueNode Unconverted(ILanguageMappings mappings, ValueNode value)
    {
        // Minus one never matches an argument index, so for a cast no position is skipped and only
        // "type" arguments are excluded.
        int? typeArgument = value.Kind switch
        {
            "fn" => TypeArgumentOf(mappings, value.Fn),
            "operator" when string.Equals(value.Fn, CastOperator, StringComparison.Ordinal) => -1,
            _ => null
        };

        if (!typeArgument.HasValue)
        {
            return value;
        }

        // Literals are dropped here, unlike in the recognizer, so a precision argument does not
        // stop the chain unwrapping.
        var readings = (value.Args ?? System.Array.Empty<ValueNode>())
            .Where((arg, index) => index != typeArgument.Value && arg.Kind != "type" && arg.Kind != "literal")
            .ToList();

        // Recurses through nested conversions; with zero or several non-literal readings the node
        // is left as it stands.
        return readings.Count == 1 ? Unconverted(mappings, readings[0]) : value;
    }

    /// <summary>
    /// One run-date reading plus any number of literals, ignoring the function's own type argument.
    /// <c>TIME(6) WITH TIME ZONE</c> is the reading applied to a literal precision, which changes
    /// its granularity and leaves it a run-date read; and <c>CURRENT_TIMESTAMP()</c> is both an
    /// empty <c>fn</c> and an empty operator, so requiring a reading is what tells it apart from
    /// the <c>CURRENT_DATE</c> fold hole the operator node was built to distinguish.
    /// </summary>
    private static bool ConvertsOneReading(ILanguageMappings mappings, IEnumerable<ValueNode> args, int? typeArgument)
    {
        // Comparing an index with a null type argument is always false, so no position is skipped
        // when there is none.
        var readings = (args ?? System.Array.Empty<ValueNode>())
            .Where((arg, index) => index != typeArgument && arg.Kind != "type")
            .ToList();

        // Exactly one reading: two run-dates or none reject, and anything besides literals and
        // run-dates rejects too.
        return readings.Count(arg => IsRunDate(mappings, arg)) == 1
            && readings.All(arg => arg.Kind == "literal" || IsRunDate(mappings, arg));
    }

    /// <summary>
    /// Whether <paramref name="name"/> is a volatile-default keyword (<c>CURRENT_DATE</c>) rather
    /// than one that merely reads like it (<c>CURRENT_DATABASE</c>).
    /// </summary>
    private static bool IsClock(ILanguageMappings mappings, string name) =>
        !string.IsNullOrEmpty(name)
        && mappings.VolatileDefaultKinds.TryGetValue(name, out var kind)
        && kind == VolatileDefaultKind.Clock;

    /// <summary>The dialect value function for <paramref name="name"/>, so resolution stays live.</summary>
    private static int? TypeArgumentOf(ILanguageMappings mappings, string name) =>
        !string.IsNullOrEmpty(name) && mappings.ValueFunctions.TryGetValue(name, out var function)
            ? function.TypeArgument
            : null;
}
