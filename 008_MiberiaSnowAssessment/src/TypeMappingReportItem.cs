/*
 * One row of the type-mapping report: an object type and id, a file and line, and an original and
 * a target type name, in column orders 0 to 5.
 */
namespace Miberia.Snow.Assessment;

public class TypeMappingReportItem : IReportField
{
    [ReportColumn("ObjectType", order: 0)]
    public string ObjectType { get; set; } = string.Empty;

    [ReportColumn("ObjectId", order: 1)]
    public string ObjectId { get; set; } = string.Empty;

    [ReportColumn("FileName", order: 2)]
    public string FileName { get; set; } = string.Empty;

    /// <summary>
    /// An int, so it is 0 unless assigned.
    /// </summary>
    [ReportColumn("LineNumber", order: 3)]
    public int LineNumber { get; set; }

    [ReportColumn("OriginalType", order: 4)]
    public string OriginalType { get; set; } = string.Empty;

    [ReportColumn("TargetType", order: 5)]
    public string TargetType { get; set; } = string.Empty;
}
