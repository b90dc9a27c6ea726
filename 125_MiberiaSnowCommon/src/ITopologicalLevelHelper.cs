/*
 * Returns an integer topological level for a name node within a preprocess context.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public interface ITopologicalLevelHelper
{
    int GetNodeTopologicalLevel(ISqlName node, PreProcessContext ctx);
}
