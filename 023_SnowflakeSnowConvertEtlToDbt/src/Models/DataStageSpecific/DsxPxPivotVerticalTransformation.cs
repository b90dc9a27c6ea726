namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

/// <summary>
/// Model for the XPivot vertical pivot stage. The three lists and the array size are read together
/// when projecting value slots and pass-through columns; empty lists default to no columns.
/// </summary>
public class DsxPxPivotVerticalTransformation : Transformation
{
    /// <summary>
    /// <c>pivotCategory/arraySize</c>. The number of positional value slots emitted by DataStage.
    /// </summary>
    public int ArraySize { get; set; }

    /// <summary>
    /// <c>groupCols/value[Name]</c>. Group column names, spread as plain column references
    /// and consulted when classifying pass-through output names.
    /// </summary>
    public IReadOnlyList<string> GroupColumns { get; set; } = Array.Empty<string>();

    /// <summary>
    /// One <see cref="DsxPxPivotVerticalOutputColumn"/> per item in <c>outputColumns</c>.
    /// </summary>
    public IReadOnlyList<DsxPxPivotVerticalOutputColumn> MappedOutputColumns { get; set; }
        = Array.Empty<DsxPxPivotVerticalOutputColumn>();
}
