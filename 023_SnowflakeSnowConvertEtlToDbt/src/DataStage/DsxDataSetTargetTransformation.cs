/*
 * Adds write settings to the data set base: Mode (Overwrite by default), OwnsRelation (true by
 * default), and DedupKeys (empty by default).
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>Data Set target stage writing a .ds/.ps file.</summary>
public class DsxDataSetTargetTransformation : DsxDataSetTransformation
{
    public DsxDataSetMode Mode { get; set; } = DsxDataSetMode.Overwrite;
    public bool OwnsRelation { get; set; } = true;
    public IReadOnlyList<DsxDataSetSortKey> DedupKeys { get; set; } = Array.Empty<DsxDataSetSortKey>();
}
