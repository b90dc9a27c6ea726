/*
 * Inverts one operation, giving the target value its child must take when it succeeds.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal interface IInvertibleOperation
{
    bool TryInvert(InversionRequest request, IInvertContext ctx, out string childTarget);
}
