/*
 * A derived port adding role flags, an optional alias name and a reference-call flag.
 */
using Zenletia.Common.AST;

namespace Snowflake.Etl.AST.Mining;

public interface IEtlMiningFlowPort : IEtlMiningDerivedPort
{
	EtlMiningPortRoles GetMiningPortRoles();

	string? GetMiningAliasOf();

	bool GetMiningMayCallReference();
}
