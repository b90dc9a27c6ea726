using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Folds every edge source into the coupling graph - tables and constraint objects first, as nodes - and turns the connected components into cluster states.
/// </summary>
internal sealed class ClusterBuilder
{
   private readonly CouplingInputs _inputs;
   private readonly IReadOnlyList<IEdgeSource> _edgeSources;

   public ClusterBuilder(CouplingInputs inputs, IReadOnlyList<IEdgeSource> edgeSources)
   {
      _inputs = inputs;
      _edgeSources = edgeSources;
   }

   public IReadOnlyList<ClusterState> Build()
   {
      var graph = new CouplingGraph();
      // Every table and constraint object becomes a node before any edge is added, so an object
      // with no coupling still forms its own one-member cluster.
      foreach (var tableName in _inputs.TablesByName.Keys)
      {
         graph.AddNode(tableName);
      }

      foreach (var constraintSource in _inputs.ConstraintSources)
      {
         graph.AddNode(constraintSource.Object);
      }

      // Edges from all sources land in one graph, so components can join objects coupled through
      // different sources.
      foreach (var source in _edgeSources)
      {
         foreach (var (from, to) in source.Extract(_inputs))
         {
            graph.AddEdge(from, to);
         }
      }

      return graph.GetClusters();
   }
}
