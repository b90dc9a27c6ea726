/*
 * Five lowercase snake_case string constants label pair kinds; as consts, their values are inlined
 * into callers.
 */
namespace Miberia.Snow.Common.Mapping;

public static class PairKind
{
    public const string Transformed = "transformed";
    public const string PassThrough = "pass_through";
    public const string OutOfScope = "out_of_scope";
    public const string Unsupported = "unsupported";
    public const string Absorbed = "absorbed";
}
