/*
 * Holds one reference view row as settable strings that default to empty, so a column that is
 * never assigned reads as an empty string rather than null.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// A row of the SQL object reference view.
/// </summary>
internal sealed class SsisObjectReferenceRow
{
    public string FileName { get; set; } = string.Empty;

    public string CallerCodeUnit { get; set; } = string.Empty;

    public string CallerCodeUnitFullName { get; set; } = string.Empty;

    public string ReferencedElementDatabase { get; set; } = string.Empty;

    public string ReferencedElementSchema { get; set; } = string.Empty;

    public string ReferencedElementName { get; set; } = string.Empty;

    public string RelationType { get; set; } = string.Empty;
}
