/*
 * Immutable records hold a flat-file layout: columns, skip counts, delimiters, encoding, package
 * and connection details, paths, expression name/value variables and issue strings.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedFlatFileVariable(
    string Name,
    string Value);

/// <summary>
/// Record equality compares its lists by reference, so separately built but identical column lists
/// make layouts unequal.
/// </summary>
public sealed record TestbedFlatFileLayout(
    string? Format,
    IReadOnlyList<TestbedFlatFileColumn> Columns,
    bool ColumnNamesInFirstDataRow,
    int HeaderRowsToSkip,
    int DataRowsToSkip,
    string? HeaderRowDelimiter,
    string? RowDelimiter,
    string? TextQualifier,
    int? CodePage,
    bool Unicode,
    int? LocaleId,
    string PackagePath,
    string? ConnectionManagerName,
    string? ConnectionManagerDtsId,
    bool IsProjectLevelConnection,
    string? DesignTimePath,
    string? SourcePath,
    string? FileName,
    string? StagePath,
    string? ConnectionStringExpression,
    IReadOnlyList<TestbedFlatFileVariable> ExpressionVariables,
    IReadOnlyList<string> Issues);
