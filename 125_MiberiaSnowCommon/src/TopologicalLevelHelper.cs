using System;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

[Export(typeof(ITopologicalLevelHelper))]
public class TopologicalLevelHelper : ITopologicalLevelHelper
{
  /// <summary>
  /// Returns -1 when there is no dependency graph or the graph rejects the node as unsupported.
  /// </summary>
  public int GetNodeTopologicalLevel(ISqlName node, PreProcessContext ctx)
  {
    try
    {
      // Acquire level for the node expression.
      string nodeName = node.GetName(NameFormat.Fullname);
      return ctx.DependencyGraph != null ? ctx.DependencyGraph.GetTopologicalLevel(nodeName) : -1;
    }
    catch (NotSupportedException)
    {
      // Some nodes are not supported by the dependency graph, so we return -1.
      return -1;
    }
  }
}
