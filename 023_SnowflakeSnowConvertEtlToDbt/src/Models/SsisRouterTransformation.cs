/*
 * Resolves an edge to a formatted identifier built from the source node's name plus the name of
 * the router group the edge starts from.
 */
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dag;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class SsisRouterTransformation : RouterTransformation
    {
        public override string? ResolveReference(DagEdge<Transformation> edge)
        {
            var sourceNode = edge.From;
            if (edge.TryGetMetadata("SSIS_PATH_START", out var startPath))
            {
                // SingleOrDefault throws if two groups share the path id. An unmatched id falls
                // back to DefaultGroup, so source "Split" gives "Split_" plus the default group's
                // name before formatting.
                var sourceGroup = this.Groups.SingleOrDefault(g => g.Id == startPath) ?? DefaultGroup;
                return SsisNameUtilities.GetFormattedSsisIdentifier(sourceNode.Element.Name + "_" + sourceGroup!.Name);
            }

            // Edges without SSIS_PATH_START metadata use the default group.
            return SsisNameUtilities.GetFormattedSsisIdentifier(sourceNode.Element.Name + "_" + DefaultGroup!.Name);
        }
    }
}
