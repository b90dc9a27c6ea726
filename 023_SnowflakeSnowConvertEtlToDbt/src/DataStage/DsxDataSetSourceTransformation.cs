/*
 * Adds source-side settings to the shared data set base: the relation name read, optional upstream
 * model and job names, a location parameter name, and how missing columns are handled.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>Data Set source stage reading a .ds/.ps file.</summary>
public class DsxDataSetSourceTransformation : DsxDataSetTransformation
{
    public string SourceRelationName { get; set; } = string.Empty;
    public string? UpstreamModelName { get; set; }
    public string? UpstreamJobName { get; set; }
    public bool UpstreamInSameJob { get; set; }
    public string? LocationParameterName { get; set; }
    public DsxMissingColumnMode MissingColumnMode { get; set; }
    /// <summary>
    /// Starts as an empty array, so it needs no null check until reassigned.
    /// </summary>
    public IReadOnlyList<DsxDataSetColumn> MissingColumns { get; set; } = Array.Empty<DsxDataSetColumn>();
}
