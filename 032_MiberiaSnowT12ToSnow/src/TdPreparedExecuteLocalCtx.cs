/*
 * Carries one Source string, which can be set only during initialization.
 */
namespace Miberia.Snow.T12ToSnow;

public struct TdPreparedExecuteLocalCtx
{
    public string Source { get; init; }
}
