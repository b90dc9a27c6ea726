/*
 * Turns a flat-file connection manager node from a parsed DTSX package into immutable records.
 * Read gathers the node's named property expressions and flags whether the raw id points at a
 * project-level connection. It calls ReadData only when the node carries ObjectData connection
 * details, so otherwise Data is null. ReadData walks the flat-file columns in order, fills
 * defaults for missing attributes, records the first non-empty and the last column delimiter, then
 * parses header, row, code page and Unicode settings. The static helpers keep no state.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

/// <summary>
/// Integer settings are null when the attribute is absent or not a valid integer, and boolean
/// settings are false unless the attribute reads True in any letter case.
/// </summary>
public sealed record SsisFlatFileConnectionData(
    string ConnectionString,
    string Format,
    string TextQualifier,
    int? CodePage,
    int? LocaleId,
    bool ColumnNamesInFirstDataRow,
    int? HeaderRowsToSkip,
    string HeaderRowDelimiter,
    int? DataRowsToSkip,
    bool Unicode,
    string RowDelimiter,
    IReadOnlyList<FlatFileColumnDefinition> Columns,
    string FirstColumnDelimiter,
    string LastColumnDelimiter);

public sealed record SsisFlatFileConnectionFacts(
    bool IsProjectLevelConnection,
    string DtsId,
    string Name,
    string CreationName,
    IReadOnlyDictionary<string, string> PropertyExpressions,
    SsisFlatFileConnectionData Data);

public sealed class SsisFlatFileConnectionManagerReader
{
    private const string c_projectLevelConnectionPrefix = "Project.ConnectionManagers";
    private const string c_externalConnectionManagerSuffix = ":external";
    private const string c_defaultProjectScope = "project";
    private const string c_defaultDtsDataType = "129";
    private const string c_defaultMaximumWidth = "50";
    private const string c_dtsxBooleanTrue = "True";

    /// <summary>
    /// The check ignores case and matches the project prefix anywhere in the id or the external
    /// suffix at its end. A null id throws, because Contains is called on it directly.
    /// </summary>
    public static bool IsProjectLevelReference(string rawConnectionManagerId)
    {
        return rawConnectionManagerId.Contains(c_projectLevelConnectionPrefix, StringComparison.OrdinalIgnoreCase)
            || rawConnectionManagerId.EndsWith(c_externalConnectionManagerSuffix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the name of the folder directly holding the package, or project when there is none.
    /// For example, C:\proj\pkgs\Load.dtsx normalizes to C:/proj/pkgs/Load.dtsx, its directory is
    /// C:/proj/pkgs, and pkgs is returned.
    /// </summary>
    public static string ExtractProjectScope(string packagePath)
    {
        if (string.IsNullOrWhiteSpace(packagePath)) return c_defaultProjectScope;
        string normalized = packagePath.Replace('\\', '/');
        int lastSlash = normalized.LastIndexOf('/');
        // A path with no slash, or with only a leading one such as /Load.dtsx, has no folder.
        if (lastSlash <= 0) return c_defaultProjectScope;
        // TrimEnd drops doubled slashes, so a//b.dtsx gives a rather than an empty name.
        string directory = normalized.Substring(0, lastSlash).TrimEnd('/');
        int directorySlash = directory.LastIndexOf('/');
        if (directorySlash < 0) return directory;
        return directory.Substring(directorySlash + 1);
    }

    public SsisFlatFileConnectionFacts Read(
        DtsxExecutableConnectionManager connectionManager,
        string rawConnectionManagerId)
    {
        // Expressions with an empty name are skipped, a repeated name keeps the last text, and
        // missing text becomes an empty string.
        var propertyExpressions = new Dictionary<string, string>();
        foreach (var expression in connectionManager.PropertyExpressions)
        {
            string propertyName = expression.Name.Value.AsString();
            if (string.IsNullOrEmpty(propertyName))
            {
                continue;
            }

            propertyExpressions[propertyName] = expression.TextContents.Value.AsString() ?? string.Empty;
        }

        Option<DtsxConnectionManager> objectDataConnectionManager = connectionManager.ObjectData.ConnectionManager;
        var data = objectDataConnectionManager.HasValue
            ? ReadData(objectDataConnectionManager.Value)
            : null;

        return new SsisFlatFileConnectionFacts(
            IsProjectLevelReference(rawConnectionManagerId),
            connectionManager.DTSID.Value?.AsString() ?? string.Empty,
            connectionManager.ObjectName.Value?.Value.AsString() ?? string.Empty,
            connectionManager.CreationName.Value.AsString() ?? string.Empty,
            propertyExpressions,
            data);
    }

    private static SsisFlatFileConnectionData ReadData(DtsxConnectionManager connectionManager)
    {
        var columns = new List<FlatFileColumnDefinition>();
        // The first delimiter skips empty values, while the last one comes from the final column
        // even when it is empty; both stay null if there are no columns.
        string firstColumnDelimiter = null;
        string lastColumnDelimiter = null;
        foreach (var column in connectionManager.FlatFileColumns)
        {
            string delimiter = column.ColumnDelimiter.Value?.AsString() ?? string.Empty;
            if (firstColumnDelimiter == null && !string.IsNullOrEmpty(delimiter))
            {
                firstColumnDelimiter = delimiter;
            }

            lastColumnDelimiter = delimiter;
            // Missing data type and maximum width take the class defaults, and other missing
            // attributes become empty. A column counts as text-qualified unless its flag reads
            // False in any case, so an absent flag means true.
            columns.Add(new FlatFileColumnDefinition
            {
                Name = column.ObjectName.Value?.AsString() ?? string.Empty,
                DtsDataType = column.DataType.Value?.AsString() ?? c_defaultDtsDataType,
                MaximumWidth = column.MaximumWidth.Value?.AsString() ?? c_defaultMaximumWidth,
                ColumnWidth = column.ColumnWidth.Value?.AsString() ?? string.Empty,
                ColumnType = column.ColumnType.Value?.AsString() ?? string.Empty,
                DataPrecision = column.DataPrecision.Value?.AsString() ?? string.Empty,
                DataScale = column.DataScale.Value?.AsString() ?? string.Empty,
                ColumnDelimiter = delimiter,
                IsTextQualified = !string.Equals(
                    column.TextQualified.Value?.AsString(),
                    "False",
                    StringComparison.OrdinalIgnoreCase)
            });
        }

        // ConnectionString, Format, TextQualifier and the row delimiters stay null when absent,
        // unlike the column fields, which fall back to empty strings.
        return new SsisFlatFileConnectionData(
            ConnectionString: connectionManager.ConnectionString.Value?.AsString(),
            Format: connectionManager.Format.Value?.AsString(),
            TextQualifier: connectionManager.TextQualifier.Value?.AsString(),
            CodePage: ParseInt(connectionManager.CodePage.Value?.AsString()),
            LocaleId: ParseInt(connectionManager.LocaleID.Value?.AsString()),
            ColumnNamesInFirstDataRow: string.Equals(
                connectionManager.ColumnNamesInFirstDataRow.Value?.AsString(),
                c_dtsxBooleanTrue,
                StringComparison.OrdinalIgnoreCase),
            HeaderRowsToSkip: ParseInt(connectionManager.HeaderRowsToSkip.Value?.AsString()),
            HeaderRowDelimiter: connectionManager.HeaderRowDelimiter.Value?.AsString(),
            DataRowsToSkip: ParseInt(connectionManager.DataRowsToSkip.Value?.AsString()),
            Unicode: string.Equals(
                connectionManager.Unicode.Value?.AsString(),
                c_dtsxBooleanTrue,
                StringComparison.OrdinalIgnoreCase),
            RowDelimiter: connectionManager.RowDelimiter.Value?.AsString(),
            Columns: columns,
            FirstColumnDelimiter: firstColumnDelimiter,
            LastColumnDelimiter: lastColumnDelimiter);
    }

    /// <summary>
    /// Returns null instead of throwing for null, empty or non-numeric text; for example, 1252
    /// gives 1252 and abc gives null.
    /// </summary>
    private static int? ParseInt(string value)
    {
        return int.TryParse(value, out int result) ? result : null;
    }
}
