/*
 * Any edge into a row count node resolves to the node's Id with its package part stripped.
 */
using Snowflake.SnowConvert.EtlToDbt.Dag;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class RowCountTransformation : Transformation
    {
        public override string? ResolveReference(DagEdge<Transformation> edge)
        {
            // The edge argument is not used.
            var componentName = SsisNameUtilities.GetComponentNameWithoutPackage(this.Id);
            return componentName;
        }
    }
}
