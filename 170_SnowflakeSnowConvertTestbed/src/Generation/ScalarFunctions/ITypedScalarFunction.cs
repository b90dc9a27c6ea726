/*
 * Typed scalar function: Accepts checks a name against operand expressions, and Apply returns a
 * scalar value or null.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

internal interface ITypedScalarFunction
{
    IReadOnlyList<string> Names { get; }

    bool Accepts(string name, IReadOnlyList<ExprState> operands);

    ScalarValue? Apply(string name, ScalarOperands operands);
}
