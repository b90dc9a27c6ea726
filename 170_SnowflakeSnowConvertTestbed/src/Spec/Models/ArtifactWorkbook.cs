using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// The subfolders a script input's folder listing descends into; Excluded names the ones it skips.
/// </summary>
public sealed record ArtifactSubfolders(
    IReadOnlyList<string>? Excluded = null);

/// <summary>
/// How a script reads an Excel workbook input: header row, rows skipped at the top and bottom, the
/// label rows it reacts to and the sheets it reads. Every member is optional and defaults to null.
/// </summary>
public sealed record ArtifactWorkbook(
    bool? HeaderRow = null,
    int? SkipRows = null,
    int? SkipLastRows = null,
    IReadOnlyList<ArtifactLabelRow>? LabelRows = null,
    IReadOnlyList<ArtifactWorkbookSheet>? Sheets = null);

/// <summary>
/// A row the script recognizes by its label at a column index; Action "stop" ends the read there.
/// </summary>
public sealed record ArtifactLabelRow(
    string? Label = null,
    int? Index = null,
    string? Action = null);

/// <summary>
/// One sheet the script reads: its name, first row, first and last column, and the row gate.
/// </summary>
public sealed record ArtifactWorkbookSheet(
    string? Sheet = null,
    int? StartRow = null,
    string? FirstColumn = null,
    string? LastColumn = null,
    ArtifactScriptNameCondition? When = null);

/// <summary>
/// The condition a row must meet to be read: the subject kind, the operator and the literal value.
/// </summary>
public sealed record ArtifactScriptNameCondition(
    string? Subject = null,
    string? Operator = null,
    string? Value = null);
