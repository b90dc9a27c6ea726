/*
 * Positional records describing an input file that an artifact uses, with every parameter nullable
 * and defaulting to null so that any subset can be set; under System.Text.Json, TaskRefId is read
 * and written as "task".
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// The property target places the JSON name on the generated property rather than on the
/// constructor parameter.
/// </summary>
public sealed record ArtifactInputFile(
    string? Kind = null,
    string? PackagePath = null,
    [property: JsonPropertyName("task")] string? TaskRefId = null,
    string? Operation = null,
    string? ConnectionManagerName = null,
    string? ConnectionManagerDtsId = null,
    bool? IsProjectLevelConnection = null,
    int? FileUsageType = null,
    string? DesignTimePath = null,
    string? SourcePath = null,
    string? FileSpec = null,
    bool? Recurse = null,
    string? FileName = null,
    string? StagePath = null,
    string? Expression = null,
    IReadOnlyList<ArtifactFlatFileVariable>? ExpressionVariables = null,
    string? FlatFileObject = null,
    IReadOnlyList<string>? Issues = null,
    ArtifactFlatFileVariable? FolderVariable = null,
    ArtifactExcelTemplate? ExcelTemplate = null);

/// <summary>
/// Sheet, column list and format, attached through ExcelTemplate.
/// </summary>
public sealed record ArtifactExcelTemplate(
    string? Sheet = null,
    IReadOnlyList<string>? Columns = null,
    string? Format = null);
