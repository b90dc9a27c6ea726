/*
 * Lets an inversion fold a constant expression argument to its string value, returning false if it
 * cannot.
 */
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal interface IInvertContext
{
    bool TryFoldConstant(ExprState arg, out string value);
}
