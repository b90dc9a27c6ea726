using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>Base for .ds and .ps file stages.</summary>
public abstract class DsxDataSetTransformation : Transformation
{
    /// <summary>The DataStage file path of the data set.</summary>
    public string DatasetPath { get; set; } = string.Empty;
    /// <summary>
    /// Path-derived identity of the data set, separate from the raw DatasetPath text; defaults to
    /// empty.
    /// </summary>
    public string PathIdentity { get; set; } = string.Empty;
    public IReadOnlyList<DsxDataSetColumn> DeclaredColumns { get; set; } = Array.Empty<DsxDataSetColumn>();
    public bool PropagatesColumnsAtRuntime { get; set; }
    public string LinkName { get; set; } = string.Empty;
}
