/*
 * Adds an abstract GetName that each lineage subclass implements to supply the node's SQL name.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace SelveDor.Lineage
{
	public abstract class NamedObjectCollector<TNode, TContext> : LineageCollector<TNode, TContext>
		where TNode : class, ICompound
		where TContext : ILineageContext
	{

		protected abstract ISqlName GetName(TNode node, ILineageContext ctx);
	}
}
