using System.Collections.Generic;
namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
/// <summary>
/// DataStage PxPivot transformation, representing the conversion of column
/// groups into rows.
/// </summary>
public class DsxPxPivotTransformation : Transformation
{
    /// <summary>
    /// Output-column groups in source order.
    /// </summary>
    public IReadOnlyList<DsxPxPivotGroup> Groups { get; set; } = System.Array.Empty<DsxPxPivotGroup>();

    /// <summary>
    /// Mapped output columns of the transformation.
    /// </summary>
    public IReadOnlyList<DsxPxPivotOutputColumn> MappedOutputColumns { get; set; } = System.Array.Empty<DsxPxPivotOutputColumn>();
}
/// <summary>
/// A group of columns that are pivoted together into a single derived column.
/// </summary>
public sealed record DsxPxPivotGroup(string DeriveName, IReadOnlyList<string> SourceColumns);
