using System;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    /// <summary>
    /// Extension methods on <see cref="Transformation"/> that surface the
    /// <see cref="InfPcSessionSidecar"/> as a typed handle:
    /// <code>
    /// SessionLevelOverride sess = node.InfPcSession().GetOrCreateSessionOverride();
    /// sess.OverrideText = "...";
    /// </code>
    /// Lives in <c>Snowflake.SnowConvert.EtlToDbt</c> so Core's <see cref="Transformation"/>
    /// stays free of InfPowerCenter / typed handle references.
    /// </summary>
    public static class InfPcSessionSidecarExtensions
    {
        /// <summary>
        /// Returns the PowerCenter session sidecar and creates it on first access, so later calls
        /// see the same state. A null transformation throws ArgumentNullException.
        /// </summary>
        public static InfPcSessionSidecar InfPcSession(this Transformation transformation)
        {
            // The null check has to happen before the extension method calls into the
            // transformation.
            ArgumentNullException.ThrowIfNull(transformation);
            return transformation.GetOrCreateSidecar<InfPcSessionSidecar>();
        }
    }
}
