using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Each OccurrenceGroup contributes its own output port and GCID port; OccursCount here is the
/// step-level value, separate from each group's count.
/// </summary>
public class NormalizerTransformation : Transformation
{
    public List<OccurrenceGroup> OccurrenceGroups { get; set; } = [];

    /// <summary>
    /// Columns carried unmodified through every output row of the Normalizer.
    /// </summary>
    public List<PassthroughColumn> PassthroughColumns { get; set; } = [];

    /// <summary>
    /// Name of the generated-key port; empty when not set.
    /// </summary>
    public string GkPortName { get; set; } = string.Empty;

    public bool IsRestart { get; set; }

    public bool IsReset { get; set; }

    /// <summary>
    /// Informatica's &quot;Occurs&quot; property on the Normalizer.
    /// </summary>
    public int OccursCount { get; set; }

    /// <summary>
    /// Informatica's &quot;Groupitem&quot; property — the parent port name of the Normalizer.
    /// </summary>
    public string? GrpItemName { get; set; }
}

/// <summary>
/// One OCCURS group inside a Normalizer.
/// </summary>
public class OccurrenceGroup
{
    /// <summary>
    /// Output port name (e.g. "out_ARRAY1").
    /// </summary>
    public string OutputPortName { get; set; } = string.Empty;

    /// <summary>
    /// Primary upstream column of the group.
    /// </summary>
    public string FieldName { get; set; } = string.Empty;

    /// <summary>
    /// OCCURS count for this group.
    /// </summary>
    public int OccursCount { get; set; }

    /// <summary>
    /// All upstream Normalizer input column names that belong to this group.
    /// First entry is the primary host column (= FieldName above).
    /// </summary>
    public List<string> UpstreamColumnNames { get; set; } = new();

    /// <summary>
    /// GCID port name (e.g., "GCID_out_ARRAY1").
    /// </summary>
    public string GcidPortName { get; set; } = string.Empty;
}
