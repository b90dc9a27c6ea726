/*
 * Where an exec candidate value came from: data, a branch literal or a null arm.
 */
namespace Snowflake.SnowConvert.Testbed.Emit;

public enum ExecCandidateSource
{
    Data = 0,
    BranchLiteral = 1,
    NullArm = 2,
}
