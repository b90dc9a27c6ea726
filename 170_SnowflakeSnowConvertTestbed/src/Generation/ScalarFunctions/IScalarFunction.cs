/*
 * A scalar function that covers the names it lists. TryApply evaluates one of those names over
 * argument expressions through the context.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.ScalarFunctions;

internal interface IScalarFunction
{
    IReadOnlyList<string> Names { get; }

    bool TryApply(string fn, IReadOnlyList<ExprState> args, IScalarEvalContext ctx, out string result);
}
