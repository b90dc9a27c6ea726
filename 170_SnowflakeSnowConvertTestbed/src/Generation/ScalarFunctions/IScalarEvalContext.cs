/*
 * Evaluates an expression argument as a raw value, a string, an int or a date. Each method returns
 * false when it cannot produce that form.
 */
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

internal interface IScalarEvalContext
{
    bool TryValue(ExprState arg, out string value);

    bool TryString(ExprState arg, out string value);

    bool TryInt(ExprState arg, out int value);

    bool TryDate(ExprState arg, out System.DateOnly value);
}
