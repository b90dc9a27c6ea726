/*
 * Maps an incoming DAG edge to one of this router's output groups by matching the edge's
 * SOURCEFIELD metadata against each group's column names.
 */
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dag;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class InfPcRouterTransformation : RouterTransformation
    {
        public override string? ResolveReference(DagEdge<Transformation> edge)
        {
            if (edge.TryGetMetadata("SOURCEFIELD", out string sourceColName))
            {
                // Named groups are checked in list order before the default group. A column
                // present in groups A and B therefore resolves to "Id.A".
                foreach (var group in Groups)
                {
                    if (group.Columns.Any(groupColumn => groupColumn.Name == sourceColName))
                    {
                        return $"{Id}.{group.Name}";
                    }
                }

                if (DefaultGroup?.Columns.Any(groupColumn => groupColumn.Name == sourceColName) is true)
                {
                    return $"{Id}.{DefaultGroup.Name}";
                }
            }

            // Null when the edge has no SOURCEFIELD metadata or no group declares that column.
            return null;
        }
    }
}
