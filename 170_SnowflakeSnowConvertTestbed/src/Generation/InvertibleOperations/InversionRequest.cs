/*
 * Inputs for one inversion: function token, arguments, index of the solved argument, target text.
 */
using Snowflake.SnowConvert.Testbed.State;
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;
internal sealed record InversionRequest(
    string Fn,
    IReadOnlyList<ExprState> Args,
    int ParamArgIndex,
    string Target);
