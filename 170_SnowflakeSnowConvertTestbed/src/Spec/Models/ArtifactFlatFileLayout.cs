/*
 * Holds a flat file's layout as one immutable record of format, columns, row and header handling,
 * encoding, connection, path and issue fields; every member is nullable and defaults to null, so
 * callers set only what they have.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Record equality compares the list members by reference, not by content.
/// </summary>
public sealed record ArtifactFlatFileLayout(
    string? Format = null,
    IReadOnlyList<ArtifactFlatFileColumn>? Columns = null,
    bool? ColumnNamesInFirstDataRow = null,
    int? HeaderRowsToSkip = null,
    int? DataRowsToSkip = null,
    string? HeaderRowDelimiter = null,
    string? RowDelimiter = null,
    string? TextQualifier = null,
    int? CodePage = null,
    bool? Unicode = null,
    int? LocaleId = null,
    string? PackagePath = null,
    string? ConnectionManagerName = null,
    string? ConnectionManagerDtsId = null,
    bool? IsProjectLevelConnection = null,
    string? DesignTimePath = null,
    string? SourcePath = null,
    string? FileName = null,
    string? StagePath = null,
    string? ConnectionStringExpression = null,
    IReadOnlyList<ArtifactFlatFileVariable>? ExpressionVariables = null,
    IReadOnlyList<string>? Issues = null,
    string? HeaderRecord = null,
    string? TrailerRecord = null);
