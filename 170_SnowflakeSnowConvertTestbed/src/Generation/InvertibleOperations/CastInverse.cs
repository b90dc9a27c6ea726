/*
 * Treats CAST and CONVERT as identity for inversion: the child receives the target text unchanged,
 * and it never fails.
 */
namespace Snowflake.SnowConvert.Testbed.Generation.InvertibleOperations;

internal sealed class CastInverse : IInvertibleOperation
{
    public bool TryInvert(
        InversionRequest request,
        IInvertContext ctx,
        out string? childTarget)
    {
        var (_, _, _, target) = request;
        childTarget = target;
        return true;
    }
}
