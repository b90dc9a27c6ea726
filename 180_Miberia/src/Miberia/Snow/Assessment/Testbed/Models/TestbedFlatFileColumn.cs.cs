namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Column metadata for flat file sources.
/// </summary>
public sealed record TestbedFlatFileColumn(
    string Name,
    string OutputColumn,
    string ColumnDelimiter,
    int? MaximumWidth,
    int? ColumnWidth,
    string Type,
    bool IsInteger,
    bool IsNumber,
    bool IsString,
    bool IsDate,
    bool IsDatetime,
    bool IsBoolean,
    bool IsBinary,
    int? Precision,
    int? Scale,
    bool TextQualified,
    int? SinkWidth = null,
    string SinkTable = null,
    string SinkColumn = null
);
