using System;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    /// <summary>
    /// Extension methods on <see cref="Transformation"/> that surface the
    /// <see cref="DsxConnectorWriteSidecar"/> as a typed handle:
    /// <code>
    /// ConnectorWrite write = node.DsxWrite().GetOrCreateConnectorWrite();
    /// OverwriteDatabase ov = write.GetOrCreateOverwriteDatabase();
    /// ov.Driver = "snowflake";
    /// </code>
    /// Lives in <c>Snowflake.SnowConvert.EtlToDbt</c> so Core's <see cref="Transformation"/>
    /// stays free of DataStage / typed handle references.
    /// </summary>
    public static class DsxConnectorWriteSidecarExtensions
    {
        /// <summary>
        /// Returns the transformation's DataStage write sidecar and creates it on first use, so
        /// repeated calls share one instance. A null transformation throws ArgumentNullException
        /// before any lookup.
        /// </summary>
        public static DsxConnectorWriteSidecar DsxWrite(this Transformation transformation)
        {
            // The check runs first so a null argument fails with a clear exception.
            ArgumentNullException.ThrowIfNull(transformation);
            return transformation.GetOrCreateSidecar<DsxConnectorWriteSidecar>();
        }
    }
}
