/*
 * Nine kinds of generated exec call, from base and witness through boundary, not-found and null.
 */
namespace Snowflake.SnowConvert.Testbed.Emit;

public enum ExecCallKind
{
    Base = 0,
    Witness = 1,
    Sampled = 2,
    BranchLiteral = 3,
    PairWindow = 4,
    Pairwise = 5,
    Boundary = 6,
    NotFound = 7,
    Null = 8,
}
