/*
 * Contract for adding a compound node to lineage within a context.
 */
using Zenletia.Common.AST;

namespace SelveDor.Lineage;

public interface IDataLineageCalculator
{
    void Add(ICompound node, ILineageContext ctx);
}
