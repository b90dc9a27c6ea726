/*
 * A flow component reporting its instance name and its component role.
 */
using Zenletia.Common.AST;

namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningFlowComponent : IEtlMiningComponent
{
	string GetMiningInstanceName();

	EtlMiningComponentRole GetMiningComponentRole();
}
