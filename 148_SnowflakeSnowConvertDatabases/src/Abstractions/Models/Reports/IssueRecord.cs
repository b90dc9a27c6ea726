/*
 * Immutable row describing one reported issue. CsvHelper's Name attributes set the column headers
 * for two properties, and Name and Severity default to empty strings when not supplied.
 */
using System.Diagnostics.CodeAnalysis;
using CsvHelper.Configuration.Attributes;
using JetBrains.Annotations;

namespace Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;

[UsedImplicitly]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
public sealed record IssueRecord
{
    public required string Code { get; init; }

    [Name("ParentFile")]
    public required string ParentFile { get; init; }

    /// <summary>
    /// The header contains spaces, so it cannot match the property name without this attribute.
    /// </summary>
    [Name("Code Unit Id")]
    public required string CodeUnitId { get; init; }
    public required string Line { get; init; }
    public string Name { get; init; } = string.Empty;
    public string Severity { get; init; } = string.Empty;
}
