/*
 * Wraps a TdNormalizeMeetCall so it can be passed as a single read-only value.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

public readonly struct TdNormalizeMeetLocalContext(
    TdNormalizeMeetCall call)
{
    public TdNormalizeMeetCall Call { get; } = call;
}
