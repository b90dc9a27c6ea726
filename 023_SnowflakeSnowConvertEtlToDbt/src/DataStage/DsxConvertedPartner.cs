using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Names a produced relation for one converted .dsx graph edge.
/// </summary>
/// <remarks>
/// The bare stage name is used when its producer feeds one link; otherwise the stage is named
/// with its per-link-key suffix.
/// </remarks>
public static class DsxConvertedPartner
{
    /// <summary>
    /// The name of the stage's converted model for the given outgoing edge. The third argument is
    /// the stage's outgoing-edge count: two or more means the stage fans out, and each edge then
    /// lands in a distinct link-keyed model named after its source link key.
    /// </summary>
    public static string ModelName(Transformation from, string sourceLinkKey, int outgoingEdgeCount)
        => outgoingEdgeCount >= 2
            ? from.Name + "_" + DsxStagingModelNames.Sanitize(sourceLinkKey)
            : from.Name;
}
