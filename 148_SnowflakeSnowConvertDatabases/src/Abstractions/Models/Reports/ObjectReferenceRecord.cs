/*
 * Immutable row linking a calling code unit to an element it references. Only the two full names
 * must be set; every other field defaults to an empty string.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;

[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
public sealed record ObjectReferenceRecord
{
    public required string CallerCodeUnitFullName { get; init; }
    public string CallerCodeUnit { get; init; } = string.Empty;
    public required string ReferencedElementFullName { get; init; }
    public string ReferencedElementType { get; init; } = string.Empty;
    public string RelationType { get; init; } = string.Empty;
    /// <summary>
    /// Line is kept as text, as IssueRecord.Line is.
    /// </summary>
    public string Line { get; init; } = string.Empty;
    public string FileName { get; init; } = string.Empty;
}
