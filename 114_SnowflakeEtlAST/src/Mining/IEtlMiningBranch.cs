/*
 * A compound exposing its branch arms as a read-only list.
 */
namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningBranch : IEtlCompound
{
	IReadOnlyList<EtlMiningBranchArm> GetMiningArms();
}
