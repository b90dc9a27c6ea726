/*
 * Tries to find an implicit lineage context name for a decorable node.
 */
using Zenletia.Common.AST;

namespace Snowflake.Etl.AST;

public interface IImplicitLineageContext
{
	bool TryGetImplicitContextName(IDecorable decorable, out string? implicitLineageContextName);
}
