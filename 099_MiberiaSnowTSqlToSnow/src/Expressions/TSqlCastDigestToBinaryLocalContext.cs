/*
 * Digest byte width plus the binary target's length and fixed-length flag.
 */
namespace Miberia.Snow.TSqlToSnow.Expressions;

public struct TSqlCastDigestToBinaryLocalContext
{
    public int DigestByteWidth;
    public long TargetByteLength;
    public bool IsFixedLength;
}
